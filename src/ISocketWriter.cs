/// <summary>
/// 待发送的socket消息: 消息类型与内容
/// </summary>
public interface ISocketWriter
{
    ushort MsgType { get; }
    void AppendBuffer(byte[] buffer);
    byte[] GetBuffer();
}
