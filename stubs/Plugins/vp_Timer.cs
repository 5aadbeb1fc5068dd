// Stand-in for vp_Timer (UFPS): timers run by a hidden object's Update in the frame loop (Time.time). iterations 0 repeats
// forever; interval < 0 means the delay; scheduling with an active Handle cancels its old event.
using System;
using System.Collections.Generic;
using UnityEngine;

public class vp_Timer : MonoBehaviour
{
    public delegate void Callback();

    internal class Event { public Callback callback; public int total, left; public float interval, due; public bool paused, done; }

    static vp_Timer host;
    static readonly List<Event> events = new List<Event>();

    public static void In(float delay, Callback callback, Handle timerHandle = null) { In(delay, callback, 1, -1, timerHandle); }

    public static void In(float delay, Callback callback, int iterations, float interval, Handle timerHandle = null)
    {
        if (callback == null) return;
        if (host == null)
        {
            foreach (Event old in events) old.done = true;
            events.Clear();
            GameObject go = new GameObject("Timers");
            go.hideFlags = HideFlags.HideInHierarchy;
            DontDestroyOnLoad(go);
            host = go.AddComponent<vp_Timer>();
        }
        if (timerHandle != null) timerHandle.Cancel();
        iterations = Math.Max(0, iterations);
        Event e = new Event { callback = callback, total = iterations, left = iterations, interval = interval < 0 ? delay : interval, due = Time.time + Math.Max(0, delay) };
        events.Add(e);
        if (timerHandle != null) timerHandle.ev = e;
    }

    void Update()
    {
        foreach (Event e in events.ToArray())
        {
            if (e.done) continue;
            if (e.paused) { e.due += Time.deltaTime; continue; }
            if (Time.time < e.due) continue;
            try { e.callback(); }
            catch (Exception ex) { Debug.LogException(ex); }
            if (e.done) continue;
            if (e.left > 0 && --e.left == 0) { e.done = true; events.Remove(e); }
            else e.due = Time.time + e.interval;
        }
    }

    public class Handle
    {
        internal Event ev;
        public bool Active { get { return ev != null && !ev.done; } }
        public int IterationsTotal { get { return Active ? ev.total : 0; } }
        public int IterationsLeft { get { return Active ? ev.left : 0; } }
        public bool Paused { get { return Active && ev.paused; } set { if (Active) ev.paused = value; } }
        public void Cancel()
        {
            if (!Active) return;
            ev.done = true;
            events.Remove(ev);
            ev = null;
        }
    }
}
