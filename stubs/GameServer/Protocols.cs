// Stand-in for the game's servers: the answer to every protocol the client sends, from the request and the
// player's state. Slot spins draw random reels (or queued ones) and pay by a plain rule: three or more equal symbols
// from the left of a bet line (wild standing for any plain symbol) pay line bet x symbol value x 3, 8 or 20; three
// or more scatters anywhere give free spins, three or more bonus symbols on a bet line start the bonus game, five
// wilds on a line with all 9 lines bet win the theme's jackpot pool. The Mary game lights one cell, a train or a set
// of its 24 cells and pays each lit cell's bet x odds x coin unit.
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
        int nextRoleId = 10001, nextMailId = 1, nextTipId = 2;

        // Symbol numbers of the client's SymbolType: plain symbols, then wild, bonus and scatter.
        public int[] PlainSymbols = { 1, 2, 3, 4, 5, 6, 7, 8 };
        public int Wild = 9, Bonus = 10, Scatter = 11;
        public static readonly int[,] Lines = {
            {5,6,7,8,9}, {0,1,2,3,4}, {10,11,12,13,14}, {0,6,12,8,4}, {10,6,2,8,14},
            {5,1,2,3,9}, {5,11,12,13,9}, {0,1,7,13,14}, {10,11,7,3,4} };
        public readonly Dictionary<string, int[]> ExchangeCodes = new Dictionary<string, int[]> { { "GIFT2026", new[] { 10000, 10 } } };
        public int MaxBet = 100000;
        // Reels the next slot spins stop on (15 symbols, row by row) and cells the next Mary spins light (1-based).
        public readonly Queue<int[]> NextReels = new Queue<int[]>(), NextMary = new Queue<int[]>();
        // The themes (ThemeConfig ids), their jackpot pools and what a pool starts from after a win.
        public int[] Themes = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
        public readonly Dictionary<int, ulong> Pools = new Dictionary<int, ulong>();
        public ulong PoolBase = 1000000;
        // The Mary board (EMarySymbolType of cells 1..24), how often each cell lights, the odds per symbol type and the
        // crazy-mode odds.
        public static readonly int[] MaryBoard = { 12, 2, 5, 4, 8, 7, 2, 6, 1, 3, 2, 7, 8, 2, 5, 4, 1, 9, 11, 10, 2, 3, 6, 1 };
        public static readonly int[] MaryWeights = { 20, 110, 28, 40, 10, 15, 100, 22, 80, 48, 80, 15, 12, 60, 32, 40, 80, 4, 1, 2, 80, 60, 24, 100 };
        public int[] MaryOdds = { 2, 4, 8, 10, 15, 20, 30, 40, 50, 100, 200 };
        public int[] MaryHeatOdds = { 4, 8, 16, 20, 30, 40, 60, 80, 100, 200, 400 };
        public int PiggyMax = 2000000;
        // What a player gets on logging in: the contest schedule (6005) and the notices (6010).
        public readonly List<Contest> Contests = new List<Contest> {
            new Contest { Type = 1, Point = 4, Start = Now - 60, End = Now + 3600 },
            new Contest { Type = 1, Point = 5, Start = Now + 7200, End = Now + 10800 },
            new Contest { Type = 2, Start = Now - 60, End = Now + 7 * 86400 } };
        public readonly List<Tip> Tips = new List<Tip> { new Tip { Id = 1, Type = 1, Content = "Welcome!", End = Now + 86400 } };

        static readonly ulong[] MoneyWheel = { 1000, 2000, 5000, 10000, 20000, 50000, 100000, 500 }, DiamondWheel = { 0, 1, 5, 10, 50, 100, 1000, 10000 };
        static readonly int[] MoneyWeights = { 30, 25, 20, 10, 6, 3, 1, 5 }, DiamondWeights = { 300, 300, 200, 100, 60, 30, 9, 1 };
        static readonly Tuple<int, ulong, string>[] FreeWheel = {
            Tuple.Create(1, 1000UL, ""), Tuple.Create(1, 5000UL, ""), Tuple.Create(2, 1UL, ""), Tuple.Create(2, 5UL, ""),
            Tuple.Create(3, 0UL, "711_100"), Tuple.Create(1, 20000UL, ""), Tuple.Create(2, 20UL, ""), Tuple.Create(1, 50000UL, "") };
        static readonly int[] FreeWeights = { 30, 20, 15, 8, 2, 10, 3, 2 };
        static readonly int[][] OnlineAwards = { new[] { 60, 1000, 0 }, new[] { 300, 2000, 1 }, new[] { 600, 5000, 2 }, new[] { 1800, 10000, 5 } };
        // Achievement goals by type: 1 wilds hit today, 2 level reached; ids are type * 100 + 1..5.
        static readonly int[][] Goals = { null, new[] { 3, 5, 10, 20, 50 }, new[] { 1, 2, 3, 4, 5 } };
        static readonly int[] Brackets = { 1, 3, 10, 50, 100, 500, 999 }, BracketAwards = { 100000, 50000, 20000, 5000, 1000, 500, 100 };

        static int Now { get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }
        static string Today { get { return DateTime.Now.ToString("yyyy-MM-dd"); } }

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
            AddMail(p, 2, "Welcome! A gift to start with.", 5000, 5);
            accounts[name] = p;
            roles[p.RoleId] = p;
            return p;
        }

        void AddMail(Player p, int type, string content, ulong gold1 = 0, ulong gold2 = 0)
        {
            p.Mails.Add(new Mail { Id = nextMailId++, Type = type, Date = Today, Content = content, Gold1 = gold1, Gold2 = gold2 });
        }

        public object User(Player p)
        {
            return new
            {
                gold = p.Gold1, diamond = p.Gold2, level = p.Level, expPercent = p.Exp * 100f / p.ExpToLevel, free = p.Free,
                isEmail = p.Mails.Any(m => m.Status == 0 || m.Status == 1 && m.Type == 2), isAchievement = Claimable(p, 1) || Claimable(p, 2),
                isHeap = p.PiggyGold >= PiggyMax, isTestStatus = false, isOpenStatus = false, zzl = p.MoneyWheels, zsl = p.DiamondWheels,
                zslPro = p.DiamondProgress, rotaryCount = p.FreeWheels, vipLevel = p.VipLevel, vipUpPro = (int)(p.VipExp * 100 / p.VipStep),
                vipNextExp = (int)(p.VipStep - p.VipExp), heapBreak = p.HeapBreak, leadProgress = p.LeadProgress
            };
        }

        int Pick(int[] weights)
        {
            int r = random.Next(weights.Sum());
            for (int i = 0; ; i++) if ((r -= weights[i]) < 0) return i;
        }

        ulong Pool(int theme) { ulong v; return Pools.TryGetValue(theme, out v) ? v : PoolBase; }

        object PoolData()
        {
            var list = Themes.Select(t => new { point = t, prize = Pool(t) }).ToList();
            return new { max = list.OrderByDescending(t => t.prize).First(), list };
        }

        // A marquee notice (6003) about the player, pushed to everyone once the answer is out.
        void Marquee(int type, Player p, ulong prize = 0, string goods = "")
        {
            var data = new { id = 0, type, content = "", etime = Now + 600, info = new { roleName = p.RoleName, point = p.Theme, prize, goodsName = goods } };
            Later(() => Push(6003, data));
        }

        // A diamond-wheel prize of 100 or more is told to everyone, in a marquee type by its size.
        void DiamondMarquee(Player p, ulong diamonds)
        {
            if (diamonds >= 100) Marquee(diamonds >= 10000 ? 6 : diamonds >= 1000 ? 5 : 4, p, diamonds);
        }

        // The jackpot pools (6002) as they are now, pushed to everyone once the answer is out.
        void PushPools()
        {
            var pools = PoolData();
            Later(() => Push(6002, pools));
        }

        // The week's ranking by coins won (5052, 5031).
        List<object> Ranking(int type)
        {
            return roles.Values.Where(r => r.Integral > 0).OrderByDescending(r => r.Integral).Take(50).Select((r, i) => (object)new
            {
                rank = i + 1, country = "TW", roleName = r.RoleName, faceId = 0, level = r.Level, integral = r.Integral, type,
                prize = i < 3 ? 100000 / (i + 1) : 0, image = "", userId = r.FacebookId ?? r.RoleName, description = ""
            }).ToList();
        }

        Contest Running(int theme) { return Contests.FirstOrDefault(c => c.Type == 1 && c.Point == theme && c.Start <= Now && Now < c.End); }

        // The contest ranking of the player's contest and zone (5053; also with spins and their games), null outside one.
        object ContestRank(Player p)
        {
            if (p.Area == 0 || Running(p.Theme) == null || p.ContestKey == null) return null;
            var list = roles.Values.Where(r => r.ContestKey == p.ContestKey).OrderByDescending(r => r.ContestScore).Take(999).ToList();
            int mine = list.IndexOf(p) + 1, bracket = Array.FindIndex(Brackets, b => mine <= b);
            return new
            {
                list = list.Take(50).Select((r, i) => new { rank = i + 1, roleName = r.RoleName, faceId = 0, integral = r.ContestScore, level = r.Level, userId = r.FacebookId ?? r.RoleName }),
                moneyType = 1, award = mine > 0 && bracket >= 0 ? BracketAwards[bracket] * p.Area : 0
            };
        }

        void Daily(Player p)
        {
            int day = DateTime.Now.DayOfYear;
            if (p.Day == day) return;
            p.Day = day; p.WildsToday = 0; p.MaryOuts = 0;
            p.TakenAchievements.RemoveWhere(id => id / 100 == 1);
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
                    if (string.IsNullOrWhiteSpace((string)req["name"])) return new Reply(103);
                    if (Account((string)req["name"]) != null) return new Reply(101);
                    Create((string)req["name"], (string)req["passwd"], (string)req["email"]);
                    return new Reply(1);
                case 5802: return new Reply(1);
            }
            if (protocol == 5001) return GameLogin(req);
            if (p == null) return new Reply(101);
            if (p.Banned) return new Reply(6);
            Daily(p);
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
                    p.Area = (int?)req["area"] ?? 0;
                    return new Reply(1);
                case 5006: return new Reply(1, new { point = Themes });
                case 5008: return Spin(p, (int?)req["line"] ?? 1, (int?)req["bet"] ?? 0);
                case 5010:
                    // Double or nothing: the prize of the last spin (already in the wallet) is at stake until taken.
                    if (p.LastPrize == 0 || p.PatCount >= 5) return new Reply(103);
                    if (p.Stake == 0) p.Stake = p.LastPrize;
                    if (random.Next(2) == 0)
                    {
                        p.Gold1 -= p.LastPrize; p.LastPrize = 0; p.Stake = 0;
                        return new Reply(1, new { prize = 0, count = p.PatCount, rank = ContestRank(p) });
                    }
                    p.Stake *= 2;
                    if (++p.PatCount == 5) Marquee(3, p, p.Stake);
                    return new Reply(1, new { prize = p.Stake, count = p.PatCount, rank = ContestRank(p) });
                case 5012:
                    if (p.Stake == 0) return new Reply(103);
                    p.Gold1 += p.Stake - p.LastPrize; p.Integral += p.Stake - p.LastPrize;
                    p.LastPrize = 0; p.Stake = 0;
                    return new Reply(1, new { gold1 = p.Gold1, rank = ContestRank(p) });
                case 5015:
                    if (p.BonusBn == 0) return new Reply(103);
                    p.Multiples = Enumerable.Range(0, p.BonusBn).Select(i => random.Next(1, 5)).ToArray();
                    return new Reply(1, p.Multiples);
                case 5016:
                    // The card game pays the spin's total bet x the cards' multiples, a bonus mini-game its score.
                    if (p.BonusBn == 0) return new Reply(104);
                    float score = (float?)req["score"] ?? 0;
                    ulong award = score > 0 ? p.LastBet * (ulong)Math.Round(Math.Min(score, 100f) * 100) / 100 : p.LastBet * (ulong)(p.Multiples ?? new int[0]).Sum();
                    p.BonusBn = 0; p.Multiples = null;
                    p.Gold1 += award; p.Integral += award;
                    if (p.ContestKey != null && Running(p.Theme) != null) p.ContestScore += award;
                    return new Reply(1, new { gold1 = p.Gold1, rank = ContestRank(p) });
                case 5013: return new Reply(1, OnlineAward(p));
                case 5014:
                    if (p.OnlineStep >= OnlineAwards.Length || p.OnlineAwardAt == 0 || p.OnlineAwardAt > Now) return new Reply(103);
                    p.Gold1 += (ulong)OnlineAwards[p.OnlineStep][1]; p.Gold2 += (ulong)OnlineAwards[p.OnlineStep][2];
                    p.OnlineStep++; p.OnlineAwardAt = 0;
                    return new Reply(1, OnlineAward(p));
                case 5019: return new Reply(1, new { list = MoneyWheel });
                case 5028: return new Reply(1, new { list = DiamondWheel });
                case 5018:
                    if (p.MoneyWheels <= 0) return new Reply(103);
                    p.MoneyWheels--;
                    ulong coins = MoneyWheel[Pick(MoneyWeights)];
                    p.Gold1 += coins;
                    return new Reply(1, new { prize = coins });
                case 5029:
                    if (p.DiamondWheels <= 0) return new Reply(103);
                    p.DiamondWheels--;
                    ulong diamonds = DiamondWheel[Pick(DiamondWeights)];
                    p.Gold2 += diamonds;
                    DiamondMarquee(p, diamonds);
                    return new Reply(1, new { prize = diamonds });
                case 5030:
                    int count = (int?)req["count"] ?? 100;
                    if (count <= 0 || p.DiamondWheels < count) return new Reply(103);
                    p.DiamondWheels -= count;
                    var draws = Enumerable.Range(0, count).Select(i => DiamondWheel[Pick(DiamondWeights)]).ToList();
                    var counts = DiamondWheel.Select(v => new { count = draws.Count(d => d == v), prize = v }).ToList();
                    ulong total = (ulong)draws.Sum(d => (long)d);
                    p.Gold2 += total;
                    DiamondMarquee(p, draws.Max());
                    return new Reply(1, new { total, list = counts });
                case 5034: return new Reply(1, new { list = FreeWheel.Select((w, i) => new { rotary_id = i + 1, rotary_type = w.Item1, rotary_prize = w.Item2, rotary_name = w.Item3 }) });
                case 5035:
                    if (p.FreeWheels <= 0) return new Reply(103);
                    p.FreeWheels--;
                    int id = Pick(FreeWeights);
                    var won = FreeWheel[id];
                    if (won.Item1 == 1) p.Gold1 += won.Item2;
                    if (won.Item1 == 2) { p.Gold2 += won.Item2; Marquee(8, p, won.Item2); }
                    if (won.Item1 == 3) { AddMail(p, 2, "Free wheel prize: a 7-11 voucher of 100, serial " + random.Next(10000000, 99999999)); Marquee(9, p, 0, won.Item3); }
                    return new Reply(1, new { count = p.FreeWheels, rotary_id = id + 1 });
                case 5031: return new Reply(1, new { list = Ranking(1).Take(3), lastWorshipTime = p.LastWorship });
                case 5032:
                    // Sharing luck with the top three: once in each of the hours from 12:00, 17:00 and 21:00, a money-wheel draw.
                    var hour = DateTime.Now.Hour;
                    if (hour != 12 && hour != 17 && hour != 21) return new Reply(103);
                    if (Now - p.LastWorship < 3600 && DateTimeOffset.FromUnixTimeSeconds(p.LastWorship).LocalDateTime.Hour == hour) return new Reply(104);
                    p.LastWorship = Now;
                    ulong luck = MoneyWheel[Pick(MoneyWeights)];
                    p.Gold1 += luck;
                    return new Reply(1, new { prize = luck });
                case 5020:
                    return new Reply(1, new
                    {
                        list = new[] { 0.99, 4.99, 9.99, 19.99 }.Select((usd, i) => new { USD = usd, bonus = i * 10, gold = (ulong)Math.Round(usd * 100000), gift = (ulong)(i * 10000), zzl = i, zsl = i * 10, rotaryCount = i, activity = 0 }),
                        activity = new { name = "Limited pack", gold = 500000, etime = Now + 86400, lastCount = 1, limitCount = 1, zzlNum = 1 }
                    });
                case 5021: return new Reply(1, new { gold = p.PiggyGold, heapBreak = p.HeapBreak });
                case 5022:
                    var uids = req["FBFriendUid"]?.ToObject<string[]>() ?? new string[0];
                    return new Reply(1, new { list = roles.Values.Where(r => r.FacebookId != null && uids.Contains(r.FacebookId)).Select(r => new { uid = r.FacebookId, gold = r.Gold1 }) });
                case 5023: return new Reply(1);
                case 5026: return new Reply(1, new[] { new { billing_logo = BaseUrl + AssetPrefix + "bill/login.png", billing_second = 3600, billing_url = BaseUrl } });
                case 5027: return new Reply(1, new[] { new { name = "banner", logo = "", billing_logo = BaseUrl + AssetPrefix + "bill/banner.png", url = BaseUrl, type = 1 } });
                case 5033:
                    return new Reply(1, new { list = p.AutoSpinBuffEnd > Now ? new[] { new { buffer_id = 1, buffer_val = p.AutoSpinBuff, buffer_etime = p.AutoSpinBuffEnd } } : new object[0] });
                case 5050:
                    return new Reply(1, new { list = Enumerable.Range(1, 3).Select(a => new { area = a, type1 = 1, type2 = 1, type3 = 1, type4 = 1, type5 = 1, type6 = 1, type7 = 1,
                        R1 = BracketAwards[0] * a, R2_3 = BracketAwards[1] * a, R4_10 = BracketAwards[2] * a, R11_50 = BracketAwards[3] * a, R51_100 = BracketAwards[4] * a, R101_500 = BracketAwards[5] * a, R501_999 = BracketAwards[6] * a }) });
                case 5051: return new Reply(1, new[] { new { url = BaseUrl, image = BaseUrl + AssetPrefix + "activity/poster.png" } });
                case 5052:
                    // Only this week is kept; last week's ranking is empty.
                    int type = (int?)req["type"] ?? 1;
                    if (type != 1) return new Reply(101);
                    var rows = Ranking(type);
                    return new Reply(1, new { list = rows, user = rows.FirstOrDefault(r => ((dynamic)r).roleName == p.RoleName), type });
                case 5053:
                    if (Running(p.Theme) == null) return new Reply(Contests.Any(c => c.Type == 1 && c.Point == p.Theme && c.Start > Now) ? 103 : 104);
                    var contest = ContestRank(p);
                    return contest == null ? new Reply(101) : new Reply(1, contest);
                case 5301:
                    return new Reply(1, new { list = new[] { 1, 2 }.Select(t => new { type = t, task_type = t, isAchievementType = Claimable(p, t) }), defaultList = Achievements(p, 1) });
                case 5302:
                    int kind = (int?)req["type"] ?? 1;
                    if (kind < 1 || kind >= Goals.Length) return new Reply(101);
                    return new Reply(1, new { type = kind, list = Achievements(p, kind) });
                case 5303:
                    int aid = (int?)req["aid"] ?? 0, at = aid / 100, ai = aid % 100 - 1;
                    if (at < 1 || at >= Goals.Length || ai < 0 || ai >= Goals[at].Length || p.TakenAchievements.Contains(aid) || Progress(p, at) < Goals[at][ai]) return new Reply(103);
                    p.TakenAchievements.Add(aid); p.Gold1 += (ulong)(1000 * Goals[at][ai]); p.Gold2 += (ulong)(ai + 1);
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
                    if (mail.Status == 2 || mail.Type != 2) return new Reply(105);
                    mail.Status = 2; p.Gold1 += mail.Gold1; p.Gold2 += mail.Gold2;
                    return new Reply(1, new { id = mail.Id, gold = new { gold1 = p.Gold1, gold2 = p.Gold2 } });
                case 5601:
                    string card = ((string)req["card"] ?? "").Trim();
                    int[] gift;
                    if (card.Length == 0) return new Reply(104);
                    if (!ExchangeCodes.TryGetValue(card, out gift)) return new Reply(103);
                    if (!p.UsedCodes.Add(card)) return new Reply(105);
                    // The reward goes to the mailbox, as the game tells the player: an award mail taken in Mail.
                    AddMail(p, 2, "Exchange code " + card + ": your reward.", (ulong)gift[0], (ulong)gift[1]);
                    return new Reply(1);
                case 5602: return new Reply(1, new { telephone = "000-000", fax = "000-001", email = "service@localhost", description = "Customer service", appraisal = BaseUrl, fans = BaseUrl });
                case 5004:
                    if (p.ChatBanned) return new Reply(105);
                    string content = (string)req["content"] ?? "";
                    if (content.Trim().Length == 0) return new Reply(103);
                    var chat = new { fromRoleId = p.RoleId, fromRoleName = p.RoleName, type = (int?)req["type"] ?? 1, content };
                    Later(() => Push(6004, chat));
                    return new Reply(1);
                case 5405: return new Reply(1, new { list = new[] { new { id = 1, logo = "" }, new { id = 2, logo = "" } } });
                case 5401:
                    var goods = Goods.Where(g => g.bus_type == ((int?)req["type"] ?? 1)).Select(g => GoodsData(g)).ToList();
                    return goods.Count == 0 ? new Reply(101) : new Reply(1, new { list = goods });
                case 5402: return BuyGoods(p, req);
                case 5404:
                    if (p.Redeemed.Count == 0) return new Reply(101);
                    return new Reply(1, new { list = p.Redeemed });
                case 7001: return new Reply(1, new { heat = Heat(p), list = MaryOdds, heat_list = MaryHeatOdds });
                case 7002: return MarySpin(p, req);
                case 7003:
                    // Coins back: every 30 paid spins a tenth of what was bet, at most 10 times a day.
                    if (p.MarySpins < 30 || p.MaryPot == 0) return new Reply(103);
                    if (p.MaryOuts >= 10) return new Reply(104);
                    p.Gold1 += p.MaryPot; p.MaryPot = 0; p.MarySpins = 0; p.MaryOuts++;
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
            string token = (string)(req["other"] as JObject)?["input_token"];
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
            string nick = (string)(req["other"] as JObject)?["nickName"];
            if (!string.IsNullOrEmpty(nick)) p.RoleName = nick;
            return new Reply(1, new { roleName = p.RoleName, roleId = p.RoleId });
        }

        // The next online award: cdTime is the unix time it is ready; 0 when all of them are taken.
        object OnlineAward(Player p)
        {
            if (p.OnlineStep >= OnlineAwards.Length) return new { cdTime = 0, gold = 0, diamond = 0 };
            if (p.OnlineAwardAt == 0) p.OnlineAwardAt = Now + OnlineAwards[p.OnlineStep][0];
            return new { cdTime = p.OnlineAwardAt, gold = OnlineAwards[p.OnlineStep][1], diamond = OnlineAwards[p.OnlineStep][2] };
        }

        int Progress(Player p, int type) { return type == 1 ? p.WildsToday : p.Level; }

        bool Claimable(Player p, int type)
        {
            return Goals[type].Where((g, i) => Progress(p, type) >= g && !p.TakenAchievements.Contains(type * 100 + i + 1)).Any();
        }

        object[] Achievements(Player p, int type)
        {
            return Goals[type].Select((g, i) => (object)new
            {
                id = type * 100 + i + 1, status = p.TakenAchievements.Contains(type * 100 + i + 1) ? 2 : Progress(p, type) >= g ? 1 : 0,
                award = 1000 * g, diamond = i + 1
            }).ToArray();
        }

        // What a paid bet brings besides the spin: exp, VIP, the piggy bank, the theme's pool, diamond-wheel progress.
        void Bet(Player p, ulong cost)
        {
            p.AddExp((int)Math.Min(cost / 10 + 1, 100000));
            p.AddVip(cost);
            p.PiggyGold = (int)Math.Min((ulong)PiggyMax, (ulong)p.PiggyGold + cost / 100);
            if (cost >= 300000 && ++p.DiamondProgress >= 30) { p.DiamondProgress = 0; p.DiamondWheels++; }
            if (cost >= 100)
            {
                Pools[p.Theme] = Pool(p.Theme) + cost / 100;
                PushPools();
            }
        }

        // A win: into the wallet, the week's ranking and the contest; the jackpot empties the theme's pool.
        void Win(Player p, ulong prize, ulong total, bool jackpot)
        {
            if (jackpot)
            {
                prize += Pool(p.Theme);
                Pools[p.Theme] = PoolBase;
                PushPools();
            }
            p.Gold1 += prize; p.Integral += prize;
            p.LastPrize = prize; p.Stake = 0; p.PatCount = 0;
            var contest = p.Area > 0 ? Running(p.Theme) : null;
            if (contest != null)
            {
                string key = p.Theme + ":" + p.Area + ":" + contest.Start;
                if (p.ContestKey != key) { p.ContestKey = key; p.ContestScore = 0; }
                p.ContestScore += prize;
            }
            if (jackpot || prize >= total * 20) Marquee(2, p, prize);
        }

        int SymbolValue(int s) { return s == Wild ? 20 : Array.IndexOf(PlainSymbols, s) + 1; }

        Reply Spin(Player p, int line, int bet)
        {
            if (line < 1 || line > 9 || bet <= 0 || bet > MaxBet) return new Reply(102);
            ulong total = (ulong)(line * bet);
            if (p.Free > 0) p.Free--;
            else if (p.Gold1 < total) return new Reply(101);
            else { p.Gold1 -= total; Bet(p, total); }
            var reel = PlainSymbols.Concat(PlainSymbols).Concat(new[] { Wild, Bonus, Scatter }).ToArray();
            int[] grid = NextReels.Count > 0 ? NextReels.Dequeue() : Enumerable.Range(0, 15).Select(i => reel[random.Next(reel.Length)]).ToArray();
            var lines = new List<object>();
            ulong prize = 0;
            int maxBn = 0, wd = 0;
            for (int l = 0; l < line; l++)
            {
                int[] cells = Enumerable.Range(0, 5).Select(c => grid[Lines[l, c]]).ToArray();
                int bn = cells.Count(s => s == Bonus);
                if (bn >= 3) { maxBn = Math.Max(maxBn, bn); lines.Add(new { line = l + 1, symbol = Bonus, num = bn }); }
                int first = cells.FirstOrDefault(s => s != Wild);
                if (first == 0) first = Wild;
                if (first == Bonus || first == Scatter) continue;
                int n = 0;
                while (n < 5 && (cells[n] == first || cells[n] == Wild)) n++;
                if (n < 3) continue;
                if (first == Wild && line == 9) wd++;
                prize += (ulong)bet * (ulong)SymbolValue(first) * (ulong)(n == 3 ? 3 : n == 4 ? 8 : 20);
                lines.Add(new { line = l + 1, symbol = first, num = n });
            }
            int scatters = grid.Count(s => s == Scatter);
            int free = scatters >= 5 ? 20 : scatters == 4 ? 10 : scatters == 3 ? 5 : 0;
            p.Free += free;
            if (free == 20) Marquee(1, p);
            p.WildsToday += grid.Count(s => s == Wild);
            p.LastBet = total; p.BonusBn = maxBn; p.Multiples = null;
            Win(p, prize, total, wd > 0);
            var symbol = Enumerable.Range(0, 3).Select(r => Enumerable.Range(0, 5).Select(c => grid[r * 5 + c]).ToArray()).ToArray();
            return new Reply(1, new
            {
                symbol, line = lines,
                other = new { point = p.Theme, prizeTotal = p.LastPrize, free, maxBn, wd },
                user = User(p), rank = ContestRank(p)
            });
        }

        static readonly dynamic[] Goods = {
            new { goods_id = 1, bus_type = 1, goods_type = 1, type = 2, goods_name = "7-11 voucher 100", description = "A shop voucher", gold = 50, new_gold = 40, back = 0.2f, count = 10 },
            new { goods_id = 2, bus_type = 1, goods_type = 1, type = 2, goods_name = "Game card", description = "A game card serial", gold = 20, new_gold = 20, back = 0f, count = 5 },
            new { goods_id = 3, bus_type = 2, goods_type = 2, type = 2, goods_name = "Mug", description = "A mug, sent by post", gold = 80, new_gold = 80, back = 0f, count = 0 },
            new { goods_id = 4, bus_type = 2, goods_type = 3, type = 1, goods_name = "Auto-spin pass", description = "100 auto spins for 7 days", gold = 50000, new_gold = 50000, back = 0f, count = 50 } };
        readonly Dictionary<int, int> stock = Goods.ToDictionary(g => (int)g.goods_id, g => (int)g.count);

        object GoodsData(dynamic g)
        {
            return new { g.goods_id, g.bus_type, g.goods_type, g.type, g.goods_name, goods_icon = "", g.description, directions = BaseUrl, notice = "",
                provision = BaseUrl, count = stock[g.goods_id], g.gold, g.new_gold, g.back };
        }

        // Redeeming a shop item: serials by mail, goods posted to the buyer's address, the pass as a buff.
        Reply BuyGoods(Player p, JObject req)
        {
            int id = (int?)req["goods_id"] ?? 0;
            var g = Goods.FirstOrDefault(x => x.goods_id == id);
            var info = req["info"] as JObject;
            int code = 1;
            ulong price = g == null ? 0 : (ulong)g.new_gold;
            if (g == null) code = 103;
            else if (stock[id] <= 0) code = 106;
            else if ((g.type == 1 ? p.Gold1 : p.Gold2) < price) code = 104;
            else if (g.goods_type == 2 && string.IsNullOrWhiteSpace((string)info?["email"])) code = 105;
            if (code == 1)
            {
                string name = g.goods_name;
                stock[id]--;
                if (g.type == 1) p.Gold1 -= price; else p.Gold2 -= price;
                p.Redeemed.Add(new { goods_id = id, goods_name = name, amount = 1, pay_type = (int)g.type, prize = (int)price, time = Now });
                if (g.goods_type == 1) AddMail(p, 1, name + ": serial " + random.Next(10000000, 99999999));
                if (g.goods_type == 2) AddMail(p, 1, name + " will be sent to " + info["first_name"] + " " + info["last_name"] + " (" + info["email"] + ")");
                if (g.goods_type == 3) { p.AutoSpinBuff = 100; p.AutoSpinBuffEnd = Now + 7 * 86400; }
                Marquee(7, p, 0, name);
            }
            return new Reply(code, new { goods_id = id, count = g == null ? 0 : stock[id], list = User(p) });
        }

        object Heat(Player p) { return new { heat_val = p.Heat, fans = p.Fans, isFull = p.MarySpins >= 30 && p.MaryPot > 0, heat_free = p.HeatFree }; }

        // Pay of one lit cell (1-based): the bet on its symbol x the symbol's odds x the coin unit; JS pays nothing.
        static ulong CellPay(int cell, int[] bets, int[] odds, ulong unit)
        {
            int type = MaryBoard[cell - 1];
            return type == 12 ? 0 : (ulong)bets[Math.Min(type, 9) - 1] * (ulong)odds[type - 1] * unit;
        }

        Reply MarySpin(Player p, JObject req)
        {
            int[] bets = req["list"]?.ToObject<int[]>() ?? new int[0];
            ulong unit = (ulong?)req["bet"] ?? 0;
            if (bets.Length != 9 || bets.Any(b => b < 0 || b > 9) || bets.Sum() == 0 || unit == 0) return new Reply(102);
            ulong cost = (ulong)bets.Sum() * unit;
            bool crazy = p.HeatFree > 0;
            if (!crazy)
            {
                if (p.Gold1 < cost) return new Reply(101);
                p.Gold1 -= cost; Bet(p, cost);
                p.MaryPot += cost / 10; p.MarySpins++;
                // Heat grows at random; the fund follows the coin unit bet and is the unit of the crazy spins.
                p.Heat = Math.Min(200, p.Heat + random.Next(1, 5));
                p.Fans = (p.Fans + 2 * unit) / 2;
            }
            int r = random.Next(100);
            int[] cells;
            if (NextMary.Count > 0) cells = NextMary.Dequeue();
            else if (r < 98) cells = new[] { Pick(MaryWeights) + 1 };
            else if (r < 99) { int start = random.Next(1, 25), len = random.Next(3, 8); cells = Enumerable.Range(0, len).Select(i => (48 + start - i - 1) % 24 + 1).ToArray(); }
            else cells = Enumerable.Range(2, 23).OrderBy(i => random.Next()).Take(random.Next(3, 9)).ToArray();
            // Lighting JS with every bet full gives a free second light; JS twice is the jackpot.
            if (cells.Length == 1 && cells[0] == 1 && bets.All(b => b == 9)) cells = new[] { 1, Pick(MaryWeights) + 1 };
            // One cell is a normal win, cells running backwards a train, any other set a scatter.
            int isWin = cells.Length == 1 ? 1 : cells.Length > 2 && cells.Select((c, i) => (c - 1 + i) % 24).Distinct().Count() == 1 ? 2 : 3;
            bool jackpot = cells.Length == 2 && cells.All(c => c == 1) && bets.All(b => b == 9);
            ulong prize = jackpot ? 0 : cells.Aggregate(0UL, (s, c) => s + CellPay(c, bets, crazy ? MaryHeatOdds : MaryOdds, crazy ? p.Fans : unit));
            if (crazy) { if (--p.HeatFree == 0) p.Heat = 0; }
            else if (p.Heat >= 200) p.HeatFree = 3;
            Win(p, prize, cost, jackpot);
            var heat = Heat(p);
            if (crazy && p.HeatFree == 0) p.Fans = 0;
            return new Reply(1, new { heat, isWin, symbol = cells, prize = p.LastPrize, user = User(p) });
        }
    }
}
