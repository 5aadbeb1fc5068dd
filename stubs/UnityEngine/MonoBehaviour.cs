// Stand-in for the Unity engine: MonoBehaviour (messages, coroutines, Invoke) and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public bool useGUILayout = true;

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (!go.Live)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = this };
            c.stack.Push(routine);
            Engine.routines.Add(c);
            Engine.Advance(c);
            return c;
        }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Engine.Method(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            IEnumerator e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
            return StartCoroutine(e);
        }
        public void StopAllCoroutines() { Engine.StopRoutines(this, c => true); }

        public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Invocation { mb = this, method = methodName, at = Time.time + time, rate = -1 }); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation { mb = this, method = methodName, at = Time.time + time, rate = repeatRate });
        }
        public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.mb == this); }
        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.mb == this && i.method == methodName); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int frame;
        internal float until;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal float prog;
        internal bool finished;
        internal bool allow = true;
        public bool isDone { get { return finished; } }
        public float progress { get { return prog; } }
        public int priority;
        public bool allowSceneActivation { get { return allow; } set { allow = value; } }
    }
}
