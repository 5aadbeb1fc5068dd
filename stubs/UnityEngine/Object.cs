// Stand-in for the Unity engine: Object (names, end-of-frame Destroy, destroyed == null), Component, Behaviour.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal int id = ++lastId;
        internal bool destroyed;
        internal string objName = "";
        public HideFlags hideFlags;

        public virtual string name { get { return objName; } set { objName = value; } }
        public int GetInstanceID() { return id; }
        public override string ToString() { return Dead(this) ? "null" : name + " (" + GetType().FullName + ")"; }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && Dead(this); }
        public override int GetHashCode() { return id; }

        internal static bool Dead(Object o) { return (object)o == null || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool da = Dead(a), db = Dead(b);
            return da || db ? da && db : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }

        public static void Destroy(Object o) { Destroy(o, 0); }
        public static void Destroy(Object o, float t) { if (!Dead(o)) Engine.Doom(o, t); }
        public static void DestroyImmediate(Object o) { DestroyImmediate(o, false); }
        /// <summary>
        /// allowDestroyingAssets is ignored and any object is destroyed, whereas Unity refuses to
        /// destroy an asset unless that argument is true.
        /// </summary>
        public static void DestroyImmediate(Object o, bool allowDestroyingAssets) { if (!Dead(o)) Engine.DestroyNow(o); }
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? (o is Component ? ((Component)o).gameObject : null);
            // Passing a child object marks its whole root as kept, whereas Unity warns that
            // DontDestroyOnLoad works only on root GameObjects or their components.
            if (go) go.transform.root.gameObject.keep = true;
        }

        public static Object Instantiate(Object o) { return Cloner.Clone(o, null, false, Vector3.zero, Quaternion.identity); }
        public static Object Instantiate(Object o, Vector3 position, Quaternion rotation) { return Cloner.Clone(o, null, true, position, rotation); }
        public static Object Instantiate(Object o, Transform parent) { return Cloner.Clone(o, parent, false, Vector3.zero, Quaternion.identity); }
        public static T Instantiate<T>(T o) where T : Object { return (T)Instantiate((Object)o); }
        public static T Instantiate<T>(T o, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)o, position, rotation); }

        public static Object FindObjectOfType(Type t)
        {
            Object[] all = FindObjectsOfType(t);
            return all.Length > 0 ? all[0] : null;
        }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object[] FindObjectsOfType(Type t)
        {
            List<Object> r = new List<Object>();
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (go.destroyed || !go.Live) continue;
                if (t.IsInstanceOfType(go)) r.Add(go);
                foreach (Component c in go.comps)
                    if (t.IsInstanceOfType(c) && (!(c is Behaviour) || ((Behaviour)c).enabled)) r.Add(c);
            }
            return r.ToArray();
        }
        public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go != null ? go.name : objName; } set { if (go != null) go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public bool CompareTag(string t) { return go.CompareTag(t); }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type t) { return go.GetComponent(t); }
        public Component GetComponent(string type) { return go.GetComponent(type); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
        public void SendMessage(string m) { go.SendMessage(m); }
        public void SendMessage(string m, object arg) { go.SendMessage(m, arg); }
        public void SendMessage(string m, object arg, SendMessageOptions o) { go.SendMessage(m, arg, o); }
        public void SendMessage(string m, SendMessageOptions o) { go.SendMessage(m, null, o); }
        // engine components (AudioSource, colliders...) hear when they start or stop being active and enabled
        internal virtual void Activated(bool on) { }
    }

    public class Behaviour : Component
    {
        internal bool on = true;
        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                if (go != null && go.Live) Engine.EnabledChanged(this, value);
            }
        }
        public bool isActiveAndEnabled { get { return on && go.Live; } }
    }
}
