// Stand-in for the Unity engine: the frame loop (Unity's order of events) and the entry the host program drives.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    public static class UnityHost
    {
        public static string AssetsRoot = "Assets";
        public static string DataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "unity-run");
        public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static bool RealTime;
        public static Action<string> OnOpenURL;
        public static Action OnQuit;
        public static bool QuitRequested;
        public static RuntimePlatform Platform = RuntimePlatform.Android;
        public static List<string> GuiLines = new List<string>();

        public static void LoadScene(string name) { Engine.LoadScene(name, false); }

        public static void Step(float deltaTime) { Engine.Step(deltaTime); }

        public static void RunFor(float seconds)
        {
            float dt = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
            int n = Math.Max(1, (int)Math.Round(seconds / dt));
            for (int i = 0; i < n; i++)
            {
                Step(dt);
                if (RealTime) Thread.Sleep((int)(dt * 1000));
            }
        }

        // steps frames until cond holds or maxSeconds of real time passed (frames give other threads 1 ms
        // unless RealTime); tells whether cond held
        public static bool RunUntil(Func<bool> cond, float maxSeconds)
        {
            System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
            while (!cond())
            {
                if (sw.Elapsed.TotalSeconds >= maxSeconds) return false;
                RunFor(0);
                if (!RealTime) Thread.Sleep(1);
            }
            return true;
        }

        // runs an action on the frame loop's thread at the start of the next frame (safe from any thread)
        public static void Post(Action a) { Engine.posted.Enqueue(a); }

        public static IEnumerable<GameObject> AllObjects()
        {
            foreach (GameObject g in Engine.objects.ToArray())
                if (!g.destroyed && !g.IsAsset) yield return g;
        }

        public static string PathOf(GameObject g)
        {
            StringBuilder sb = new StringBuilder(g.name);
            for (Transform t = g.transform.parent; t != null; t = t.parent) sb.Insert(0, t.name + "/");
            return sb.ToString();
        }

        public static GameObject FindByPath(string path)
        {
            GameObject found = null;
            foreach (GameObject g in AllObjects())
                if (PathOf(g) == path)
                {
                    if (g.activeInHierarchy) return g;
                    if (found == null) found = g;
                }
            return found;
        }

        public static void KeyDown(KeyCode k) { Input.queue.Enqueue(new KeyValuePair<KeyCode, int>(k, 1)); }
        public static void KeyUp(KeyCode k) { Input.queue.Enqueue(new KeyValuePair<KeyCode, int>(k, 0)); }
        public static void PressKey(KeyCode k) { Input.queue.Enqueue(new KeyValuePair<KeyCode, int>(k, 2)); }
        public static void SetMouse(Vector2 position, bool buttonDown)
        {
            Input.mousePos = position;
            Input.queue.Enqueue(new KeyValuePair<KeyCode, int>(KeyCode.Mouse0, buttonDown ? 1 : 0));
        }
        public static void SetTouches(params Touch[] touches) { Input.touchList = touches ?? new Touch[0]; }

        public static void Pause(bool paused) { Engine.Broadcast("OnApplicationPause", paused); }
        public static void Focus(bool focused) { Engine.Broadcast("OnApplicationFocus", focused); }

        public static void Reset()
        {
            foreach (GameObject g in Engine.objects.ToArray())
                if (!g.destroyed && g.transform.parent == null) Engine.DestroyNow(g);
            Engine.objects.Clear();
            Engine.behaviours.Clear();
            Engine.routines.Clear();
            Engine.invokes.Clear();
            Engine.doomed.Clear();
            Engine.loads.Clear();
            Action a;
            while (Engine.posted.TryDequeue(out a)) { }
            Time.Reset();
            Input.Reset();
            Application.Reset();
            Resources.cache.Clear();
            PlayerPrefs.Reload();
            Physics.Reset();
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            GuiLines.Clear();
            QuitRequested = false;
        }
    }

    internal static class Engine
    {
        internal class Invocation { public MonoBehaviour mb; public string method; public float at, rate; }
        internal class Load { public string name; public bool additive; public AsyncOperation op; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        internal static readonly List<Load> loads = new List<Load>();
        internal static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        const int UpdatePhase = 0, FixedPhase = 1, EndPhase = 2;

        internal static void Step(float dt)
        {
            Action a;
            while (posted.TryDequeue(out a)) Safe(a);
            Time.Advance(dt);
            Input.BeginFrame();
            RunStarts();
            Time.fixedAcc += Time.deltaTime;
            // This stub caps the fixed steps at 10 per frame. With fixedDeltaTime 0.02 that is 0.2
            // s per frame, and any excess stays in fixedAcc to be worked off in later frames.
            // Unity bounds this by Time.maximumDeltaTime rather than by a step count.
            for (int n = 0; Time.fixedAcc >= Time.fixedDeltaTime && n < 10; n++)
            {
                Time.fixedAcc -= Time.fixedDeltaTime;
                Time.fixedTime += Time.fixedDeltaTime;
                Each("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
                Resume(FixedPhase);
            }
            Each("Update");
            Resume(UpdatePhase);
            RunInvokes();
            Each("LateUpdate");
            UnityHost.GuiLines.Clear();
            // OnGUI runs once per frame here. Unity calls it once per GUI event, such as layout
            // and repaint, so often several times per frame.
            Each("OnGUI");
            Resume(EndPhase);
            for (int i = 0; i < doomed.Count; i++)
                if (doomed[i].Value <= Time.time) { Object o = doomed[i].Key; doomed.RemoveAt(i--); DestroyNow(o); }
            foreach (Load l in loads.ToArray())
            {
                if (l.op != null && !l.op.allow) { l.op.prog = 0.9f; continue; }
                loads.Remove(l);
                LoadScene(l.name, l.additive);
                if (l.op != null) { l.op.prog = 1; l.op.finished = true; }
            }
        }

        internal static void Safe(Action a)
        {
            try { a(); }
            catch (Exception e) { Report(e); }
        }

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Console.WriteLine("Exception: " + e);
        }

        internal static MethodInfo Method(Type t, string name)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(t, name);
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type b = t; m == null && b != null && b != typeof(MonoBehaviour); b = b.BaseType)
                foreach (MethodInfo mi in b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition) { m = mi; break; }
            methods[key] = m;
            return m;
        }

        // calls a message method (private ones included); an IEnumerator result runs as a coroutine
        internal static bool Call(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = Method(mb.GetType(), name);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                if (arg != null && !pt.IsInstanceOfType(arg)) return false;
                args = new[] { arg ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
            }
            try
            {
                object r = m.Invoke(mb, args);
                if (r is IEnumerator && mb.go.Live) mb.StartCoroutine((IEnumerator)r);
            }
            catch (Exception e) { Report(e); }
            return true;
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && mb.on && !mb.destroyed && Method(mb.GetType(), message) != null && mb.go.Live)
                    Call(mb, message, null);
        }

        internal static void Broadcast(string message, object arg)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.go.Live) Call(mb, message, arg);
        }

        static void RunStarts()
        {
            for (int i = 0; i < behaviours.Count; i++)
            {
                MonoBehaviour mb = behaviours[i];
                if (!mb.started && mb.awoken && mb.on && !mb.destroyed && mb.go.Live)
                {
                    mb.started = true;
                    Call(mb, "Start", null);
                }
            }
        }

        internal static void Wake(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) { c.Activated(!(c is Behaviour) || ((Behaviour)c).on); return; }
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null);
            }
            if (mb.on && !mb.destroyed && mb.go.Live) Call(mb, "OnEnable", null);
        }

        internal static void EnabledChanged(Behaviour b, bool on)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null) b.Activated(on);
            else if (mb.awoken) Call(mb, on ? "OnEnable" : "OnDisable", null);
        }

        internal static void ActivationChanged(GameObject g, bool on)
        {
            List<GameObject> tree = new List<GameObject>();
            Gather(g, tree);
            foreach (GameObject o in tree)
                foreach (Component c in o.comps.ToArray())
                {
                    if (c.destroyed || o.Live != on) continue;
                    if (on) Wake(c);
                    else if (c is MonoBehaviour)
                    {
                        MonoBehaviour mb = (MonoBehaviour)c;
                        if (mb.awoken && mb.on) Call(mb, "OnDisable", null);
                        StopRoutines(mb, r => true);
                    }
                    else c.Activated(false);
                }
        }

        static void Gather(GameObject g, List<GameObject> l)
        {
            l.Add(g);
            foreach (Transform k in g.tr.kids) if (k.go.self) Gather(k.go, l);
        }

        internal static void Doom(Object o, float t)
        {
            doomed.Add(new KeyValuePair<Object, float>(o, t <= 0 ? float.MinValue : Time.time + t));
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            GameObject g = o as GameObject;
            Component c = o as Component;
            if (g != null)
            {
                bool live = g.Live;
                foreach (Component k in g.comps.ToArray()) Kill(k, live);
                foreach (Transform k in g.tr.kids.ToArray()) DestroyNow(k.go);
                if (g.tr.par != null) g.tr.par.kids.Remove(g.tr);
                g.tr.destroyed = true;
                objects.Remove(g);
            }
            else if (c != null)
            {
                if (c is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
                Kill(c, c.go.Live);
                c.go.comps.Remove(c);
            }
            o.destroyed = true;
        }

        static void Kill(Component c, bool live)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (live && mb.on && mb.awoken) Call(mb, "OnDisable", null);
                if (mb.awoken) Call(mb, "OnDestroy", null);
                StopRoutines(mb, r => true);
                invokes.RemoveAll(i => i.mb == mb);
                behaviours.Remove(mb);
            }
            else if (live) c.Activated(false);
            if (!(c is Transform)) c.destroyed = true;
        }

        internal static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); c.done = true; return; }
                if (c.done) return;
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
                c.wait = y;
                c.frame = Time.frameCount;
                if (y is WaitForSeconds) c.until = Time.time + ((WaitForSeconds)y).seconds;
                return;
            }
        }

        static bool Ready(Coroutine c, int phase)
        {
            object w = c.wait;
            if (w is WaitForEndOfFrame) return phase == EndPhase;
            if (w is WaitForFixedUpdate) return phase == FixedPhase;
            if (phase != UpdatePhase) return false;
            if (w is Coroutine) return ((Coroutine)w).done;
            if (w is WWW) return ((WWW)w).isDone;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            if (c.frame >= Time.frameCount) return false;
            return !(w is WaitForSeconds) || Time.time >= c.until;
        }

        static void Resume(int phase)
        {
            foreach (Coroutine c in routines.ToArray())
                if (!c.done && Ready(c, phase)) Advance(c);
            routines.RemoveAll(c => c.done);
        }

        internal static void StopRoutines(MonoBehaviour mb, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in routines)
                if (c.owner == mb && which(c)) c.done = true;
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.at > Time.time || !invokes.Contains(i)) continue;
                if (i.rate < 0) invokes.Remove(i);
                else i.at += Math.Max(i.rate, 0.001f);
                if (!Call(i.mb, i.method, null))
                    Debug.LogError("Trying to Invoke method: " + i.mb.GetType().Name + "." + i.method + " couldn't be called.");
            }
        }

        internal static int SceneIndex(string name)
        {
            int i = 0;
            foreach (string k in UnityHost.Scenes.Keys) { if (k == name) return i; i++; }
            return -1;
        }

        internal static string SceneName(int index)
        {
            int i = 0;
            foreach (string k in UnityHost.Scenes.Keys) if (i++ == index) return k;
            return "";
        }

        internal static void LoadScene(string name, bool additive)
        {
            // A name missing from the host's table still unloads the scene, sets the index to -1
            // and builds nothing. Unity logs an error and keeps the current scene loaded.
            int index = SceneIndex(name);
            bool first = Application.level == "";
            if (!additive)
            {
                foreach (GameObject g in objects.ToArray())
                    if (!g.destroyed && g.tr.par == null && !g.keep && !g.asset) DestroyNow(g);
                Application.level = name;
                Application.levelIndex = index;
                Time.levelLoad = Time.time;
            }
            Action build;
            if (UnityHost.Scenes.TryGetValue(name, out build) && build != null) Safe(build);
            if (!first) Broadcast("OnLevelWasLoaded", index);
        }
    }

    public static class Time
    {
        internal static float fixedAcc, levelLoad;
        static float t, dt, rt, smooth;
        static int frames;
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static float fixedTime { get; internal set; }
        public static float time { get { return t; } }
        public static float deltaTime { get { return dt; } }
        /// <summary>
        /// When timeScale is 0, dt is already 0, so this returns 0. Unity's unscaledDeltaTime still
        /// reports the real frame time.
        /// </summary>
        public static float unscaledDeltaTime { get { return dt == 0 ? 0 : dt / Math.Max(timeScale, 1e-6f); } }
        public static float smoothDeltaTime { get { return smooth; } }
        /// <summary>
        /// This clock and unscaledTime grow only by the frame times passed to Step, not by the wall
        /// clock that Unity reads.
        /// </summary>
        public static float realtimeSinceStartup { get { return rt; } }
        public static float unscaledTime { get { return rt; } }
        public static float timeSinceLevelLoad { get { return t - levelLoad; } }
        public static int frameCount { get { return frames; } }

        internal static void Advance(float real)
        {
            frames++;
            rt += real;
            dt = real * timeScale;
            t += dt;
            smooth = frames == 1 ? dt : smooth + (dt - smooth) * 0.2f;
        }

        internal static void Reset()
        {
            t = dt = rt = smooth = fixedAcc = levelLoad = 0;
            fixedTime = 0;
            frames = 0;
            timeScale = 1;
        }
    }
}
