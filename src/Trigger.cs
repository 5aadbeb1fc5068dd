/*
 * Event hub that maps event names to handler lists. AddListener creates a list on first use and,
 * when isOnly is set, skips a handler already in it; RemoveListener drops every copy of a handler.
 * Dispatch calls handlers in registration order over a snapshot array, so handlers may add or
 * remove listeners without breaking the loop, but those changes apply only from the next dispatch.
 */
using System;
using System.Collections.Generic;

namespace LibCore
{
    /// <summary>
    /// 事件中心: 按事件名登记监听并派发
    /// </summary>
    public class Trigger
    {
        Dictionary<string, List<Action<TriggerEventArgs>>> _listeners = new Dictionary<string, List<Action<TriggerEventArgs>>>();

        /// <summary>
        /// 添加监听, isOnly为true时同一处理方法只登记一次
        /// </summary>
        public void AddListener(string name, Action<TriggerEventArgs> handler, bool isOnly)
        {
            List<Action<TriggerEventArgs>> list;
            if (!_listeners.TryGetValue(name, out list))
            {
                list = new List<Action<TriggerEventArgs>>();
                _listeners.Add(name, list);
            }
            if (isOnly && list.Contains(handler))
            {
                return;
            }
            list.Add(handler);
        }

        public void RemoveListener(string name, Action<TriggerEventArgs> handler)
        {
            List<Action<TriggerEventArgs>> list;
            if (_listeners.TryGetValue(name, out list))
            {
                list.RemoveAll(h => h == handler);
            }
        }

        public void Dispatch(string name, int sender, object data)
        {
            // data has static type object, so it is always wrapped as one argument, even when it
            // is null or holds an array.
            Dispatch(name, new TriggerEventArgs(data));
        }

        public void Dispatch(string name, TriggerEventArgs args)
        {
            List<Action<TriggerEventArgs>> list;
            if (!_listeners.TryGetValue(name, out list))
            {
                return;
            }
            foreach (Action<TriggerEventArgs> handler in list.ToArray())
            {
                handler(args);
            }
        }
    }
}
