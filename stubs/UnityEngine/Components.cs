// Stand-in for the Unity engine: built-in components (Camera, audio, animation, renderers, particles) and a small physics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 1;
        public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, depth;
        public int cullingMask = -1;
        public Color backgroundColor = Color.black;
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        // the enabled camera tagged MainCamera; a scene without one gets a blank one, as its art would hold
        public static Camera main
        {
            get
            {
                foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = g.Find<Camera>();
                    if (c != null && c.enabled) return c;
                }
                // Unity's Camera.main returns null when no enabled camera is tagged MainCamera.
                // This stub instead creates a new Main Camera object with a Camera on it and
                // returns that camera.
                GameObject cam = new GameObject("Main Camera");
                cam.tag = "MainCamera";
                cam.placeholder = true;
                return cam.AddComponent<Camera>();
            }
        }

        /// <summary>
        /// This stub always uses orthographic math and ignores the orthographic flag and
        /// fieldOfView. Unity uses a perspective projection for a perspective camera, in both this
        /// method and WorldToScreenPoint.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 local = new Vector3((p.x / Screen.width * 2 - 1) * orthographicSize * aspect, (p.y / Screen.height * 2 - 1) * orthographicSize, p.z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3((l.x / (orthographicSize * aspect) + 1) / 2 * Screen.width, (l.y / orthographicSize + 1) / 2 * Screen.height, l.z);
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
        public static bool pause;
    }

    // plays nothing; keeps the state the code reads back
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1, time;
        public bool mute, loop, playOnAwake = true;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = isActiveAndEnabled; time = 0; }
        /// <summary>
        /// Both delayed overloads start playing at once in this stub. Unity waits for the given
        /// delay first.
        /// </summary>
        public void Play(ulong delay) { Play(); }
        public void PlayDelayed(float delay) { Play(); }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void UnPause() { isPlaying = isActiveAndEnabled; }
        internal override void Activated(bool on)
        {
            if (on && playOnAwake) Play();
            if (!on) isPlaying = false;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public float speed = 1;
        public RuntimeAnimatorController runtimeAnimatorController;
        public string state { get; private set; }
        T Get<T>(string n) { object v; return values.TryGetValue(n, out v) ? (T)v : default(T); }
        public void SetBool(string n, bool v) { values[n] = v; }
        public bool GetBool(string n) { return Get<bool>(n); }
        public void SetInteger(string n, int v) { values[n] = v; }
        public int GetInteger(string n) { return Get<int>(n); }
        public void SetFloat(string n, float v) { values[n] = v; }
        public float GetFloat(string n) { return Get<float>(n); }
        /// <summary>
        /// A trigger set here stays true until ResetTrigger is called. Unity clears it on its own
        /// when a transition consumes it.
        /// </summary>
        public void SetTrigger(string n) { values[n] = true; }
        public void ResetTrigger(string n) { values.Remove(n); }
        public void Play(string stateName) { state = stateName; }
        public void Play(string stateName, int layer) { state = stateName; }
    }

    public class Animation : Behaviour
    {
        public bool playAutomatically = true;
        public bool isPlaying { get; private set; }
        public bool Play() { isPlaying = true; return true; }
        public bool Play(string clip) { isPlaying = true; return true; }
        public void Stop() { isPlaying = false; }
        internal override void Activated(bool on) { isPlaying = on && playAutomatically; }
    }

    public class Renderer : Behaviour
    {
        Material mat;
        public Material sharedMaterial { get { return mat ?? (mat = new Material()); } set { mat = value; } }
        public Material[] sharedMaterials { get { return new[] { sharedMaterial }; } set { mat = value.Length > 0 ? value[0] : null; } }
        /// <summary>
        /// Here material returns the shared Material, so a change to it reaches every user of that
        /// material. Unity gives each renderer its own copy on first access.
        /// </summary>
        public Material material { get { return sharedMaterial; } set { mat = value; } }
        public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
        public int sortingOrder;
        /// <summary>
        /// These bounds are a box at the position, sized by lossyScale. Unity reports the world
        /// bounds of the rendered mesh.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class MeshFilter : Component { public Mesh mesh, sharedMesh; }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
        public bool enabled = true;
        /// <summary>
        /// This stub never has particles: particleCount is always 0 and both Emit overloads do
        /// nothing, while Unity emits real particles.
        /// </summary>
        public int particleCount { get { return 0; } }
        public void Emit() { }
        public void Emit(int count) { }
        public void ClearParticles() { }
    }
    public class EllipsoidParticleEmitter : ParticleEmitter { }

    public class Collider : Behaviour
    {
        public bool isTrigger;
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.gameObject.Find<Rigidbody>(); if (r != null) return r; }
                return null;
            }
        }
        public virtual Bounds bounds { get { return new Bounds(transform.position, Abs(transform.lossyScale)); } }
        internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(size, transform.lossyScale))); } }
    }
    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Abs(transform.lossyScale) * radius * 2); } }
    }
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
    }
    public class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one; }

    public class Rigidbody : Component
    {
        internal Vector3 force;
        public Vector3 velocity, angularVelocity;
        public float mass = 1, drag, angularDrag = 0.05f;
        public bool useGravity = true, isKinematic;
        public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
        public void AddForce(Vector3 f, ForceMode mode)
        {
            if (mode == ForceMode.Impulse) velocity += f / mass;
            else if (mode == ForceMode.VelocityChange) velocity += f;
            else force += mode == ForceMode.Acceleration ? f * mass : f;
        }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
        public Vector3 relativeVelocity { get; internal set; }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    // Rigidbodies move by velocity, forces and gravity; colliders whose bounds start or stop overlapping raise
    // OnTriggerEnter/Exit (either is a trigger) or OnCollisionEnter/Exit on both objects.
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static readonly HashSet<long> touching = new HashSet<long>();
        internal static void Reset() { touching.Clear(); gravity = new Vector3(0, -9.81f, 0); }

        /// <summary>
        /// Unlike Unity, overlapping bodies are never pushed apart, and only Enter and Exit
        /// messages are sent; there is no OnCollisionStay or OnTriggerStay.
        /// </summary>
        internal static void Simulate(float dt)
        {
            List<Rigidbody> bodies = new List<Rigidbody>();
            List<Collider> cols = new List<Collider>();
            foreach (GameObject g in Engine.objects)
            {
                if (g.destroyed || !g.Live) continue;
                foreach (Component c in g.comps)
                {
                    if (c is Rigidbody) bodies.Add((Rigidbody)c);
                    else if (c is Collider && ((Collider)c).enabled) cols.Add((Collider)c);
                }
            }
            foreach (Rigidbody b in bodies)
            {
                if (b.isKinematic) { b.force = Vector3.zero; continue; }
                if (b.useGravity) b.velocity += gravity * dt;
                b.velocity += b.force / b.mass * dt;
                b.force = Vector3.zero;
                b.velocity *= 1f / (1f + b.drag * dt);
                b.transform.position += b.velocity * dt;
            }
            if (bodies.Count == 0) { touching.Clear(); return; }
            HashSet<long> now = new HashSet<long>();
            List<Rigidbody> attached = cols.ConvertAll(c => c.attachedRigidbody);
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    Rigidbody ra = attached[i], rb = attached[j];
                    if ((ra == null && rb == null) || ra == rb || !a.bounds.Intersects(b.bounds)) continue;
                    long key = Math.Min(a.id, b.id) * 1000003L + Math.Max(a.id, b.id);
                    now.Add(key);
                    if (!touching.Contains(key)) Contact(a, b, "Enter");
                }
            foreach (long key in touching)
                if (!now.Contains(key))
                {
                    Collider a = Find(cols, (int)(key / 1000003L)), b = Find(cols, (int)(key % 1000003L));
                    if (a != null && b != null) Contact(a, b, "Exit");
                }
            touching.Clear();
            touching.UnionWith(now);
        }

        static Collider Find(List<Collider> cols, int id) { return cols.Find(c => c.id == id); }

        static void Contact(Collider a, Collider b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                a.gameObject.SendMessage("OnTrigger" + phase, b, SendMessageOptions.DontRequireReceiver);
                b.gameObject.SendMessage("OnTrigger" + phase, a, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                // This Collision carries only the other collider, so relativeVelocity stays zero.
                // Unity fills it with the bodies' relative speed.
                a.gameObject.SendMessage("OnCollision" + phase, new Collision { collider = b }, SendMessageOptions.DontRequireReceiver);
                b.gameObject.SendMessage("OnCollision" + phase, new Collision { collider = a }, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
