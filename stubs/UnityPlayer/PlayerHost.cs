// Stand-in for the Unity player: the scene table, the server stand-in on loopback and the typed commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public class PlayerHost
{
    public GameServer.Server Server;
    public bool Quit;
    public readonly List<string> OpenedUrls = new List<string>();

    public static string FindRoot()
    {
        string dir = Directory.GetCurrentDirectory();
        foreach (string start in new[] { dir, AppContext.BaseDirectory, SourceDir() })
            for (string d = start; d != null; d = Path.GetDirectoryName(d))
                if (File.Exists(Path.Combine(d, "Game.sln"))) return d;
        return dir;
    }

    // where this file was built from (a build outside the tree still finds the tree's Assets)
    static string SourceDir([System.Runtime.CompilerServices.CallerFilePath] string path = "") { return Path.GetDirectoryName(path); }

    // Starts the server stand-in (unless GAME_SERVER points the game elsewhere) and loads the first scene.
    public void Boot(string dataPath = null)
    {
        string root = FindRoot();
        if (Environment.GetEnvironmentVariable("GAME_SERVER") == null)
        {
            Server = GameServer.Server.Start(0, Path.Combine(root, "Assets", "Bundles"));
            Server.ClientVersion = GameSettings.ClientVersion;
            GameSettings.ServerURL = Server.BaseUrl;
        }
        UnityHost.Reset();
        UnityHost.AssetsRoot = Path.Combine(root, "Assets");
        UnityHost.DataPath = dataPath ?? Path.Combine(root, ".player");
        UnityHost.OnOpenURL = url => { OpenedUrls.Add(url); Console.WriteLine("[open url] " + url); };
        UnityHost.OnQuit = () => { Quit = true; Console.WriteLine("[quit]"); };
        UnityHost.Scenes["VersionCheck"] = () => new GameObject("Main").AddComponent<Main>();
        UnityHost.Scenes["GameLogin"] = () => new GameObject("LoginLevel").AddComponent<LoginLevel>();
        UnityHost.Scenes["Lobby"] = () => new GameObject("LobbyLevel").AddComponent<LobbyLevel>();
        UnityHost.LoadScene("VersionCheck");
    }

    public void Stop()
    {
        if (Server != null) Server.Stop();
    }

    public void RunFor(float seconds, bool realTime = false)
    {
        UnityHost.RealTime = realTime;
        UnityHost.RunFor(seconds);
    }

    // Runs frames until the condition holds or the time (in seconds of real time) runs out.
    public bool RunUntil(Func<bool> condition, float seconds = 20f)
    {
        UnityHost.RealTime = false;
        return UnityHost.RunUntil(condition, seconds);
    }

    // The active objects that show something, as "path: what", the others a touch or click can hit
    // (an enabled collider) as "path: target X,Y" at their screen point, and what OnGUI drew.
    public string Screen()
    {
        var text = new StringBuilder();
        // the scene's own main camera (Camera.main would make a blank one; GetComponents grows nothing on a blank object)
        Camera cam = GameObject.FindGameObjectsWithTag("MainCamera").SelectMany(g => g.GetComponents<Camera>()).FirstOrDefault(c => c.enabled);
        foreach (GameObject go in UnityHost.AllObjects())
        {
            if (go == null || !go.activeInHierarchy) continue;
            string what = NGUIHost.Describe(go) ?? Target(go, cam);
            if (what != null) text.Append(UnityHost.PathOf(go)).Append(": ").Append(what).Append('\n');
        }
        foreach (string line in UnityHost.GuiLines) text.Append("gui: ").Append(line).Append('\n');
        return text.ToString();
    }

    static string Target(GameObject go, Camera cam)
    {
        Collider c = go.GetComponents<Collider>().FirstOrDefault(k => k.enabled);
        if (c == null) return null;
        Vector3 p = cam != null ? cam.WorldToScreenPoint(c.bounds.center) : c.bounds.center;
        return "target " + Math.Round(p.x) + "," + Math.Round(p.y);
    }

    public GameObject Find(string path)
    {
        GameObject go = UnityHost.FindByPath(path);
        if (go == null) throw new ArgumentException("no object " + path);
        return go;
    }

    static string Rest(string line)
    {
        line = line.Trim();
        int space = line.IndexOf(' ');
        return space < 0 ? "" : line.Substring(space + 1).Trim();
    }

    public string Execute(string line)
    {
        string[] parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return "";
        try
        {
            switch (parts[0])
            {
                case "screen": return Screen();
                case "click": NGUIHost.Click(Find(Rest(line))); break;
                case "press": NGUIHost.Press(Find(Rest(line))); break;
                case "release": NGUIHost.Release(Find(Rest(line))); break;
                case "type": NGUIHost.Type(Find(parts[1]), parts.Length > 2 ? parts[2] : ""); break;
                case "drag":
                    string[] xy = parts[2].Split(' ');
                    NGUIHost.Drag(Find(parts[1]), new Vector2(float.Parse(xy[0]), float.Parse(xy[1])));
                    break;
                case "key":
                    // `key F B M`: F and B are held while M is pressed and let go
                    KeyCode[] keys = Rest(line).Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(k => (KeyCode)Enum.Parse(typeof(KeyCode), k, true)).ToArray();
                    foreach (KeyCode k in keys.Take(keys.Length - 1)) UnityHost.KeyDown(k);
                    UnityHost.PressKey(keys[keys.Length - 1]);
                    RunFor(0.1f, true);
                    foreach (KeyCode k in keys.Take(keys.Length - 1)) UnityHost.KeyUp(k);
                    break;
                case "touch":
                    // one finger at X, Y (down, or moved there); no point lifts it
                    if (parts.Length < 3) UnityHost.SetTouches();
                    else UnityHost.SetTouches(new Touch { position = new Vector2(float.Parse(parts[1]), float.Parse(parts[2])) });
                    break;
                case "pause":
                    // the device puts the game in the background: no frames for SECONDS of real time
                    UnityHost.Focus(false);
                    UnityHost.Pause(true);
                    System.Threading.Thread.Sleep(TimeSpan.FromSeconds(float.Parse(parts[1])));
                    UnityHost.Pause(false);
                    UnityHost.Focus(true);
                    break;
                case "wait": RunFor(float.Parse(parts[1]), true); return "";
                case "quit": Quit = true; return "";
                default: return "unknown command " + parts[0] + "\n";
            }
            RunFor(0.05f, true);
            return "";
        }
        catch (Exception e)
        {
            return "error: " + e.Message + "\n";
        }
    }
}
