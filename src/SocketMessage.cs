/*
 * Socket message holding a ushort type and a growing byte list. AppendBuffer adds chunks in call
 * order and skips null, and GetBuffer returns a new array with all bytes so far.
 */
using System.Collections.Generic;

namespace LibCore
{
    /// <summary>
    /// 一个socket消息(发送或收到): 消息类型与内容
    /// </summary>
    public class SocketMessage : ISocketWriter
    {
        List<byte> _buffer = new List<byte>();

        public SocketMessage(ushort msgType)
        {
            MsgType = msgType;
        }

        public SocketMessage(ushort msgType, byte[] buffer)
            : this(msgType)
        {
            AppendBuffer(buffer);
        }

        public ushort MsgType { get; private set; }

        public void AppendBuffer(byte[] buffer)
        {
            if (buffer != null)
            {
                _buffer.AddRange(buffer);
            }
        }

        public byte[] GetBuffer()
        {
            return _buffer.ToArray();
        }
    }
}
