/*
 * Indexes timed buffs by type and returns a buff's value only while it has not expired.
 */
using UnityEngine;
using System.Collections.Generic;

public static class BufferDataPool {
    private static Dictionary<EBufferType, BufferData> _buffList;
    public static void SetBuffList(List<BufferData> list) {
        _buffList = new Dictionary<EBufferType, BufferData>();
        foreach (BufferData item in list)
        {
            // Dictionary.Add throws if two buffs share a buffer_id.
            _buffList.Add((EBufferType)item.buffer_id, item);
        }
    }
    public static int GetBuffValue(EBufferType type) {
        if (_buffList != null && _buffList.ContainsKey(type)) {
            BufferData data = _buffList[type];
            // Returns -1 when the buff is missing, not loaded, or its end time is at or before
            // now.
            if (data.buffer_etime > AppPool.ServerUTCTime) {
                return data.buffer_val;
            }
        }
        return -1;
    }
}
