/*
 * Adds an 8-byte header to each outgoing socket message: a running package count and a check value
 * mixed from the message type and that count.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Net.Sockets;
using System;
using System.Text;


public class GameSocket : AbsGameSocketV1
{
    static uint _sendGamePackageCount = 1;

    protected override ISocketWriter onWriteSocket(ISocketWriter writer)
    {
        List<byte> list = new List<byte>();

        uint packagecount = _sendGamePackageCount++;
        // Example: for type 5051 and count 1, (5052 × 22695477 + 1) mod 100000007 = 57541783,
        // written as a uint.
        long cmd = writer.MsgType + packagecount;
        cmd *= 22695477;
        cmd++;
        cmd %= 100000007;

        list.AddRange(BitConverter.GetBytes(packagecount));

        list.AddRange(BitConverter.GetBytes((uint)cmd));

        writer.AppendBuffer(list.ToArray());

        return writer;
    }
}
