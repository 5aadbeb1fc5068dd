/*
 * Maps message types to receive handlers, with at most one handler per type. AddProtocol registers
 * or replaces a handler, and Receive dispatches a message by its MsgType.
 */
using System;
using System.Collections.Generic;

namespace LibCore
{
    /// <summary>
    /// 消息类型到接收处理的映射
    /// </summary>
    public static class NetProtocol
    {
        static Dictionary<ushort, Action<SocketMessage>> _protocols = new Dictionary<ushort, Action<SocketMessage>>();

        public static void AddProtocol(ushort msgType, Action<SocketMessage> handler)
        {
            // A later registration for the same type replaces the earlier one, and a null handler
            // leaves the type unhandled.
            _protocols[msgType] = handler;
        }

        /// <summary>
        /// 交给消息类型对应的处理, 没有处理时返回false
        /// </summary>
        public static bool Receive(SocketMessage msg)
        {
            Action<SocketMessage> handler;
            // Receive returns false both for unknown types and for types registered with null.
            if (!_protocols.TryGetValue(msg.MsgType, out handler) || handler == null)
            {
                return false;
            }
            handler(msg);
            return true;
        }
    }
}
