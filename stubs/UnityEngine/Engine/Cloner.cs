// Stand-in for the Unity engine: Instantiate (clones a hierarchy; references inside it point at the clones).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static Object Clone(Object o, Transform parent, bool place, Vector3 pos, Quaternion rot)
        {
            if (Object.Dead(o)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = o as GameObject ?? (o is Component ? ((Component)o).gameObject : null);
            if (src == null)
            {
                // Any object other than a GameObject, component or Material is copied field by
                // field without recursion, so its lists and other references are shared with the
                // source. Unity copies such objects through serialization, which gives them their
                // own copies.
                Object copy = o is Material ? new Material((Material)o) : (Object)memberwiseClone.Invoke(o, null);
                copy.id = new Object().id;
                copy.name = o.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>();
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject g = Tree(src, map, pairs);
            g.self = false;
            g.objName = src.objName + "(Clone)";
            foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
            if (parent != null) g.tr.SetParent(parent, false);
            if (place) { g.tr.position = pos; g.tr.rotation = rot; }
            g.SetActive(src.self);
            return (Object)map[o];
        }

        static GameObject Tree(GameObject s, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject g = new GameObject(s.objName);
            g.self = s.self;
            g.tag = s.tag;
            g.layer = s.layer;
            g.placeholder = s.placeholder;
            g.tr.localPosition = s.tr.localPosition;
            g.tr.localRotation = s.tr.localRotation;
            g.tr.localScale = s.tr.localScale;
            map[s] = g;
            map[s.tr] = g.tr;
            foreach (Component c in s.comps)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g;
                if (c is Behaviour) ((Behaviour)n).on = ((Behaviour)c).on;
                g.comps.Add(n);
                if (n is MonoBehaviour) Engine.behaviours.Add((MonoBehaviour)n);
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (Transform k in s.tr.kids)
            {
                if (k.go.destroyed) continue;
                GameObject kc = Tree(k.go, map, pairs);
                kc.tr.par = g.tr;
                g.tr.kids.Add(kc.tr);
            }
            return g;
        }

        // Unity's rule for the game's components (serialized fields); stand-in components keep all their state
        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in Growth.Fields(from.GetType()))
            {
                if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                if (!Growth.StandIn(f.DeclaringType) && !Growth.Serialized(f)) continue;
                object v = f.GetValue(from);
                if (Copyable(v)) f.SetValue(to, Copy(v, map, 0));
            }
        }

        // what Unity would serialize; other references (dictionaries, handlers...) keep the clone's own value
        static bool Copyable(object v)
        {
            if (v == null || v is string || v is Object || v is Array) return true;
            Type t = v.GetType();
            return t.IsValueType || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) || Deep(t);
        }

        static bool Deep(Type t)
        {
            return !t.IsValueType && t.IsDefined(typeof(SerializableAttribute), false) && !t.Assembly.GetName().Name.StartsWith("System") && t.Assembly != typeof(object).Assembly;
        }

        static object Copy(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
            object m;
            if (v is Object) return map.TryGetValue(v, out m) ? m : v;
            if (depth > 6) return v;
            Type t = v.GetType();
            if (v is Array)
            {
                Array a = (Array)((Array)v).Clone();
                // Multi-dimensional arrays are cloned here with their elements copied as they
                // stand. Unity does not serialize such arrays at all, so its clone keeps the
                // field's own initial value.
                if (a.Rank == 1) for (int i = 0; i < a.Length; i++) a.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) l.Add(Copy(e, map, depth + 1));
                return l;
            }
            if (Deep(t))
            {
                object c = memberwiseClone.Invoke(v, null);
                foreach (FieldInfo f in Growth.Fields(t))
                    f.SetValue(c, typeof(Delegate).IsAssignableFrom(f.FieldType) || f.IsDefined(typeof(NonSerializedAttribute), false) ? null : Copy(f.GetValue(v), map, depth + 1));
                return c;
            }
            return v;
        }
    }
}
