// Stand-in for the game's servers: the version-check, platform and game HTTP endpoints, the WebSocket and the
// asset files under Assets/Bundles, on loopback. Every POST path takes the envelope {protocol, action, time, data, sign}
// and answers {protocol, code, msg, data} with data a JSON string; GET serves the asset files (unknown: empty body).
// The socket also carries what the server pushes on its own and the operator's commands (Command: kick, ban, mute,
// maintenance, notice, reels), which the server run alone reads on standard input.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class Reply
    {
        public int Code = 1;
        public object Data;
        public Reply(int code, object data = null) { Code = code; Data = data; }
    }

    public partial class Server
    {
        public int Port { get; private set; }
        public string BaseUrl { get { return "http://127.0.0.1:" + Port + "/"; } }
        public string SocketUrl { get { return "ws://127.0.0.1:" + Port + "/ws"; } }
        public string AssetPrefix = "assets/";
        public string BundlesRoot;
        // The request-signing key (the game's AppSettings.HttpKey); null takes any sign.
        public string Key = Environment.GetEnvironmentVariable("GAME_HTTP_KEY") ?? "local-dev-key";
        // What 1001 answers: current, force (forced update), optional (optional update), closed.
        public string VersionMode = Environment.GetEnvironmentVariable("GAME_SERVER_VERSION") ?? "current";
        public string ClosedDescription = "Server maintenance";
        public readonly List<string> Log = new List<string>();

        HttpListener listener;
        readonly ConcurrentDictionary<WebSocket, Player> sockets = new ConcurrentDictionary<WebSocket, Player>();

        public static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public static Server Start(int port, string bundlesRoot)
        {
            var s = new Server { Port = port == 0 ? FreePort() : port, BundlesRoot = bundlesRoot };
            s.listener = new HttpListener();
            s.listener.Prefixes.Add(s.BaseUrl);
            s.listener.Start();
            Task.Run(s.AcceptLoop);
            return s;
        }

        public void Stop()
        {
            try { listener.Stop(); listener.Close(); } catch (Exception) { }
        }

        async Task AcceptLoop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await listener.GetContextAsync(); } catch (Exception) { return; }
                _ = Task.Run(() => Handle(ctx));
            }
        }

        async Task Handle(HttpListenerContext ctx)
        {
            try
            {
                if (ctx.Request.IsWebSocketRequest) { await Socket(ctx); return; }
                byte[] body;
                Action[] after = new Action[0];
                if (ctx.Request.HttpMethod == "POST")
                {
                    string form = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    body = Encoding.UTF8.GetBytes(Envelope(ParseForm(form, ctx.Request.ContentType), null, out after));
                    ctx.Response.ContentType = "application/json";
                }
                else body = Asset(ctx.Request.Url.AbsolutePath.TrimStart('/'));
                ctx.Response.ContentLength64 = body.Length;
                await ctx.Response.OutputStream.WriteAsync(body, 0, body.Length);
                ctx.Response.Close();
                foreach (Action a in after) a();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("GameServer: " + e.Message);
                try { ctx.Response.StatusCode = 500; ctx.Response.Close(); } catch (Exception) { }
            }
        }

        byte[] Asset(string path)
        {
            path = Uri.UnescapeDataString(path);
            if (path.StartsWith(AssetPrefix)) path = path.Substring(AssetPrefix.Length);
            if (BundlesRoot == null || path.Contains("..")) return new byte[0];
            string file = Path.Combine(BundlesRoot, path);
            if (!File.Exists(file))
            {
                var match = Directory.Exists(Path.GetDirectoryName(file))
                    ? Directory.GetFiles(Path.GetDirectoryName(file), Path.GetFileName(file) + ".*").FirstOrDefault() : null;
                if (match == null) return new byte[0];
                file = match;
            }
            return File.ReadAllBytes(file);
        }

        static Dictionary<string, string> ParseForm(string body, string contentType)
        {
            var form = new Dictionary<string, string>();
            if (contentType != null && contentType.StartsWith("multipart/form-data"))
            {
                string boundary = "--" + contentType.Substring(contentType.IndexOf("boundary=") + 9).Trim('"');
                foreach (string part in body.Split(boundary))
                {
                    int name = part.IndexOf("name=\"");
                    int split = part.IndexOf("\r\n\r\n");
                    if (name < 0 || split < 0) continue;
                    string key = part.Substring(name + 6, part.IndexOf('"', name + 6) - name - 6);
                    form[key] = part.Substring(split + 4).TrimEnd('\r', '\n', '-');
                }
                return form;
            }
            foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string k = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                form[k] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
            }
            return form;
        }

        static string Md5(string text)
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
        }

        // One request in, one answer out, on either channel; after: what goes out once the answer has (pushes).
        string Envelope(IDictionary<string, string> form, WebSocket socket, out Action[] after)
        {
            after = new Action[0];
            string protocolText, time, data, sign;
            form.TryGetValue("protocol", out protocolText);
            form.TryGetValue("time", out time);
            form.TryGetValue("data", out data);
            form.TryGetValue("sign", out sign);
            int protocol;
            int.TryParse(protocolText, out protocol);
            Reply reply;
            if (Key != null && !string.Equals(sign, Md5(protocolText + time + data + Key), StringComparison.OrdinalIgnoreCase))
                reply = new Reply(2);
            else
            {
                JObject req = string.IsNullOrEmpty(data) || data == "null" ? new JObject() : JObject.Parse(data);
                lock (this)
                {
                    lock (Log) Log.Add(protocol + " " + (data ?? ""));
                    later.Clear();
                    reply = Dispatch(protocol, req, socket);
                    after = later.ToArray();
                    later.Clear();
                }
            }
            return Pack(protocol, reply);
        }

        static string Pack(int protocol, Reply reply)
        {
            return JsonConvert.SerializeObject(new
            {
                protocol,
                code = reply.Code,
                msg = reply.Code == 1 ? "" : "code " + reply.Code,
                data = reply.Data == null ? "" : JsonConvert.SerializeObject(reply.Data)
            });
        }

        async Task Socket(HttpListenerContext ctx)
        {
            WebSocket ws = (await ctx.AcceptWebSocketAsync(null)).WebSocket;
            sockets[ws] = null;
            var buffer = new byte[65536];
            try
            {
                while (ws.State == WebSocketState.Open)
                {
                    var text = new MemoryStream();
                    WebSocketReceiveResult r;
                    do
                    {
                        r = await ws.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                        text.Write(buffer, 0, r.Count);
                    } while (!r.EndOfMessage);
                    if (r.MessageType == WebSocketMessageType.Close) break;
                    var frame = JObject.Parse(Encoding.UTF8.GetString(text.ToArray()));
                    var form = frame.Properties().ToDictionary(p => p.Name, p => p.Value.Type == JTokenType.Null ? null : p.Value.ToString());
                    Action[] after;
                    await Send(ws, Envelope(form, ws, out after));
                    foreach (Action a in after) a();
                }
            }
            catch (Exception) { }
            Player gone;
            Task last;
            sockets.TryRemove(ws, out gone);
            outbox.TryRemove(ws, out last);
            try { await ws.CloseAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None); } catch (Exception) { }
        }

        readonly ConcurrentDictionary<WebSocket, Task> outbox = new ConcurrentDictionary<WebSocket, Task>();

        // Queues an operation on the socket; they run in the order queued, nobody waits for them.
        Task Enqueue(WebSocket ws, Func<Task> op)
        {
            lock (ws) return outbox[ws] = outbox.GetOrAdd(ws, Task.CompletedTask).ContinueWith(t => op()).Unwrap();
        }

        // Queues a frame on the socket.
        Task Send(WebSocket ws, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            return Enqueue(ws, () => ws.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None));
        }

        // Pushes a message to the sockets of one player (or all players when player is null).
        public void Push(int protocol, object data, Player player = null, int code = 1)
        {
            foreach (var pair in sockets.ToArray())
                if (pair.Value != null && (player == null || pair.Value == player))
                    Send(pair.Key, Pack(protocol, new Reply(code, data)));
        }

        readonly List<Action> later = new List<Action>();

        void Later(Action action) { later.Add(action); }

        // Closes the sockets of a player, as a server that drops the client.
        public void Drop(Player player)
        {
            foreach (var pair in sockets.ToArray())
                if (pair.Value == player)
                    Enqueue(pair.Key, () => pair.Key.CloseAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None));
        }

        void Unbind(Player player)
        {
            foreach (var pair in sockets.ToArray())
                if (pair.Value == player) sockets[pair.Key] = null;
        }

        // 6001: the socket now speaks for the player (an older one hears it logged in elsewhere), who then gets the
        // contest schedule, the notices and the jackpot pools.
        void BindSocket(WebSocket socket, Player player)
        {
            if (socket == null) return;
            foreach (var pair in sockets.ToArray())
                if (pair.Value == player && pair.Key != socket)
                {
                    Send(pair.Key, Pack(6006, new Reply(1, new { status = 2 })));
                    sockets[pair.Key] = null;
                }
            sockets[socket] = player;
            var schedule = new { list = Contests.Select(c => new { type = c.Type, point = c.Point, stime = c.Start, etime = c.End, activityImage = c.Image }).ToList() };
            var tips = new { list = Tips.Where(t => t.End > DateTimeOffset.UtcNow.ToUnixTimeSeconds()).Select(TipData).ToList() };
            var pools = PoolData();
            Later(() => { Push(6005, schedule, player); Push(6010, tips, player); Push(6002, pools, player); });
        }

        static object TipData(Tip t) { return new { id = t.Id, type = t.Type, content = t.Content, etime = t.End }; }

        // Operator: runs one command line and answers a line (an unknown command or name answers "unknown ...", a
        // malformed one "error, usage: ..."):
        //   kick NAME, ban NAME, mute NAME, maintenance, notice TYPE TEXT (1 scrolls, 2 pops up),
        //   reels S1 ... S15 (the next spin's symbols, row by row, as NextReels takes them).
        public string Command(string line)
        {
            string[] words = (line ?? "").Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return "";
            string verb = words[0].ToLowerInvariant();
            Player p = null;
            if (verb == "kick" || verb == "ban" || verb == "mute")
            {
                if (words.Length != 2) return "error, usage: " + verb + " NAME";
                lock (this) p = Account(words[1]);
                if (p == null) return "unknown player: " + words[1];
            }
            switch (verb)
            {
                case "kick":
                    Kick(p);
                    return "kicked " + p.Name;
                case "ban":
                    Ban(p);
                    return "banned " + p.Name;
                case "mute":
                    lock (this) p.ChatBanned = true;
                    return "muted " + p.Name;
                case "maintenance":
                    Maintenance();
                    return "maintenance: the version check answers closed";
                case "notice":
                    int type;
                    if (words.Length < 3 || !int.TryParse(words[1], out type) || type < 1 || type > 2) return "error, usage: notice TYPE TEXT (TYPE 1 scrolls, 2 pops up)";
                    string text = line.Trim().Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries)[2];
                    Notice(text, type);
                    return "notice " + type + ": " + text;
                case "reels":
                    int[] grid = new int[words.Length - 1];
                    int[] known = PlainSymbols.Concat(new[] { Wild, Bonus, Scatter }).ToArray();
                    bool valid = grid.Length == 15;
                    for (int i = 0; valid && i < grid.Length; i++) valid = int.TryParse(words[i + 1], out grid[i]) && known.Contains(grid[i]);
                    if (!valid)
                        return "error, usage: reels S1 ... S15 (15 symbols " + string.Join(",", known) + ", row by row)";
                    lock (this) NextReels.Enqueue(grid);
                    return "next reels: " + string.Join(" ", grid);
            }
            return "unknown command: " + words[0];
        }

        // Operator: kicks the player out of the game (6006 status 3).
        public void Kick(Player player)
        {
            Push(6006, new { status = 3 }, player);
            Unbind(player);
        }

        // Operator: bans the account (6006 status 1); its logins are then refused.
        public void Ban(Player player)
        {
            lock (this) player.Banned = true;
            Push(6006, new { status = 1 }, player);
            Unbind(player);
        }

        // Operator: maintenance (6009 to everyone); the version check answers closed until VersionMode changes.
        public void Maintenance()
        {
            VersionMode = "closed";
            Push(6009, null);
        }

        // Operator: a notice to everyone (6010) and to each player logging in while it lasts; type 1 scrolls, 2 pops up.
        public Tip Notice(string text, int type = 1, int seconds = 3600)
        {
            Tip tip;
            lock (this) Tips.Add(tip = new Tip { Id = nextTipId++, Type = type, Content = text, End = Now + seconds });
            Push(6010, new { list = new[] { TipData(tip) } });
            return tip;
        }
    }
}
