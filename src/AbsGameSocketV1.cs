/*
 * Carries game messages over TCP, framing each packet as a 4-byte big-endian length, a 2-byte
 * big-endian message type and the body. Connect replaces any earlier client, starts the pump
 * coroutine if it isn't running and begins the async connect, which then reads packets until the
 * stream ends or fails. Each message or connection event is posted to a locked queue, tagged by
 * the client that produced it. Every frame, pump drains that queue: it hands messages to
 * NetProtocol.Receive and dispatches events through Trigger. pump stops once the queue is empty
 * and no client is set.
 */
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using LibCore;

/// <summary>
/// TCP游戏连接. 包: 长度(int32 大端, 其后的字节数) + 消息类型(uint16 大端) + 内容.
/// 收到的消息交给NetProtocol, 连接事件(OnConnectSuccess, OnConnectFailure, OnDisconnect)由Trigger派发, 都在帧循环中.
/// </summary>
public abstract class AbsGameSocketV1
{
    /// <summary>
    /// Six bytes: the 4-byte length field plus the 2-byte message type.
    /// </summary>
    const int HeadLength = 6;

    Trigger _trigger = new Trigger();
    TcpClient _client;
    /// <summary>
    /// Pairs of event name and data; a null name marks a received SocketMessage rather than a
    /// connection event.
    /// </summary>
    Queue<KeyValuePair<string, object>> _received = new Queue<KeyValuePair<string, object>>();
    /// <summary>
    /// True while pump runs, so only one pump coroutine drains the queue.
    /// </summary>
    bool _pumping;

    public Trigger Trigger
    {
        get { return _trigger; }
    }

    public bool IsConnected
    {
        get { return _client != null && _client.Connected; }
    }

    public void Connect(string ip, int port)
    {
        // Closing first sets _client to null, so post drops anything the old client's read loop
        // still produces.
        Close();
        _client = new TcpClient();
        // pump ends itself when idle, so it must be restarted here.
        if (!_pumping)
        {
            _pumping = true;
            AppThread.AppStartCoroutine(pump());
        }
        connect(_client, ip, port);
    }

    public void Close()
    {
        TcpClient client = _client;
        _client = null;
        if (client != null)
        {
            client.Close();
        }
    }

    /// <summary>
    /// 发送消息, 发送前经过onWriteSocket
    /// </summary>
    public bool Send(ISocketWriter writer)
    {
        if (!IsConnected)
        {
            return false;
        }
        writer = onWriteSocket(writer);
        byte[] body = writer.GetBuffer();
        byte[] packet = new byte[HeadLength + body.Length];
        // The length counts the type bytes plus the body: a 10-byte body gives a value of 12 and a
        // 16-byte packet.
        BinaryPrimitives.WriteInt32BigEndian(packet, body.Length + 2);
        BinaryPrimitives.WriteUInt16BigEndian(packet.AsSpan(4), writer.MsgType);
        Buffer.BlockCopy(body, 0, packet, HeadLength, body.Length);
        try
        {
            _client.GetStream().Write(packet, 0, packet.Length);
            return true;
        }
        catch (Exception e)
        {
            Debug.LogError("Socket send error: " + e.Message);
            return false;
        }
    }

    protected virtual ISocketWriter onWriteSocket(ISocketWriter writer)
    {
        return writer;
    }

    async void connect(TcpClient client, string ip, int port)
    {
        try
        {
            await client.ConnectAsync(ip, port);
        }
        catch (Exception e)
        {
            post(client, "OnConnectFailure", e.Message);
            return;
        }
        post(client, "OnConnectSuccess", ip + ":" + port);
        try
        {
            NetworkStream stream = client.GetStream();
            byte[] head = new byte[HeadLength];
            while (await read(stream, head))
            {
                // Body size is the length field minus the 2 type bytes; a length of 12 reads a
                // 10-byte body.
                byte[] body = new byte[BinaryPrimitives.ReadInt32BigEndian(head) - 2];
                if (!await read(stream, body))
                {
                    break;
                }
                post(client, null, new SocketMessage(BinaryPrimitives.ReadUInt16BigEndian(head.AsSpan(4)), body));
            }
        }
        catch (Exception)
        {
        }
        post(client, "OnDisconnect", ip + ":" + port);
    }

    static async Task<bool> read(NetworkStream stream, byte[] buffer)
    {
        int offset = 0;
        while (offset < buffer.Length)
        {
            // ReadAsync may return fewer bytes than asked, so it loops until the buffer is full; 0
            // bytes means the stream ended.
            int n = await stream.ReadAsync(buffer, offset, buffer.Length - offset);
            if (n <= 0)
            {
                return false;
            }
            offset += n;
        }
        return true;
    }

    // 接收线程把消息与事件放入队列, 由帧循环取出
    void post(TcpClient client, string eventName, object data)
    {
        lock (_received)
        {
            // Drops posts from a client that Close or a later Connect replaced.
            if (client == _client)
            {
                _received.Enqueue(new KeyValuePair<string, object>(eventName, data));
            }
        }
    }

    IEnumerator pump()
    {
        while (true)
        {
            KeyValuePair<string, object>[] items;
            lock (_received)
            {
                // Copies and clears under the lock, so handlers run without holding it.
                items = _received.ToArray();
                _received.Clear();
            }
            // Only stops when nothing is queued and no client is set; a client that has
            // disconnected but not been closed keeps pump running.
            if (items.Length == 0 && _client == null)
            {
                _pumping = false;
                yield break;
            }
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i].Key == null)
                {
                    NetProtocol.Receive((SocketMessage)items[i].Value);
                }
                else
                {
                    _trigger.Dispatch(items[i].Key, 0, items[i].Value);
                }
            }
            yield return null;
        }
    }
}
