// Stand-in for the Unity engine: Resources, AssetBundle and the asset types, answering with views or blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type type)
        {
            string key = path + "|" + type.FullName;
            Object o;
            if (cache.TryGetValue(key, out o) && o) return o;
            string name = Path.GetFileName(path);
            byte[] body = Find(path);
            // Unlike Unity, where Load gives null when no asset is at the path, a missing file
            // still yields a blank placeholder for most types; only a TextAsset request comes back
            // null.
            o = body == null && type == typeof(TextAsset) ? null : Assets.Make(name, body, type);
            if (o) cache[key] = o;
            return o;
        }
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            // Unlike Unity, whose request completes in a later frame, this one is finished on
            // return, with the asset already loaded.
            return new ResourceRequest { result = Load(path, type), prog = 1, finished = true };
        }
        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
        /// <summary>
        /// Unlike Unity, nothing is released, and the cache keeps returning the same object for its
        /// path.
        /// </summary>
        public static void UnloadAsset(Object o) { }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { prog = 1, finished = true }; }

        static byte[] Find(string path)
        {
            string full = Path.Combine(UnityHost.AssetsRoot, "Resources", path);
            if (File.Exists(full)) return File.ReadAllBytes(full);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string[] hits = Directory.GetFiles(dir, Path.GetFileName(full) + ".*");
            return hits.Length > 0 ? File.ReadAllBytes(hits[0]) : null;
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object result;
        public Object asset { get { return result; } }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        internal Object result;
        public Object asset { get { return result; } }
        public Object[] allAssets { get { return new[] { result }; } }
    }

    // A bundle holds one body: a view (a prefab), a text (a TextAsset), or nothing (blank assets).
    public class AssetBundle : Object
    {
        internal byte[] body;
        readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public Object mainAsset { get { return LoadAsset(name, typeof(Object)); } }
        /// <summary>
        /// Unlike Unity, which answers whether the bundle holds that asset, this says yes to any
        /// name, since LoadAsset builds something from the single body for every name.
        /// </summary>
        public bool Contains(string assetName) { return true; }
        public Object LoadAsset(string assetName) { return LoadAsset(assetName, typeof(Object)); }
        public T LoadAsset<T>(string assetName) where T : Object { return LoadAsset(assetName, typeof(T)) as T; }
        public Object LoadAsset(string assetName, Type type)
        {
            string key = assetName + "|" + type.FullName;
            Object o;
            if (!loaded.TryGetValue(key, out o) || !o) loaded[key] = o = Assets.Make(assetName, body, type);
            return o;
        }
        public AssetBundleRequest LoadAssetAsync(string assetName, Type type)
        {
            return new AssetBundleRequest { result = LoadAsset(assetName, type), prog = 1, finished = true };
        }
        public AssetBundleRequest LoadAssetAsync<T>(string assetName) where T : Object { return LoadAssetAsync(assetName, typeof(T)); }
        public Object[] LoadAllAssets() { return new[] { mainAsset }; }
        public Object[] LoadAllAssets(Type type) { return new[] { LoadAsset(name, type) }; }
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (Object o in loaded.Values) if (o) Engine.DestroyNow(o);
            loaded.Clear();
            destroyed = true;
        }
        /// <summary>
        /// Unlike Unity, the bytes are not parsed as a bundle; they are kept whole as the body
        /// every asset is made from.
        /// </summary>
        public static AssetBundle LoadFromMemory(byte[] binary) { return new AssetBundle { body = binary }; }
    }

    internal static class Assets
    {
        internal static bool IsView(byte[] body) { return body != null && Encoding.UTF8.GetString(body, 0, Math.Min(body.Length, 8)).TrimStart('\uFEFF').StartsWith(View.Marker); }

        // what a body gives when asked for an asset of a type
        internal static Object Make(string name, byte[] body, Type type)
        {
            bool view = IsView(body);
            bool text = body != null && body.Length > 0 && !view;
            Object o;
            if (view && (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)))
                o = View.Build(name, Encoding.UTF8.GetString(body));
            else if (text && (type == typeof(Object) || type == typeof(TextAsset)))
                o = new TextAsset { bytes = body };
            else if (text && typeof(Texture).IsAssignableFrom(type))
                o = Texture2D.FromBytes(body);
            else if (text && type == typeof(Material))
                o = Material.FromText(Encoding.UTF8.GetString(body));
            else
                o = Blank(name, type);
            if (o != null) o.name = name;
            GameObject g = o as GameObject;
            if (g != null && typeof(Component).IsAssignableFrom(type)) return g.GetComponent(type);
            return o;
        }

        internal static Object Blank(string name, Type type)
        {
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
                return GameObject.NewAsset(name);
            if (type == typeof(Texture)) type = typeof(Texture2D);
            if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
            return (Object)Activator.CreateInstance(type, true);
        }
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; } = new byte[0];
        public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
        public override string ToString() { return text; }
    }

    public class Texture : Object
    {
        internal int w = 2, h = 2;
        public virtual int width { get { return w; } set { w = value; } }
        public virtual int height { get { return h; } set { h = value; } }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public TextureFormat format { get; private set; }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height, format, mipmap, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) { w = width; h = height; this.format = format; }
        internal Texture2D() : this(2, 2) { }

        // the size of a PNG or JPEG body; the pixels stay blank
        internal static Texture2D FromBytes(byte[] b)
        {
            Texture2D t = new Texture2D();
            t.LoadImage(b);
            return t;
        }
        public bool LoadImage(byte[] b)
        {
            if (b.Length > 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
            {
                w = b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19];
                h = b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23];
                pixels = null;
                return true;
            }
            for (int i = 2; i + 9 < b.Length && b[0] == 0xFF && b[1] == 0xD8; )
            {
                if (b[i] != 0xFF) return false;
                int m = b[i + 1], len = b[i + 2] << 8 | b[i + 3];
                if (m >= 0xC0 && m <= 0xC3) { h = b[i + 5] << 8 | b[i + 6]; w = b[i + 7] << 8 | b[i + 8]; pixels = null; return true; }
                i += 2 + len;
            }
            return false;
        }
        Color[] Px { get { return pixels ?? (pixels = new Color[w * h]); } }
        public Color GetPixel(int x, int y) { return Px[Mathf.Clamp(y, 0, h - 1) * w + Mathf.Clamp(x, 0, w - 1)]; }
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < w && y < h) Px[y * w + x] = c; }
        public Color[] GetPixels() { return (Color[])Px.Clone(); }
        public Color[] GetPixels(int x, int y, int bw, int bh)
        {
            Color[] r = new Color[bw * bh];
            for (int j = 0; j < bh; j++) for (int i = 0; i < bw; i++) r[j * bw + i] = GetPixel(x + i, y + j);
            return r;
        }
        public void SetPixels(Color[] colors) { SetPixels(0, 0, w, h, colors); }
        public void SetPixels(int x, int y, int bw, int bh, Color[] colors)
        {
            for (int j = 0; j < bh; j++) for (int i = 0; i < bw; i++) SetPixel(x + i, y + j, colors[j * bw + i]);
        }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
    }

    public class Shader : Object
    {
        public bool isSupported { get { return true; } }
        /// <summary>
        /// Unlike Unity, which gives null for a shader name it does not know, any name yields a
        /// shader, and isSupported is always true.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Shader shader = new Shader { name = "Unlit/Transparent Colored" };
        public Color color = Color.white;
        public int renderQueue = 3000;
        internal Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader; color = source.color; renderQueue = source.renderQueue;
            foreach (KeyValuePair<string, Texture> t in source.textures) textures[t.Key] = t.Value;
        }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Texture GetTexture(string prop) { Texture t; return textures.TryGetValue(prop, out t) ? t : null; }
        public void SetTexture(string prop, Texture t) { textures[prop] = t; }
        /// <summary>
        /// Unlike Unity, which checks the shader's properties, every property name counts as
        /// present.
        /// </summary>
        public bool HasProperty(string prop) { return true; }

        // a material file: one `_Property = texture path in Resources` a line
        internal static Material FromText(string text)
        {
            Material m = new Material();
            foreach (string line in text.Split('\n'))
            {
                string[] kv = line.Split('=');
                if (kv.Length == 2) m.SetTexture(kv[0].Trim(), Resources.Load<Texture>(kv[1].Trim()));
            }
            return m;
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class Mesh : Object { }
    public class RuntimeAnimatorController : Object { }
}
