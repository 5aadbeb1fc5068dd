/*
 * Calls the game's helper libraries inside a live GameRun, reaching every game type by name
 * through reflection and dynamic because they live in the run's own load context. Fn and Implement
 * turn test lambdas into the game's delegate and interface types, New and Add build scene objects,
 * and Fixture writes Resources files that the loader then reads. Each test boots to the login
 * screen, builds its objects, advances frames with Run or Until, and checks callbacks and state.
 * The areas covered are asset loading and reference counts, spawn pools, timers, range checks,
 * atlas packing, the protocol map, language texts, socket framing and effect components.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Xml;
using Xunit;

// The calls src offers to other code (D1-D9), made as a caller would, inside a running game.
public class LibraryTests
{
    // a delegate of the game's type t that hands its arguments to f
    static Delegate Fn(Type t, Action<object[]> f)
    {
        // One parameter per argument of the delegate type's Invoke gives the lambda exactly that
        // delegate's signature.
        ParameterExpression[] ps = t.GetMethod("Invoke").GetParameters().Select(p => Expression.Parameter(p.ParameterType)).ToArray();
        // Each argument is boxed and packed into an array for f, so a TextCallback's second
        // argument arrives as a[1]; compiling against t yields a delegate of the game's own type,
        // which the game's methods accept.
        return Expression.Lambda(t, Expression.Invoke(Expression.Constant(f),
            Expression.NewArrayInit(typeof(object), ps.Select(p => Expression.Convert(p, typeof(object))))), ps).Compile();
    }

    /// <summary>
    /// Every call on the generated interface object lands in Invoke and is passed on to F.
    /// </summary>
    public class Proxy : DispatchProxy
    {
        public Func<MethodInfo, object[], object> F;
        protected override object Invoke(MethodInfo m, object[] a) { return F(m, a); }
    }

    // an object of the game's interface whose calls go to f
    static object Implement(Type iface, Func<MethodInfo, object[], object> f)
    {
        // F is set right after creation and before the object is handed out; any call before that
        // would meet a null F.
        object p = DispatchProxy.Create(iface, typeof(Proxy));
        ((Proxy)p).F = f;
        return p;
    }

    // the game on its login screen (objects made before would go with the first scenes)
    static GameRun Game()
    {
        var g = new GameRun();
        g.See("LoginUI/btnOpenLogin");
        return g;
    }

    static dynamic New(GameRun g, string type, params object[] args) { return Activator.CreateInstance(g.Type(type), args); }

    // a new scene object holding the component; gives the component
    static dynamic Add(GameRun g, string name, string component) { return New(g, "UnityEngine.GameObject", name).AddComponent(g.Type(component)); }

    // a file of the test's own under the Resources that the game loads from from now on
    static void Fixture(GameRun g, string path, byte[] body)
    {
        // Fixtures live under the run's DataPath, so Dispose removes them with it; AssetsRoot is
        // set to the same root on each call, so several fixtures add up.
        string root = Path.Combine(g.DataPath, "fixture");
        Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(root, "Resources", path)));
        File.WriteAllBytes(Path.Combine(root, "Resources", path), body);
        g.Type("UnityEngine.UnityHost").GetField("AssetsRoot").SetValue(null, root);
    }

    [Fact]
    public void LoaderCachesLoadsAndCountsReferences()
    {
        using (GameRun g = Game())
        {
            Fixture(g, "Config/hello.txt", Encoding.UTF8.GetBytes("hello text"));
            string key = (string)g.Call("LoaderHelper", "GenerateKey", Enum.Parse(g.Type("LoadObjectType"), "Text"), "Config/hello");
            var texts = new List<string>();
            Delegate cb = Fn(g.Type("TextCallback"), a => texts.Add((string)a[1]));
            // The first load of the text is deferred, so the callback only comes after a frame.
            g.Call("Loader", "LoadText", key, "Config/hello", null, cb, true, true);
            g.Run(0.1f);
            Assert.Equal(new[] { "hello text" }, texts);
            // A second load of the same key must answer at once from the cache, and the next frame
            // must bring no extra call.
            g.Call("Loader", "LoadText", key, "Config/hello", null, cb, true, true);
            Assert.Equal(2, texts.Count);
            g.Run(0.1f);
            Assert.Equal(2, texts.Count);

            dynamic cache = g.Get("Loader.Cache");
            // Get takes a reference, so the immediate clear keeps the entry with RefCount 1; after
            // Return the same clear drops it and GetObject gives null.
            g.Call("Loader", "Get", key);
            g.Call("Loader", "ClearUnusedResourceImmediately");
            Assert.Equal(1, (int)cache.GetObject(key).RefCount);
            g.Call("Loader", "Return", key);
            g.Call("Loader", "ClearUnusedResourceImmediately");
            Assert.Null((object)cache.GetObject(key));

            object lobby = null;
            g.Call("Loader", "LoadGameObject", "lobby", "UI/Lobby/LobbyUI", "LobbyUI", Fn(g.Type("GameObjectCallback"), a => lobby = a[1]), true, false);
            // The prefab comes from the asset server, so the test waits on frames before checking
            // the LobbyUI component.
            Assert.True(g.Until(() => lobby != null), "no prefab from the asset server");
            Assert.NotNull(((dynamic)lobby).GetComponent(g.Type("LobbyUI")));
            object now = null;
            // The second load differs only in its fifth argument and must also deliver; afterwards
            // the decompression manager must hold no tasks.
            g.Call("Loader", "LoadGameObject", "lobby-now", "UI/Lobby/LobbyUI", "LobbyUI", Fn(g.Type("GameObjectCallback"), a => now = a[1]), false, false);
            Assert.True(g.Until(() => now != null));
            Assert.Equal(0, (int)g.Get("Loader._decompressionManager._taskList.Count"));
        }
    }

    [Fact]
    public void SpawnPoolReusesDespawnedInstances()
    {
        using (GameRun g = Game())
        {
            dynamic pool = Add(g, "EffectPool", "SpawnPool");
            // A pool added to an object named "EffectPool" is named "Effect", and it registers
            // itself in ObjectPool.Pools as soon as it is added.
            Assert.Equal("Effect", (string)pool.PoolName);
            Assert.Contains((object)pool, ((IEnumerable)g.Get("ObjectPool.Pools")).Cast<object>());
            dynamic star = New(g, "UnityEngine.GameObject", "Star").transform;
            // Two spawns of the same prefab, with none despawned, must give two distinct
            // instances.
            dynamic t1 = pool.Spawn("star", star), t2 = pool.Spawn("star", star);
            Assert.NotSame((object)t1, (object)t2);
            Assert.Equal(2, (int)pool.SpawnedList.Count);
            pool.DeSpawn(t1);
            Assert.False((bool)t1.gameObject.activeSelf);
            // PrefabPools is keyed "Star", the prefab object's name, not the "star" passed to
            // Spawn.
            Assert.True(((IList)pool.PrefabPools["Star"].Despawned).Contains((object)t1));
            // The next spawn must reuse the despawned instance and reactivate it.
            Assert.Same((object)t1, (object)pool.Spawn("star", star));
            Assert.True((bool)t1.gameObject.activeSelf);
            // After Destroy and one frame, the pool must be gone from ObjectPool.Pools.
            g.Call("UnityEngine.Object", "Destroy", (object)pool.gameObject);
            g.Run(0.1f);
            Assert.Empty(((IEnumerable)g.Get("ObjectPool.Pools")).Cast<object>());
        }
    }

    [Fact]
    public void TimersCallTheirAgents()
    {
        using (GameRun g = Game())
        {
            int updates = 0, fixedUpdates = 0;
            object updater = Implement(g.Type("IUpdate"), (m, a) =>
            {
                if (m.Name == "GUpdate") updates++;
                if (m.Name == "GFixedUpdate") fixedUpdates++;
                // WidgetID answers 7; every other member gets null.
                return m.Name == "WidgetID" ? (object)7 : null;
            });
            dynamic timer = Add(g, "Timer", "TimerWidget");
            timer.AddUpdater((dynamic)updater);
            g.Run(0.5f);
            // While registered, the timer must drive both update kinds within 0.5 s; after
            // RemoveUpdater another 0.5 s must add no updates.
            Assert.True(updates > 0 && fixedUpdates > 0);
            timer.RemoveUpdater((dynamic)updater);
            int seen = updates;
            g.Run(0.5f);
            Assert.Equal(seen, updates);

            var fired = new List<float>();
            dynamic cooldown = Add(g, "CoolDown", "CoolDownWidget");
            cooldown.SetAgent((dynamic)Implement(g.Type("ICoolDownAgent"), (m, a) => { fired.Add((float)a[0]); return null; }));
            // Nothing may fire within 1.9 s, exactly one call must come by 2.9 s, and its first
            // argument must lie between 2 and 2.1.
            cooldown.Begin(2f);
            g.Run(1.9f);
            Assert.Empty(fired);
            g.Run(1f);
            Assert.Single(fired);
            Assert.InRange(fired[0], 2f, 2.1f);

            dynamic rate = New(g, "TimerRate");
            // SetRate(10, 4) spreads four arrivals over 10 seconds, 2.5 apart, so probing every
            // 0.5 s up to 15 finds 2.5, 5, 7.5 and 10 and nothing after.
            rate.SetRate(10f, 4);
            var arrivals = new List<float>();
            for (float t = 0.5f; t <= 15; t += 0.5f)
                if ((bool)rate.HasArrival(t)) arrivals.Add(t);
            Assert.Equal(new[] { 2.5f, 5f, 7.5f, 10f }, arrivals);
        }
    }

    [Fact]
    public void RangeConditionTestsSectorAndRadius()
    {
        using (GameRun g = Game())
        {
            // The searcher stays at the origin with its default facing; only the target moves.
            dynamic searcher = Add(g, "Searcher", "BaseWidget"), target = Add(g, "Target", "BaseWidget");
            Func<float, float, bool, float, float, bool> inRange = (angle, radius, reverse, x, z) =>
            {
                target.transform.position = New(g, "UnityEngine.Vector3", x, 0f, z);
                return (bool)New(g, "RangeCondition", angle, radius, reverse).Calculate(searcher, target);
            };
            // Angle 0 with radius 0 accepts a point 50 along both x and z, so zero sets no limit
            // here; with radius 5, (0, 4) at distance 4 passes and (0, 10) fails.
            Assert.True(inRange(0, 0, false, 50, 50));
            Assert.True(inRange(0, 5, false, 0, 4));
            Assert.False(inRange(0, 5, false, 0, 10));
            // With a 90° sector, points along +z and at 45° pass while one along +x fails; reverse
            // inverts that, accepting (1, 0) and rejecting (0, 3).
            Assert.True(inRange(90, 0, false, 1, 1));
            Assert.True(inRange(90, 0, false, 0, 3));
            Assert.False(inRange(90, 0, false, 1, 0));
            Assert.True(inRange(90, 0, true, 1, 0));
            Assert.False(inRange(90, 0, true, 0, 3));
        }
    }

    [Fact]
    public void AtlasHelperPacksIconsInRows()
    {
        using (GameRun g = Game())
        {
            var done = new List<object[]>();
            // Each callback's three arguments are stored, so done[i] holds the texture name, the
            // tag passed to CreateAtlas and the atlas.
            Delegate cb = Fn(typeof(Action<,,>).MakeGenericType(typeof(string), typeof(object), g.Type("UIAtlas")), a => done.Add(a));
            dynamic parent = New(g, "UnityEngine.GameObject", "Icons").transform;
            Func<string, int, int, object> sized = (name, w, h) => { dynamic t = New(g, "UnityEngine.Texture2D", w, h); t.name = name; return t; };
            Func<string, object> icon = name => sized(name, 600, 50);
            // the icons' mask, 4 x 4 (a PNG's size), its pixels told apart by their red
            Fixture(g, "Material/AtlasMat.txt", Encoding.UTF8.GetBytes("_MaskTex = Material/IconMask"));
            Fixture(g, "Material/IconMask.png", new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 0, 4, 0, 0, 0, 4, 8, 6, 0, 0, 0 });
            object wide = icon("wide");
            g.Call("NGUIAtlasRuntimeHelper", "CreateAtlas", wide, "icon", "first", parent, cb);
            dynamic mask = ((dynamic)g.Call("NGUIAtlasRuntimeHelper", "GetAtlas", "wide", "icon")).spriteMaterial.GetTexture("_MaskTex");
            Array reds = Array.CreateInstance(g.Type("UnityEngine.Color"), 16);
            for (int i = 0; i < 16; i++) reds.SetValue(New(g, "UnityEngine.Color", i / 16f, 0f, 0f, 1f), i);
            // The mask's 16 pixels get reds i/16, so every pixel differs and copied blocks can be
            // traced.
            mask.SetPixels((dynamic)reds);
            g.Call("NGUIAtlasRuntimeHelper", "CreateAtlas", icon("wide2"), "icon", "second", parent, cb);
            // Packing is deferred: no callback comes before a frame runs.
            Assert.Empty(done);
            g.Run(0.1f);
            Assert.Equal(new object[] { "wide", "first" }, done[0].Take(2));
            dynamic atlas = done[0][2];
            // Both 600 × 50 icons go into atlas icon_1 under the given parent; their y values 973
            // and 922 differ by 51, a 50-pixel row plus one pixel.
            Assert.Equal("icon_1", (string)atlas.name);
            Assert.Same((object)parent, (object)atlas.transform.parent);
            Assert.Equal(973, (int)atlas.spriteList[0].y);
            Assert.Equal(922, (int)atlas.spriteList[1].y);
            // An icon that is already packed answers at once, with the same atlas and no frame.
            g.Call("NGUIAtlasRuntimeHelper", "CreateAtlas", wide, "icon", "again", parent, cb);
            Assert.Equal(3, done.Count);
            Assert.Same((object)atlas, done[2][2]);

            // an icon taller than the rows left starts a new atlas; one smaller than the mask takes its middle
            g.Call("NGUIAtlasRuntimeHelper", "CreateAtlas", sized("tall", 600, 1000), "icon", "tall", parent, cb);
            g.Call("NGUIAtlasRuntimeHelper", "CreateAtlas", sized("small", 2, 2), "icon", "small", parent, cb);
            g.Run(0.1f);
            // The tall icon gets a new atlas, icon_2.
            Assert.Equal("icon_2", (string)((dynamic)done[3][2]).name);
            dynamic second = done[4][2];
            dynamic small = second.spriteList[1];
            Func<object, string> pixels = a => string.Join(",", ((Array)a).Cast<object>());
            // The small 2 × 2 icon's block in _IconMaskTex must equal the 2 × 2 block at (1, 1) of
            // the 4 × 4 mask; 1024 - y - 2 converts the sprite's y in a 1024-high atlas into a
            // pixel row.
            Assert.Equal(pixels(mask.GetPixels(1, 1, 2, 2)), pixels(second.spriteMaterial.GetTexture("_IconMaskTex").GetPixels((int)small.x, 1024 - (int)small.y - 2, 2, 2)));
        }
    }

    [Fact]
    public void NetHelperLooksUpTheProtocolMap()
    {
        using (GameRun g = Game())
        {
            // The map must be loaded first; a lookup returns the node whose MsgType attribute
            // matches, and null for an unknown type such as 9999.
            g.Call("NetHelper", "InitXMLProtocolMap");
            Assert.Equal("5058", ((XmlNode)g.Call("NetHelper", "GetMessageXMLMap", (ushort)5058)).Attributes["MsgType"].Value);
            Assert.Equal("5001", ((XmlNode)g.Call("NetHelper", "GetMessageXMLMap", (ushort)5001)).Attributes["MsgType"].Value);
            Assert.Null(g.Call("NetHelper", "GetMessageXMLMap", (ushort)9999));
        }
    }

    [Fact]
    public void SetLangFillsTheLanguageTexts()
    {
        using (GameRun g = Game())
        {
            var zipped = new MemoryStream();
            using (var zip = new GZipStream(zipped, CompressionMode.Compress))
                zip.Write(Encoding.UTF8.GetBytes("[{\"Key\":\"Res_Loading\",\"Content\":\"Loading X\"},{\"Key\":\"NoSuchText\",\"Content\":\"Y\"}]"));
            // The language file is the Base64 text of a GZip of a JSON array of Key/Content pairs,
            // one of them naming a key with no text in the game.
            Fixture(g, "Config/Lang/TW.txt", Encoding.ASCII.GetBytes(Convert.ToBase64String(zipped.ToArray())));
            g.Call("LangHelper", "SetLang", "TW", g.Get("AppPool.Lang"));
            g.Run(0.1f);
            // After a frame, Res_Loading read through AppPool.Lang must hold the new text, so the
            // unknown key does not block the known one.
            Assert.Equal("Loading X", g.Lang("Res_Loading"));
        }
    }

    [Fact]
    public void GameSocketFramesMessagesBothWays()
    {
        using (GameRun g = Game())
        {
            // Port 0 lets the system pick a free loopback port, which the test then reads back.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Type onEvent = typeof(Action<>).MakeGenericType(g.Type("TriggerEventArgs"));
            var events = new List<string>();
            var received = new List<dynamic>();
            dynamic socket = New(g, "GameSocket");
            foreach (string e in new[] { "OnConnectSuccess", "OnConnectFailure", "OnDisconnect" })
                socket.Trigger.AddListener(e, (dynamic)Fn(onEvent, a => events.Add(e)), true);
            g.Call("LibCore.NetProtocol", "AddProtocol", (ushort)5001, Fn(typeof(Action<>).MakeGenericType(g.Type("LibCore.SocketMessage")), a => received.Add(a[0])));
            socket.Connect("127.0.0.1", port);
            using (TcpClient peer = listener.AcceptTcpClient())
            {
                Assert.True(g.Until(() => events.Contains("OnConnectSuccess")));
                Assert.True((bool)socket.Send(New(g, "LibCore.SocketMessage", (ushort)5001, new byte[] { 1, 2, 3 })));
                byte[] packet = new byte[17];
                // The sent frame is read whole, 17 bytes: the first 9 must match the header and
                // the 3 payload bytes, followed by a 4-byte sequence number and a 4-byte value
                // computed from 5001 and that sequence, as the next assert does.
                peer.GetStream().ReadExactly(packet);
                Assert.Equal(new byte[] { 0, 0, 0, 13, 0x13, 0x89, 1, 2, 3 }, packet.Take(9));
                long seq = BitConverter.ToUInt32(packet, 9);
                Assert.Equal((uint)(((5001 + seq) * 22695477 + 1) % 100000007), BitConverter.ToUInt32(packet, 13));
                // The frame sent back has no trailing sequence or check bytes, and it must still
                // reach the 5001 handler with the payload 7, 8, 9.
                peer.GetStream().Write(new byte[] { 0, 0, 0, 5, 0x13, 0x89, 7, 8, 9 });
                Assert.True(g.Until(() => received.Count == 1));
                Assert.Equal(5001, (int)received[0].MsgType);
                Assert.Equal(new byte[] { 7, 8, 9 }, (byte[])received[0].GetBuffer());
            }
            // Closing the peer at the end of the using block must raise OnDisconnect.
            Assert.True(g.Until(() => events.Contains("OnDisconnect")));

            var disconnects = new List<object>();
            g.Call("AppPool", "AddListener", "OnDisconnect", Fn(onEvent, a => disconnects.Add(a[0])), false);
            New(g, "GameAction").GameConnect("127.0.0.1", port);
            listener.AcceptTcpClient().Close();
            // Through GameAction the dropped connection reaches AppPool's OnDisconnect listeners,
            // and the extra 0.2 s must bring no second call.
            Assert.True(g.Until(() => disconnects.Count > 0));
            g.Run(0.2f);
            Assert.Single(disconnects);
            listener.Stop();

            var forwarded = new List<object>();
            g.Call("AppPool", "AddListener", "OnConnectFailure", Fn(onEvent, a => forwarded.Add(a[0])), false);
            // With the listener stopped the connection is refused, and OnConnectFailure must be
            // forwarded to AppPool's listeners.
            New(g, "GameAction").GameConnect("127.0.0.1", port);
            Assert.True(g.Until(() => forwarded.Count == 1), "no OnConnectFailure through AppPool");
        }
    }

    [Fact]
    public void EffectComponentsRunWhileActive()
    {
        using (GameRun g = Game())
        {
            // sprites over atlas entries: two 120x60 sheets of four 60x30 frames and a 60x300 strip
            Func<string, int, dynamic> sprite = (component, height) =>
            {
                // Each component gets its own atlas with one Face3 entry, and the entry is
                // returned so the test can watch its border offsets.
                dynamic data = New(g, "UISpriteData");
                data.name = "Face3";
                data.SetRect(0, 0, component == "SpriteUVMove" ? 60 : 120, height);
                dynamic atlas = Add(g, component + "Atlas", "UIAtlas");
                atlas.spriteList.Add(data);
                dynamic s = Add(g, component, "UISprite");
                s.atlas = atlas;
                s.spriteName = "Face3";
                s.SetDimensions(60, 100);
                dynamic c = s.gameObject.AddComponent(g.Type(component));
                // The two sheets get 30-pixel frames at 10 fps; the strip keeps its component's
                // defaults.
                if (component != "SpriteUVMove") { c.oneImgHeight = 30; c.fps = 10; }
                return data;
            };
            dynamic[] sheets = { sprite("ChatFameItemAnimation", 60), sprite("SpriteUVAnimation", 60) };
            dynamic strip = sprite("SpriteUVMove", 300);
            var frames = new[] { new SortedSet<string>(), new SortedSet<string>() };
            for (int i = 0; i < 25; i++)
            {
                g.Run(0.01f);
                // Each sheet's borderLeft and borderBottom are sampled after every 0.01 s run, and
                // the sorted sets keep each distinct offset once.
                for (int k = 0; k < 2; k++) frames[k].Add(sheets[k].borderLeft + "," + sheets[k].borderBottom);
            }
            // A 120 × 60 sheet of 60 × 30 frames has offsets of 0 or 60 across and 0 or 30 up, and
            // both animation components must visit all four.
            Assert.Equal(new[] { "0,0", "0,30", "60,0", "60,30" }, frames[0]);
            Assert.Equal(frames[0], frames[1]);
            // The strip's bottom offset must have moved to between 45 and 60 over these frames.
            Assert.InRange((int)strip.borderBottom, 45, 60);

            dynamic spin = Add(g, "Spinner", "RotateAngleScript");
            dynamic score = Add(g, "Score", "UILabel");
            score.gameObject.AddComponent(g.Type("AddScoreMove"));
            score.gameObject.AddComponent(g.Type("ScoreEffect"));
            dynamic particles = New(g, "UnityEngine.GameObject", "Particles");
            dynamic flare = New(g, "UnityEngine.GameObject", "Flare");
            flare.transform.parent = particles.transform;
            dynamic renderer = flare.AddComponent(g.Type("UnityEngine.MeshRenderer"));
            particles.AddComponent(g.Type("ParticleFrontScript"));
            g.Run(0.5f);
            // ParticleFrontScript must put the child renderer's shared material at render queue
            // 4000 within half a second.
            Assert.Equal(4000, (int)renderer.sharedMaterial.renderQueue);
            float turned = (float)Math.Round((float)spin.transform.eulerAngles.z);
            // The spinner turns in 30° steps and after 0.5 s must be between 150° and 240°.
            Assert.True(turned % 30 == 0 && turned >= 150 && turned <= 240, "turned to " + turned);
            // The score label must have risen to y 130 to 140 and faded to about half alpha.
            Assert.InRange((float)score.transform.localPosition.y, 130f, 140f);
            Assert.InRange((float)score.alpha, 0.4f, 0.6f);
            // The game object is held separately because the label goes with it; after 0.6 s more
            // it must be destroyed, which its bool conversion reports as false.
            dynamic scoreObject = score.gameObject;
            g.Run(0.6f);
            Assert.False((bool)scoreObject);
        }
    }
}
