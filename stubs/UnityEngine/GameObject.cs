// Stand-in for the Unity engine: GameObject (activation, tags, components, Find, SendMessage) and placeholder growth.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal Transform tr;
        internal bool self = true, asset, keep, placeholder;
        string tg = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            objName = name;
            tr = new Transform();
            tr.go = this;
            comps.Add(tr);
            Engine.objects.Add(this);
            foreach (Type t in components) AddComponent(t);
        }

        internal static GameObject NewAsset(string name)
        {
            GameObject g = new GameObject(name);
            g.asset = true;
            g.placeholder = true;
            return g;
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        public string tag { get { return tg; } set { tg = value ?? "Untagged"; } }
        public bool CompareTag(string t) { return tg == t; }
        public bool activeSelf { get { return self; } }
        public bool activeInHierarchy { get { return self && (tr.par == null || tr.par.go.activeInHierarchy); } }
        // in the running scene (not a prefab asset) and active
        internal bool Live { get { return activeInHierarchy && !tr.root.go.asset; } }
        internal bool IsAsset { get { return tr.root.go.asset; } }
        [Obsolete] public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (self == value) return;
            bool was = Live;
            self = value;
            if (Live != was) Engine.ActivationChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type t)
        {
            if (t == typeof(Transform)) return tr;
            Component c = (Component)Activator.CreateInstance(t, true);
            c.go = this;
            comps.Add(c);
            if (c is MonoBehaviour) Engine.behaviours.Add((MonoBehaviour)c);
            if (placeholder) Growth.Fill(c);
            if (Live) Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type t)
        {
            foreach (Component c in comps)
                if (t.IsInstanceOfType(c) && !c.destroyed) return c;
            return placeholder ? Growth.Grow(this, t) : null;
        }
        public Component GetComponent(string type)
        {
            foreach (Component c in comps)
                if (c.GetType().Name == type && !c.destroyed) return c;
            return null;
        }
        public T[] GetComponents<T>() { return Collect<T>(false, false).ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            List<T> l = Collect<T>(true, includeInactive);
            if (l.Count > 0) return l[0];
            return placeholder ? (T)(object)Growth.Grow(this, typeof(T)) : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return Collect<T>(true, false).ToArray(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Collect<T>(true, includeInactive).ToArray(); }
        public T GetComponentInParent<T>()
        {
            for (Transform t = tr; t != null; t = t.par)
            {
                if (!t.go.activeInHierarchy) continue;
                foreach (Component c in t.go.comps)
                    if (c is T && !c.destroyed) return (T)(object)c;
            }
            return placeholder ? (T)(object)Growth.Grow(this, typeof(T)) : default(T);
        }

        List<T> Collect<T>(bool deep, bool inactive)
        {
            List<T> l = new List<T>();
            Collect(l, deep, inactive, true);
            return l;
        }
        void Collect<T>(List<T> l, bool deep, bool inactive, bool top)
        {
            if (deep && !inactive && (top ? !activeInHierarchy : !self)) return;
            foreach (Component c in comps)
                if (c is T && !c.destroyed) l.Add((T)(object)c);
            if (deep)
                foreach (Transform k in tr.kids) k.go.Collect(l, true, inactive, false);
        }

        // a lookup that never grows a placeholder
        internal T Find<T>() where T : Component
        {
            foreach (Component c in comps) if (c is T && !c.destroyed) return (T)c;
            return null;
        }

        public void SendMessage(string m) { SendMessage(m, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string m, object arg) { SendMessage(m, arg, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string m, SendMessageOptions o) { SendMessage(m, null, o); }
        // as in Unity, messages are not sent to inactive objects
        public void SendMessage(string m, object arg, SendMessageOptions o)
        {
            if (!activeInHierarchy) return;
            bool got = false;
            foreach (Component c in comps.ToArray())
                if (c is MonoBehaviour && !c.destroyed) got |= Engine.Call((MonoBehaviour)c, m, arg);
            if (!got && o == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + m + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.IndexOf('/') >= 0)
            {
                string[] p = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (GameObject g in Engine.objects.ToArray())
                    if (g.tr.par == null && g.objName == p[0] && g.Live && !g.destroyed)
                    {
                        Transform t = p.Length > 1 ? g.tr.Find(p[1]) : g.tr;
                        if (t != null && t.go.Live) return t.go;
                    }
                return null;
            }
            foreach (GameObject g in Engine.objects.ToArray())
                if (g.objName == name && !g.destroyed && g.Live) return g;
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] a = FindGameObjectsWithTag(tag);
            return a.Length > 0 ? a[0] : null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.FindAll(g => g.tg == tag && !g.destroyed && g.Live).ToArray();
        }
    }

    // A blank placeholder grows what code asks of it (see DESIGN.md, "Assets").
    internal static class Growth
    {
        internal static Component Grow(GameObject g, Type t)
        {
            if (t == typeof(Collider)) t = typeof(BoxCollider);
            if (t == typeof(Renderer)) t = typeof(MeshRenderer);
            if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour))
                return null;
            return g.AddComponent(t);
        }

        internal static bool Serialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
                && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
        }

        internal static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        internal static readonly HashSet<string> standIns = new HashSet<string> { "UnityEngine", "NGUI", "HOTween", "Plugins" };
        internal static bool StandIn(Type t) { return standIns.Contains(t.Assembly.GetName().Name); }
        static int depth;

        // null serialized references of a game component added to a placeholder get blank children named after the
        // field; null arrays and lists come empty, as deserialized ones do
        internal static void Fill(Component c)
        {
            if (StandIn(c.GetType()) || depth > 3) return;
            depth++;
            try
            {
                foreach (FieldInfo f in Fields(c.GetType()))
                {
                    if (!Serialized(f) || f.GetValue(c) != null) continue;
                    Type ft = f.FieldType;
                    if (ft.IsArray && ft.GetArrayRank() == 1)
                        f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                        f.SetValue(c, Activator.CreateInstance(ft));
                    else if (ft == typeof(GameObject) || ft == typeof(Transform) || typeof(Component).IsAssignableFrom(ft))
                        f.SetValue(c, Ref(c.gameObject, f.Name, ft));
                }
            }
            finally { depth--; }
        }

        internal static object Ref(GameObject owner, string name, Type ft)
        {
            Transform t = owner.transform.Find(name);
            if (t == null) t = Child(owner, name).transform;
            if (ft == typeof(GameObject)) return t.gameObject;
            return t.gameObject.GetComponent(ft) ?? Grow(t.gameObject, ft);
        }

        internal static GameObject Child(GameObject parent, string name)
        {
            GameObject g = new GameObject(name);
            g.placeholder = true;
            g.transform.SetParent(parent.transform, false);
            return g;
        }
    }
}
