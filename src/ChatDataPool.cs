/*
 * Keeps the most recent chat messages for each channel and signals the lobby that new chat has
 * arrived.
 */
using UnityEngine;
using System.Collections.Generic;

public static class ChatDataPool {

    private const int MaxMsgexNum = 20;
    private static Dictionary<EChatType, List<ChatResponse_6004>> _chatList;

    public static void AddChat(ChatResponse_6004 data) {
        if (_chatList == null) {
            _chatList = new Dictionary<EChatType, List<ChatResponse_6004>>();
        }
        EChatType type = (EChatType)data.type;
        if (!_chatList.ContainsKey(type)) {
            _chatList.Add(type, new List<ChatResponse_6004>());
        }
        // Keeps at most 20 messages per channel by dropping the oldest first.
        if (_chatList[type].Count >= MaxMsgexNum) {
            _chatList[type].RemoveAt(0);
        }
        _chatList[type].Add(data);
        // Every added message sets the lobby chat tip, whatever the channel.
        AppPool.GetController<LobbyController>().SetChatTip(true);
    }
    public static List<ChatResponse_6004> GetChatList(EChatType type) {
        if (_chatList != null && _chatList.ContainsKey(type)) {
            // Returns the stored list itself, not a copy.
            return _chatList[type];
        }
        return null;
    }
}
