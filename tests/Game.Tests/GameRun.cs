using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the program as the host does (scene table, frames, the server stand-in on a free loopback port), each run
// in a load context of its own so that the game's statics start fresh, and acts as the player would.
public sealed class GameRun : IDisposable
{
    static readonly string Dir = Path.GetDirectoryName(typeof(GameRun).Assembly.Location);
    static readonly string[] Own = { "UnityPlayer", "Game", "UnityEngine", "NGUI", "HOTween", "BestHTTP", "JsonFx", "Plugins", "GameServer", "LitJson" };

    class Context : AssemblyLoadContext
    {
        protected override Assembly Load(AssemblyName name)
        {
            string path = Path.Combine(Dir, name.Name + ".dll");
            return Own.Contains(name.Name) && File.Exists(path) ? LoadFromAssemblyPath(path) : null;
        }
    }

    readonly Context context = new Context();
    public readonly string DataPath;
    public readonly dynamic Host;
    public dynamic Server { get { return Host.Server; } }

    // Boots the program; before is run (in the run's context) after the server starts and before the first frame.
    public GameRun(string dataPath = null, Action<GameRun> before = null)
    {
        DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Host = Activator.CreateInstance(Type("PlayerHost"));
        Host.Boot(DataPath);
        if (before != null) before(this);
    }

    public Type Type(string name)
    {
        foreach (string assembly in new[] { "Game", "UnityPlayer", "UnityEngine", "NGUI", "GameServer", "Plugins", "BestHTTP" })
        {
            Type t = context.LoadFromAssemblyName(new AssemblyName(assembly)).GetType(name);
            if (t != null) return t;
        }
        throw new ArgumentException("no type " + name);
    }

    // Reads a static member path of the game, e.g. "AppPool.MData.Gold1" or "UnityEngine.Application.loadedLevelName".
    public object Get(string path)
    {
        string[] parts = path.Split('.');
        int i = parts.Length - 1;
        Type type = null;
        for (; i > 0 && type == null; i--)
            try { type = Type(string.Join(".", parts.Take(i))); } catch (ArgumentException) { }
        object value = null;
        for (int k = i + 1; k < parts.Length; k++)
        {
            Type t = value == null ? type : value.GetType();
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.FlattenHierarchy;
            FieldInfo f = t.GetField(parts[k], flags);
            value = f != null ? f.GetValue(value) : t.GetProperty(parts[k], flags).GetValue(value);
        }
        return value;
    }

    public object Call(string typeName, string method, params object[] args)
    {
        return Type(typeName).GetMethods().First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(null, args);
    }

    public string Screen() { return Host.Screen(); }

    public void Do(string command)
    {
        string output = Host.Execute(command);
        Assert.True(!output.StartsWith("error") && !output.StartsWith("unknown"), command + ": " + output);
    }

    public void Run(float seconds) { Host.RunFor(seconds, false); }

    public bool Until(Func<bool> condition, float seconds = 20f) { return Host.RunUntil(condition, seconds); }

    // Runs frames until the screen shows the text; fails the test with the screen when it doesn't.
    public string See(string text, float seconds = 20f)
    {
        string screen = "";
        if (!Until(() => (screen = Screen()).Contains(text), seconds))
            Assert.Fail("screen lacks \"" + text + "\":\n" + screen);
        return screen;
    }

    public string Lang(string key) { return (string)Get("AppPool.Lang." + key); }

    // Registers the account on the server, where prepare may set its state, and signs in; ends in the lobby.
    public void Login(Action<dynamic> prepare = null, string name = "tester", string password = "secret")
    {
        See("LoginUI/btnOpenLogin");
        dynamic player = Server.Register(name, (string)Call("CommonFunc", "MD5Encrypt", password), name + "@example.com");
        if (prepare != null) prepare(player);
        SignIn(name, password);
    }

    // Signs in through the login screen; ends in the lobby.
    public void SignIn(string name, string password)
    {
        Do("click UIRoot/LoginUI/btnOpenLogin");
        Do("type UIRoot/LoginUI/goLoginView/inputAccount " + name);
        Do("type UIRoot/LoginUI/goLoginView/inputPwd " + password);
        int bound = Sent(6001);
        Do("click UIRoot/LoginUI/goLoginView/btnLogin");
        UntilLobby(bound + 1);
    }

    // How many requests of the protocol the server has had.
    public int Sent(int protocol)
    {
        System.Collections.Generic.List<string> log = Server.Log;
        lock (log) return log.Count(l => l.StartsWith(protocol + " "));
    }

    // Runs until the lobby is loaded and the server has bound the game socket (the bounds-th 6001), so that its
    // pushes reach the player.
    public void UntilLobby(int bounds)
    {
        Assert.True(Until(() => (string)Get("UnityEngine.Application.loadedLevelName") == "Lobby" && Sent(6001) == bounds, 30), "no lobby:\n" + Screen());
        Run(1);
    }

    public void Dispose()
    {
        try { Host.Stop(); } catch (Exception) { }
        try { Directory.Delete(DataPath, true); } catch (Exception) { }
    }
}

public static class GameRunExtras
{
    // The game object at a path as `screen` prints it (dynamic: activeSelf, transform...); fails when missing.
    public static dynamic Find(this GameRun game, string path) { return game.Host.Find(path); }

    // Runs an operator command line on the server (as typed to the server run alone); fails on an unknown or
    // malformed command.
    public static string Command(this GameRun game, string line)
    {
        string answer = game.Server.Command(line);
        Assert.True(!answer.StartsWith("error") && !answer.StartsWith("unknown"), line + ": " + answer);
        return answer;
    }

    // The server's log of requests, a line each.
    public static string Log(this GameRun game)
    {
        System.Collections.Generic.List<string> log = game.Server.Log;
        lock (log) return string.Join("\n", log);
    }

    // What the program writes on the console while the steps run.
    public static string Console(Action steps)
    {
        System.IO.TextWriter console = System.Console.Out;
        var output = new StringWriter();
        System.Console.SetOut(output);
        try { steps(); }
        finally { System.Console.SetOut(console); }
        return output.ToString();
    }

    // A text as `screen` prints it (line breaks escaped).
    public static string Shown(object text) { return text.ToString().Replace("\n", "\\n"); }

    // Opens the theme by its lobby tile once the tile has loaded the theme (asset, by default Themes/Theme<n>).
    public static void OpenTheme(this GameRun game, int theme, string asset = null)
    {
        Assert.True(game.Until(() => (bool)game.Call("LoadAsset", "IsCached", asset ?? "Themes/Theme" + theme)));
        game.Run(0.5f);
        game.Do("click UIRoot/LobbyUI/gridthemePage/themePageItem(Clone)/gridTheme/ThemeItem" + theme + "/btnOpenTheme");
    }

    // Logs in through the Facebook button (the SDK stand-in's user, FB_USER); ends in the lobby.
    public static void LoginFacebook(this GameRun game)
    {
        game.See("LoginUI/btnFBLogin");
        int bound = game.Sent(6001);
        game.Do("click UIRoot/LoginUI/btnFBLogin");
        game.UntilLobby(bound + 1);
    }
}
