// Stand-in for the Unity engine: Application (scene loads from the host's table, paths, URL/quit reported to the host) and SceneManager.
using System;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Application
    {
        internal static string level = "";
        internal static int levelIndex = -1;
        public static int targetFrameRate = -1;
        public static bool runInBackground;
        public static NetworkReachability internetReachability;

        public static string loadedLevelName { get { return level; } }
        public static int loadedLevel { get { return levelIndex; } }
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
        public static RuntimePlatform platform { get { return UnityHost.Platform; } }
        /// <summary>
        /// The version is fixed at "1.0" here, while Unity returns the project's version setting.
        /// </summary>
        public static string version { get { return "1.0"; } }
        public static string dataPath { get { return Path.GetFullPath(UnityHost.AssetsRoot); } }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
        public static string persistentDataPath { get { return Dir("persistent"); } }
        public static string temporaryCachePath { get { return Dir("cache"); } }

        static string Dir(string sub)
        {
            string d = Path.Combine(UnityHost.DataPath, sub);
            Directory.CreateDirectory(d);
            return d;
        }

        public static void LoadLevel(string name) { Queue(name, false, null); }
        /// <summary>
        /// An index past the host's scene table becomes an empty name. Loading it unloads the
        /// current scene and builds nothing, whereas Unity logs an error for a bad build index.
        /// </summary>
        public static void LoadLevel(int index) { Queue(Engine.SceneName(index), false, null); }
        public static void LoadLevelAdditive(string name) { Queue(name, true, null); }
        public static void LoadLevelAdditive(int index) { Queue(Engine.SceneName(index), true, null); }
        public static AsyncOperation LoadLevelAsync(string name) { return Queue(name, false, new AsyncOperation()); }
        public static AsyncOperation LoadLevelAsync(int index) { return Queue(Engine.SceneName(index), false, new AsyncOperation()); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Queue(name, true, new AsyncOperation()); }
        public static AsyncOperation LoadLevelAdditiveAsync(int index) { return Queue(Engine.SceneName(index), true, new AsyncOperation()); }

        // loads happen at the end of the frame, as in the player
        static AsyncOperation Queue(string name, bool additive, AsyncOperation op)
        {
            Engine.loads.Add(new Engine.Load { name = name, additive = additive, op = op });
            return op;
        }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
            if (UnityHost.OnOpenURL != null) UnityHost.OnOpenURL(url);
        }

        public static void Quit()
        {
            if (UnityHost.QuitRequested) return;
            UnityHost.QuitRequested = true;
            Engine.Broadcast("OnApplicationQuit", null);
            if (UnityHost.OnQuit != null) UnityHost.OnQuit();
        }

        internal static void Reset()
        {
            level = "";
            levelIndex = -1;
            targetFrameRate = -1;
            runInBackground = false;
            // the setting GAME_NETWORK=carrier puts the device on a carrier-data network
            internetReachability = Environment.GetEnvironmentVariable("GAME_NETWORK") == "carrier" ? NetworkReachability.ReachableViaCarrierDataNetwork : NetworkReachability.ReachableViaLocalAreaNetwork;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get { return Application.loadedLevelName; } }
        public int buildIndex { get { return Application.loadedLevel; } }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene(); }
        public static void LoadScene(string name) { Application.LoadLevel(name); }
        public static void LoadScene(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Additive) Application.LoadLevelAdditive(name); else Application.LoadLevel(name);
        }
        public static AsyncOperation LoadSceneAsync(string name) { return Application.LoadLevelAsync(name); }
    }
}
