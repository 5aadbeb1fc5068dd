// Stand-in for the game's servers: the answer to every protocol the client sends, from the request and the
// player's state. Spins draw random reels and pay by a plain rule: three or more equal symbols (wild counting as
// any) from the left of a bet line pay bet x symbol value x (count - 2).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.WebSockets;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Server
    {
        readonly Dictionary<string, Player> accounts = new Dictionary<string, Player>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<int, Player> roles = new Dictionary<int, Player>();
        readonly Random random = new Random();
        int nextRoleId = 10001, nextMailId = 1;

        // Symbol numbers of the client's SymbolType: plain symbols, then wild, bonus and scatter.
        public int[] PlainSymbols = { 1, 2, 3, 4, 5, 6, 7, 8 };
        public int Wild = 9, Bonus = 10, Scatter = 11;
        public static readonly int[,] Lines = {
            {5,6,7,8,9}, {0,1,2,3,4}, {10,11,12,13,14}, {0,6,12,8,4}, {10,6,2,8,14},
            {5,1,2,3,9}, {5,11,12,13,9}, {0,1,7,13,14}, {10,11,7,3,4} };
        public readonly Dictionary<string, int[]> ExchangeCodes = new Dictionary<string, int[]> { { "GIFT2026", new[] { 10000, 10 } } };
        public int MaxBet = 100000;

        static int Now { get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }

        public Player Account(string name) { Player p; accounts.TryGetValue(name ?? "", out p); return p; }

        public Player Register(string name, string password, string email) { lock (this) return Create(name, password, email); }

        Player Role(JObject req)
        {
            Player p;
            roles.TryGetValue((int?)req["roleId"] ?? (int?)req["fromRoleId"] ?? 0, out p);
            return p;
        }

        Player Create(string name, string password, string email)
        {
            var p = new Player { Name = name, Password = password, Email = email, RoleId = nextRoleId++, RoleName = name };
            p.Mails.Add(new Mail { Id = nextMailId++, Status = 0, Type = 1, Date = DateTime.UtcNow.ToString("yyyy-MM-dd"), Content = "Welcome", Gold1 = 5000, Gold2 = 5 });
            accounts[name] = p;
            roles[p.RoleId] = p;
            return p;
        }

        public object User(Player p)
        {
            return new
            {
                gold = p.Gold1, diamond = p.Gold2, level = p.Level, expPercent = p.Exp * 100f / p.ExpToLevel,
                free = p.Free, isEmail = p.Mails.Any(m => m.Status == 0), isAchievement = false, isHeap = p.HeapBreak == 1,
                isTestStatus = false, isOpenStatus = false, zzl = p.MoneyWheels, zsl = p.DiamondWheels, zslPro = 0,
                rotaryCount = p.FreeWheels, vipLevel = p.VipLevel, vipUpPro = p.VipExp, vipNextExp = 1000 * (p.VipLevel + 1),
                heapBreak = p.HeapBreak, leadProgress = p.LeadProgress
            };
        }

        object Rank(Player p)
        {
            var list = roles.Values.OrderByDescending(r => r.Integral).Take(10)
                .Select((r, i) => new { rank = i + 1, roleName = r.RoleName, faceId = "", integral = r.Integral, level = r.Level, userId = r.FacebookId ?? "" });
            return new { list, moneyType = 1, award = 0 };
        }

        Reply Dispatch(int protocol, JObject req, WebSocket socket)
        {
            Player p = Role(req);
            switch (protocol)
            {
                case 1003: case 5005: return new Reply(1, new { timestamp = Now });
                case 1001: return Version();
                case 1002: return PlatformLogin(req);
                case 5801:
                    if (Account((string)req["name"]) != null) return new Reply(101);
                    Create((string)req["name"], (string)req["passwd"], (string)req["email"]);
                    return new Reply(1);
                case 5802: return new Reply(1);
            }
            if (protocol == 5001) return GameLogin(req);
            if (p == null) return new Reply(101);
            if (p.Banned) return new Reply(6);
            switch (protocol)
            {
                case 6001: BindSocket(socket, p); return new Reply(1);
                case 6008: return new Reply(1, new { timestamp = Now });
                case 5003: return new Reply(1, User(p));
                case 5025:
                    p.LeadProgress = (ulong?)req["leadProgress"] ?? p.LeadProgress;
                    return new Reply(1);
                case 5002:
                    p.Theme = (int?)req["point"] ?? 0;
                    return new Reply(1);
                case 5008: return Spin(p, (int?)req["line"] ?? 1, (int?)req["bet"] ?? 0);
                case 5010:
                    if (p.LastPrize == 0 || p.PatCount >= 5) return new Reply(103);
                    if (random.Next(2) == 0) { p.LastPrize = 0; p.PatCount = 0; return new Reply(1, new { prize = 0, count = 0, rank = Rank(p) }); }
                    p.Gold1 += p.LastPrize; p.LastPrize *= 2; p.PatCount++;
                    return new Reply(1, new { prize = p.LastPrize, count = p.PatCount, rank = Rank(p) });
                case 5012:
                    if (p.LastPrize == 0) return new Reply(103);
                    p.LastPrize = 0; p.PatCount = 0;
                    return new Reply(1, new { gold1 = p.Gold1, rank = Rank(p) });
                case 5015:
                    p.SmallGameTries = 1;
                    return new Reply(1, Enumerable.Range(0, 3).Select(i => random.Next(1, 6)).ToArray());
                case 5016:
                    if (p.SmallGameTries <= 0) return new Reply(104);
                    p.SmallGameTries = 0;
                    float score = (float?)req["score"] ?? 1f;
                    p.Gold1 += (ulong)(p.LastPrize * Math.Max(score, 1f));
                    return new Reply(1, new { gold1 = p.Gold1, rank = Rank(p) });
                case 5013: return new Reply(1, OnlineAward(p));
                case 5014:
                    if (p.OnlineAwardAt > Now) return new Reply(103);
                    p.Gold1 += 1000; p.Gold2 += 1; p.OnlineAwardAt = Now + 600;
                    return new Reply(1, OnlineAward(p));
                case 5019: return new Reply(1, new { list = new ulong[] { 1000, 2000, 5000, 10000, 20000, 50000, 100000, 500 } });
                case 5028: return new Reply(1, new { list = new ulong[] { 1, 2, 5, 10, 20, 50, 100, 3 } });
                case 5018: return WheelSpin(p, ref p.MoneyWheels, new ulong[] { 1000, 2000, 5000, 10000, 20000, 50000, 100000, 500 }, true);
                case 5029: return WheelSpin(p, ref p.DiamondWheels, new ulong[] { 1, 2, 5, 10, 20, 50, 100, 3 }, false);
                case 5030:
                    int count = (int?)req["count"] ?? 100;
                    if (p.DiamondWheels < count) return new Reply(103);
                    p.DiamondWheels -= count;
                    var draws = Enumerable.Range(0, count).Select(i => new ulong[] { 1, 2, 5, 10, 20, 50, 100, 3 }[random.Next(8)])
                        .GroupBy(v => v).Select(g => new { count = g.Count(), prize = g.Key }).ToList();
                    ulong total = (ulong)draws.Sum(d => (long)d.prize * d.count);
                    p.Gold2 += total;
                    return new Reply(1, new { total, list = draws });
                case 5034: return new Reply(1, new { list = FreeWheel.Select((w, i) => new { rotary_id = i + 1, rotary_type = w.Item1, rotary_prize = w.Item2, rotary_name = w.Item3 }) });
                case 5035:
                    if (p.FreeWheels <= 0) return new Reply(103);
                    p.FreeWheels--;
                    int id = random.Next(FreeWheel.Length);
                    if (FreeWheel[id].Item1 == 1) p.Gold1 += FreeWheel[id].Item2;
                    if (FreeWheel[id].Item1 == 2) p.Gold2 += FreeWheel[id].Item2;
                    if (FreeWheel[id].Item1 == 3) p.Mails.Add(new Mail { Id = nextMailId++, Type = 2, Date = DateTime.UtcNow.ToString("yyyy-MM-dd"), Content = FreeWheel[id].Item3 });
                    return new Reply(1, new { count = p.FreeWheels, rotary_id = id + 1 });
                case 5031:
                    return new Reply(1, new { list = ((dynamic)Rank(p)).list, lastWorshipTime = p.LastWorship });
                case 5032:
                    if (Now - p.LastWorship < 86400) return new Reply(103);
                    p.LastWorship = Now; p.Gold1 += 2000;
                    return new Reply(1, new { prize = 2000 });
                case 5020:
                    return new Reply(1, new
                    {
                        list = new[] { 0.99, 4.99, 9.99, 19.99 }.Select((usd, i) => new { USD = usd, bonus = i * 10, gold = (ulong)(usd * 100000), gift = 0, zzl = i, zsl = i * 10, rotaryCount = i, activity = 0 }),
                        activity = new { etime = Now + 86400, gold = 500000, name = "Limited pack", lastCount = 1, limitCount = 1, zzlNum = 1 }
                    });
                case 5021: return new Reply(1, new { gold = p.PiggyGold, heapBreak = p.HeapBreak });
                case 5022: return new Reply(1, new { list = new object[0] });
                case 5023: return new Reply(1);
                case 5026: return new Reply(1, new[] { new { billing_logo = BaseUrl + AssetPrefix + "bill/login.png", billing_second = 3600, billing_url = BaseUrl } });
                case 5027: return new Reply(1, new[] { new { name = "banner", logo = "", billing_logo = BaseUrl + AssetPrefix + "bill/banner.png", url = BaseUrl, type = 1 } });
                case 5033: return new Reply(1, new { list = new[] { new { buffer_id = 1, buffer_val = 10, buffer_etime = Now + 3600 } } });
                case 5050:
                    return new Reply(1, new { list = Enumerable.Range(1, 3).Select(a => new { area = a, type1 = 1, type2 = 1, type3 = 1, type4 = 1, type5 = 1, type6 = 1, type7 = 1, R1 = 100000 * a, R2_3 = 50000 * a, R4_10 = 20000 * a, R11_50 = 5000 * a, R51_100 = 1000 * a, R101_500 = 500 * a, R501_999 = 100 * a }) });
                case 5051: return new Reply(1, new[] { new { url = BaseUrl, image = BaseUrl + AssetPrefix + "activity/poster.png" } });
                case 5052:
                    int type = (int?)req["type"] ?? 1;
                    var rows = roles.Values.OrderByDescending(r => r.Integral).Take(20).Select((r, i) => new { rank = i + 1, country = "TW", roleName = r.RoleName, faceId = "", level = r.Level, integral = r.Integral, type, prize = 0, image = "", userId = r.FacebookId ?? "", description = "" }).ToList();
                    return new Reply(1, new { list = type == 1 ? rows : rows.Take(0).ToList(), user = rows.FirstOrDefault(r => r.roleName == p.RoleName), type });
                case 5053: return new Reply(1, Rank(p));
                case 5301:
                    return new Reply(1, new
                    {
                        list = new[] { new { type = 1, task_type = 1, isAchievementType = true }, new { type = 2, task_type = 2, isAchievementType = false } },
                        defaultList = Achievements(p, 1)
                    });
                case 5302: return new Reply(1, new { type = (int?)req["type"] ?? 1, list = Achievements(p, (int?)req["type"] ?? 1) });
                case 5303:
                    int aid = (int?)req["aid"] ?? 0;
                    if (p.TakenAchievements.Contains(aid) || aid % 100 > p.Level) return new Reply(103);
                    p.TakenAchievements.Add(aid); p.Gold1 += 1000; p.Gold2 += 1;
                    return new Reply(1, new { aid, gold = new { gold1 = p.Gold1, gold2 = p.Gold2 } });
                case 5304: return new Reply(1);
                case 5501:
                    if (p.Mails.Count == 0) return new Reply(101);
                    return new Reply(1, p.Mails.Select(m => new { email_id = m.Id, status = m.Status, type = m.Type, date = m.Date }));
                case 5502:
                case 5503:
                    var mail = p.Mails.FirstOrDefault(m => m.Id == ((int?)req["email_id"] ?? 0));
                    if (mail == null) return new Reply(101);
                    if (protocol == 5502)
                    {
                        if (mail.Status == 0) mail.Status = 1;
                        return new Reply(1, new { id = mail.Id, status = mail.Status, content = mail.Content, image = "", gold1 = mail.Gold1, gold2 = mail.Gold2 });
                    }
                    if (mail.Status == 2) return new Reply(105);
                    mail.Status = 2; p.Gold1 += mail.Gold1; p.Gold2 += mail.Gold2;
                    return new Reply(1, new { id = mail.Id, gold = new { gold1 = p.Gold1, gold2 = p.Gold2 } });
                case 5601:
                    string card = (string)req["card"] ?? "";
                    int[] gift;
                    if (!ExchangeCodes.TryGetValue(card, out gift)) return new Reply(103);
                    if (!p.UsedCodes.Add(card)) return new Reply(105);
                    p.Gold1 += (ulong)gift[0]; p.Gold2 += (ulong)gift[1];
                    return new Reply(1);
                case 5602: return new Reply(1, new { telephone = "000-000", fax = "000-001", email = "service@localhost", description = "Customer service", appraisal = BaseUrl, fans = BaseUrl });
                case 5004:
                    if (p.ChatBanned) return new Reply(105);
                    Push(6004, new { fromRoleId = p.RoleId, fromRoleName = p.RoleName, type = (int?)req["type"] ?? 0, content = (string)req["content"] ?? "" });
                    return new Reply(1);
                case 5405: return new Reply(1, new { list = new[] { new { id = 1, logo = "" }, new { id = 2, logo = "" } } });
                case 5401: return new Reply(1, new { list = Goods.Where(g => g.type == ((int?)req["type"] ?? 1)) });
                case 5402: return BuyGoods(p, req);
                case 5404:
                    if (p.Redeemed.Count == 0) return new Reply(101);
                    return new Reply(1, new { list = p.Redeemed });
                case 7001: return new Reply(1, new { heat = Heat(p), list = p.MaryOdds, heat_list = new[] { 100, 200, 300 } });
                case 7002: return MarySpin(p, req);
                case 7003:
                    if (p.MaryPrize == 0) return new Reply(103);
                    p.Gold1 += p.MaryPrize; p.MaryPrize = 0;
                    return new Reply(1, new { gold1 = p.Gold1 });
            }
            return new Reply(101);
        }

        Reply Version()
        {
            string current = Environment.GetEnvironmentVariable("GAME_CLIENT_VERSION") ?? ClientVersion;
            return new Reply(1, new
            {
                clientVersion = VersionMode == "force" || VersionMode == "optional" ? current + ".1" : current,
                is_enforce_update = VersionMode == "force", updateUrl = BaseUrl + "update",
                status = VersionMode != "closed", description = ClosedDescription,
                verifyUrl = BaseUrl + "platform", requestUrl = BaseUrl + "game", notifyUrl = SocketUrl, resourceVersion = 1
            });
        }

        // The version the client reports as its own (GameSettings.ClientVersion); the host sets it.
        public string ClientVersion = "1.0.0";

        Reply PlatformLogin(JObject req)
        {
            string name = ((string)req["userName"] ?? "").Trim();
            string token = (string)req["other"]?["input_token"];
            Player p = Account(name);
            if (!string.IsNullOrEmpty(token))
            {
                if (p == null) { p = Create(name, "", ""); p.FacebookId = name; }
            }
            else if (p == null || p.Password != (string)req["pwd"]) return new Reply(101);
            return new Reply(1, new { pm_userid = p.RoleId, userName = p.Name, pwd = p.Password });
        }

        Reply GameLogin(JObject req)
        {
            Player p = Account((string)req["userName"]);
            if (p == null || p.Password != ((string)req["passwd"] ?? "")) return new Reply(101);
            if (p.Banned) return new Reply(103);
            string nick = (string)req["other"]?["nickName"];
            if (!string.IsNullOrEmpty(nick)) p.RoleName = nick;
            return new Reply(1, new { roleName = p.RoleName, roleId = p.RoleId });
        }

        object OnlineAward(Player p)
        {
            if (p.OnlineAwardAt == 0) p.OnlineAwardAt = Now + 60;
            return new { cdTime = Math.Max(0, p.OnlineAwardAt - Now), gold = 1000, diamond = 1 };
        }

        int SymbolValue(int s) { return s == Wild ? 20 : Array.IndexOf(PlainSymbols, s) + 1; }

        Reply Spin(Player p, int line, int bet)
        {
            if (line < 1 || line > 9 || bet <= 0 || bet > MaxBet) return new Reply(102);
            ulong cost = (ulong)(line * bet);
            if (p.Free > 0) { p.Free--; cost = 0; }
            else if (p.Gold1 < cost) return new Reply(101);
            p.Gold1 -= cost;
            var pool = PlainSymbols.Concat(PlainSymbols).Concat(new[] { Wild, Bonus, Scatter }).ToArray();
            var grid = new int[15];
            for (int i = 0; i < 15; i++) grid[i] = pool[random.Next(pool.Length)];
            var lines = new List<object>();
            ulong prize = 0;
            int maxBn = 0;
            for (int l = 0; l < 9; l++)
            {
                int first = Enumerable.Range(0, 5).Select(c => grid[Lines[l, c]]).FirstOrDefault(s => s != Wild);
                if (first == 0) first = Wild;
                int bn = Enumerable.Range(0, 5).Count(c => grid[Lines[l, c]] == Bonus);
                if (l < line && first == Bonus && bn >= 3) { maxBn = Math.Max(maxBn, bn); lines.Add(new { line = l + 1, symbol = Bonus, num = bn }); continue; }
                if (l >= line || first == Bonus || first == Scatter) continue;
                int n = 0;
                while (n < 5 && (grid[Lines[l, n]] == first || grid[Lines[l, n]] == Wild)) n++;
                if (n < 3) continue;
                prize += (ulong)(bet * SymbolValue(first) * (n - 2));
                lines.Add(new { line = l + 1, symbol = first, num = n });
            }
            int scatters = grid.Count(s => s == Scatter);
            int free = scatters >= 3 ? scatters * 2 : 0;
            int wd = line == 9 && Enumerable.Range(0, 5).All(c => grid[Lines[0, c]] == Wild) ? 1 : 0;
            p.Free += free;
            p.Gold1 += prize;
            p.LastPrize = prize; p.PatCount = 0;
            p.Integral += prize;
            p.AddExp((int)Math.Min(cost / 10 + 1, 100000));
            var symbol = Enumerable.Range(0, 3).Select(r => Enumerable.Range(0, 5).Select(c => grid[r * 5 + c]).ToArray()).ToArray();
            return new Reply(1, new
            {
                symbol, line = lines,
                other = new { point = p.Theme, prizeTotal = prize, free, maxBn, wd },
                user = User(p), rank = Rank(p)
            });
        }

        Reply WheelSpin(Player p, ref int count, ulong[] prizes, bool gold)
        {
            if (count <= 0) return new Reply(103);
            count--;
            ulong prize = prizes[random.Next(prizes.Length)];
            if (gold) p.Gold1 += prize; else p.Gold2 += prize;
            return new Reply(1, new { prize });
        }

        static readonly Tuple<int, ulong, string>[] FreeWheel = {
            Tuple.Create(1, 1000UL, "1000 coins"), Tuple.Create(1, 5000UL, "5000 coins"), Tuple.Create(2, 1UL, "1 diamond"),
            Tuple.Create(2, 5UL, "5 diamonds"), Tuple.Create(3, 100UL, "Voucher 100"), Tuple.Create(1, 20000UL, "20000 coins") };

        object[] Achievements(Player p, int type)
        {
            return Enumerable.Range(1, 5).Select(i => type * 100 + i)
                .Select(id => (object)new { id, status = p.TakenAchievements.Contains(id) ? 2 : id % 100 <= p.Level ? 1 : 0, award = 1000, diamond = 1 }).ToArray();
        }

        static readonly dynamic[] Goods = {
            new { goods_id = 1, bus_type = 1, goods_name = "Voucher 100", goods_icon = "", count = 10, description = "A voucher", directions = "Use it in a shop", notice = "", provision = "", gold = 50, new_gold = 40, type = 1, back = 0 },
            new { goods_id = 2, bus_type = 2, goods_name = "Serial card", goods_icon = "", count = 5, description = "A game card", directions = "Enter the serial", notice = "", provision = "", gold = 20, new_gold = 20, type = 1, back = 0 },
            new { goods_id = 3, bus_type = 1, goods_name = "Mug", goods_icon = "", count = 0, description = "A mug", directions = "Sent by post", notice = "", provision = "", gold = 80, new_gold = 80, type = 2, back = 0 } };
        readonly Dictionary<int, int> stock = new Dictionary<int, int> { { 1, 10 }, { 2, 5 }, { 3, 0 } };

        Reply BuyGoods(Player p, JObject req)
        {
            int id = (int?)req["goods_id"] ?? 0;
            var goods = Goods.FirstOrDefault(g => g.goods_id == id);
            int code = 1;
            if (goods == null) code = 103;
            else if (stock[id] <= 0) code = 106;
            else if (p.Gold2 < (ulong)goods.new_gold) code = 104;
            if (code == 1)
            {
                stock[id]--;
                p.Gold2 -= (ulong)goods.new_gold;
                p.Redeemed.Add(new { goods_id = id, goods_name = goods.goods_name, amount = 1, pay_type = 2, prize = goods.new_gold, time = Now });
            }
            return new Reply(code, new { goods_id = id, count = goods == null ? 0 : stock[id], list = User(p) });
        }

        object Heat(Player p) { return new { heat_val = p.Heat, fans = 0, isFull = p.Heat >= 100, heat_free = p.Heat >= 100 ? 1 : 0 }; }

        Reply MarySpin(Player p, JObject req)
        {
            int[] bets = req["list"]?.ToObject<int[]>() ?? new int[9];
            ulong bet = (ulong?)req["bet"] ?? 0;
            ulong cost = (ulong)bets.Sum() * bet;
            if (cost == 0) return new Reply(102);
            if (p.Gold1 < cost) return new Reply(101);
            p.Gold1 -= cost;
            p.Heat = Math.Min(100, p.Heat + 5);
            int symbol = random.Next(1, 10);
            ulong prize = bets.Length >= symbol ? (ulong)bets[symbol - 1] * bet * (ulong)p.MaryOdds[symbol - 1] : 0;
            p.MaryPrize += prize;
            return new Reply(1, new { heat = Heat(p), isWin = prize > 0 ? 1 : 0, symbol = new[] { symbol }, prize, user = User(p) });
        }
    }
}
