/*
 * Owns the game socket and routes its traffic. Connection events are raised again through
 * AppPool.Dispatch, and incoming messages are matched to handlers by message type. A received
 * message goes from NetProtocol into ReceiveProtocel, which dispatches it again on the socket
 * trigger under its type as a string. DispatchProtocoEvent then looks that type up in the static
 * handler table and invokes the handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Net.Sockets;
using LibCore;

/// <summary>  
/// 内容摘要:socket 发送信息(请求) 与接收信息(响应)  
/// </summary>  

public sealed class GameAction
{
    private GameSocket _gameSocket;

    /// <summary>
    /// Static, so one protocol-to-handler table serves every GameAction instance. A second
    /// registration for the same protocol replaces the earlier handler.
    /// </summary>
    static Dictionary<ushort, Action<SocketMessage>> _handlers = new Dictionary<ushort, Action<SocketMessage>>();

    Queue<FlagsQuery5001> _queue5001Lobby = new Queue<FlagsQuery5001>();

    Queue<FlagsCarbonPushAction5058> _queue5058CarbonPush = new Queue<FlagsCarbonPushAction5058>();

    public GameAction()
    {
        _gameSocket = new GameSocket();
        _gameSocket.Trigger.AddListener("OnConnectSuccess", arg => AppPool.Dispatch("OnConnectSuccess", arg.Data), true);

        _gameSocket.Trigger.AddListener("OnConnectFailure", arg => AppPool.Dispatch("OnConnectFailure", arg.Data), true);

        _gameSocket.Trigger.AddListener("OnDisconnect", arg => AppPool.Dispatch("OnDisconnect", arg.Data), true);
    }

    /// <summary>
    /// 订阅协议
    /// </summary>
    private void AddProtocolListener(ushort protocol, Action<SocketMessage> handler)
    {
        _gameSocket.Trigger.AddListener(protocol.ToString(), DispatchProtocoEvent, false);

        if (!_handlers.ContainsKey(protocol))
        {
            _handlers.Add(protocol, handler);
        }
        else
        {
            _handlers[protocol] = handler;
        }
       
        NetProtocol.AddProtocol(protocol, ReceiveProtocel);
    }

    private void DispatchProtocoEvent(TriggerEventArgs arg)
    {
        SocketMessage msg = arg.GetData<SocketMessage>();

        // A message whose type has no registered handler is ignored.
        if (_handlers.ContainsKey(msg.MsgType))
        {
            _handlers[msg.MsgType].Invoke(msg);
        }
    }

    private void ReceiveProtocel(SocketMessage msg)
    {
        _gameSocket.Trigger.Dispatch(msg.MsgType.ToString(), 0, msg);
    }

    /// <summary>
    /// 连接服务器
    /// </summary>
    public void GameConnect(string ip, int port)
    {
        _gameSocket.Connect(ip, port);
    }
}
