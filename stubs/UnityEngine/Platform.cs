// Stand-in for the Unity engine: Screen, SystemInfo, Debug (to stdout), Input (fed by the host), PlayerPrefs (in a file), GUI, Android, Profiler.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// These are fixed values that change only through SetResolution, whereas in Unity they
        /// report the actual screen or window.
        /// </summary>
        public static int width = 1280, height = 720;
        public static float dpi = 160;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
        public static bool fullScreen = true;
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                // The identifier is a lowercase hex MD5 of the machine and user names, so it stays
                // the same for one account on one machine, unlike Unity's device identifier.
                byte[] h = System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                return Convert.ToHexString(h).ToLowerInvariant();
            }
        }
        public static string deviceModel { get { return "Stand-in device"; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        /// <summary>
        /// This gives the megabytes that the .NET garbage collector reports as available, which may
        /// be below the physical memory that Unity reports.
        /// </summary>
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20); } }
        /// <summary>
        /// From here on the graphics values are fixed, as for a machine with no graphics device,
        /// whatever the real hardware.
        /// </summary>
        public static int graphicsDeviceID { get { return 0; } }
        public static string graphicsDeviceName { get { return "Null Device"; } }
        public static int graphicsDeviceVendorID { get { return 0; } }
        public static string graphicsDeviceVendor { get { return "None"; } }
        public static int graphicsMemorySize { get { return 0; } }
        public static int graphicsShaderLevel { get { return 0; } }
        public static bool supportsImageEffects { get { return false; } }
        public static bool supportsShadows { get { return false; } }
    }

    public static class Debug
    {
        /// <summary>
        /// This is always true, whereas Unity gives true only in the editor and in development
        /// builds.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }
        public static void Log(object message) { Console.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void LogException(Exception e) { Engine.Report(e); }
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
        public static void Break() { }
    }

    public static class Input
    {
        internal static readonly Queue<KeyValuePair<KeyCode, int>> queue = new Queue<KeyValuePair<KeyCode, int>>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), downs = new HashSet<KeyCode>(), ups = new HashSet<KeyCode>(), release = new HashSet<KeyCode>();
        internal static Vector2 mousePos;
        internal static Touch[] touchList = new Touch[0];
        public static bool multiTouchEnabled = true;

        // input fed by the host becomes visible at the start of a frame; a pressed key is released the frame after
        internal static void BeginFrame()
        {
            downs.Clear();
            ups.Clear();
            foreach (KeyCode k in release) { held.Remove(k); ups.Add(k); }
            release.Clear();
            while (queue.Count > 0)
            {
                KeyValuePair<KeyCode, int> e = queue.Dequeue();
                if (e.Value == 0) { if (held.Remove(e.Key)) ups.Add(e.Key); }
                else
                {
                    if (held.Add(e.Key)) downs.Add(e.Key);
                    if (e.Value == 2) release.Add(e.Key);
                }
            }
        }

        internal static void Reset()
        {
            queue.Clear(); held.Clear(); downs.Clear(); ups.Clear(); release.Clear();
            mousePos = Vector2.zero;
            touchList = new Touch[0];
        }

        static KeyCode Code(string name)
        {
            switch (name)
            {
                case "enter": return KeyCode.Return;
                case "[enter]": return KeyCode.KeypadEnter;
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
            }
            if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
            if (name.Length == 3 && name[0] == '[' && char.IsDigit(name[1])) return KeyCode.Keypad0 + (name[1] - '0');
            KeyCode k;
            // Names are matched to KeyCode members ignoring case, so a Unity name with a space,
            // such as "left shift", throws here although Unity accepts it.
            if (Enum.TryParse(name, true, out k)) return k;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }

        public static bool GetKey(KeyCode k) { return held.Contains(k); }
        public static bool GetKeyDown(KeyCode k) { return downs.Contains(k); }
        public static bool GetKeyUp(KeyCode k) { return ups.Contains(k); }
        public static bool GetKey(string name) { return GetKey(Code(name)); }
        public static bool GetKeyDown(string name) { return GetKeyDown(Code(name)); }
        public static bool GetKeyUp(string name) { return GetKeyUp(Code(name)); }
        public static bool anyKey { get { return held.Count > 0; } }
        public static bool anyKeyDown { get { return downs.Count > 0; } }
        public static bool GetMouseButton(int b) { return GetKey(KeyCode.Mouse0 + b); }
        public static bool GetMouseButtonDown(int b) { return GetKeyDown(KeyCode.Mouse0 + b); }
        public static bool GetMouseButtonUp(int b) { return GetKeyUp(KeyCode.Mouse0 + b); }
        public static Vector3 mousePosition { get { return mousePos; } }
        public static int touchCount { get { return touchList.Length; } }
        public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
        public static Touch GetTouch(int i) { return touchList[i]; }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;

        static string File { get { return Path.Combine(UnityHost.DataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs == null)
                    prefs = System.IO.File.Exists(File)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File))
                        : new Dictionary<string, string>();
                return prefs;
            }
        }

        internal static void Reload() { prefs = null; }

        static string Get(string key, char type)
        {
            string v;
            return Prefs.TryGetValue(key, out v) && v.Length > 0 && v[0] == type ? v.Substring(1) : null;
        }
        /// <summary>
        /// Every set, delete and clear writes the whole file at once, whereas Unity keeps changes
        /// in memory until Save or quitting.
        /// </summary>
        static void Set(string key, char type, string value) { Prefs[key] = type + value; Save(); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v); }
        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString()); }
        public static float GetFloat(string key) { return GetFloat(key, 0); }
        public static float GetFloat(string key, float defaultValue)
        {
            string v = Get(key, 'f');
            return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
        }
        public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
        public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }
        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
        public static void DeleteKey(string key) { Prefs.Remove(key); Save(); }
        public static void DeleteAll() { Prefs.Clear(); Save(); }
        public static void Save()
        {
            Directory.CreateDirectory(UnityHost.DataPath);
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Prefs));
        }
    }

    // OnGUI draws nothing; what it would draw is kept in UnityHost.GuiLines for the host's `screen`
    public static class GUI
    {
        public static string TextField(Rect r, string text) { UnityHost.GuiLines.Add("TextField: " + text); return text; }
        public static string TextField(Rect r, string text, int maxLength) { return TextField(r, text); }
        public static void Label(Rect r, string text) { UnityHost.GuiLines.Add("Label: " + text); }
        /// <summary>
        /// This always returns false, so a button never reports a click, and TextField hands back
        /// its text unedited.
        /// </summary>
        public static bool Button(Rect r, string text) { UnityHost.GuiLines.Add("Button: " + text); return false; }
    }

    public sealed class GUILayoutOption { }

    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) { UnityHost.GuiLines.Add("Label: " + text); }
        public static bool Button(string text, params GUILayoutOption[] options) { UnityHost.GuiLines.Add("Button: " + text); return false; }
        public static string TextField(string text, params GUILayoutOption[] options) { UnityHost.GuiLines.Add("TextField: " + text); return text; }
    }

    // The device: a call on the current activity answers as the device's plugin does, by a message back
    // (UnitySendMessage) to the objects that take it, with an empty result.
    public class AndroidJavaObject : IDisposable
    {
        internal string className;
        internal bool activity;
        /// <summary>
        /// The arguments are dropped and no Java object exists; Get, CallStatic and Dispose
        /// likewise do nothing or give default values.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        public void Call(string method, params object[] args)
        {
            if (!activity) return;
            UnityHost.Post(() =>
            {
                foreach (GameObject g in UnityHost.AllObjects())
                    if (g.comps.Exists(c => c is MonoBehaviour && Engine.Method(c.GetType(), method) != null))
                        g.SendMessage(method, "", SendMessageOptions.DontRequireReceiver);
            });
        }
        public T Call<T>(string method, params object[] args) { Call(method, args); return default(T); }
        public T Get<T>(string field) { return default(T); }
        public void CallStatic(string method, params object[] args) { }
        public T CallStatic<T>(string method, params object[] args) { return default(T); }
        public T GetStatic<T>(string field)
        {
            if (className == "com.unity3d.player.UnityPlayer" && field == "currentActivity" && typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject("android.app.Activity") { activity = true };
            return default(T);
        }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public static class Profiler
    {
        public static int GetRuntimeMemorySize(Object o)
        {
            // This gives four bytes per texture pixel or a text asset's byte count, and zero for
            // anything else, in place of Unity's measured native memory.
            if (o is Texture) return ((Texture)o).width * ((Texture)o).height * 4;
            if (o is TextAsset) return ((TextAsset)o).bytes.Length;
            return 0;
        }
    }
}
