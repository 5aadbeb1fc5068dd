// Stand-in for the game's servers: an account and its player's state, kept in memory; the contest schedule and notices.
using System.Collections.Generic;

namespace GameServer
{
    public class Mail
    {
        public int Id, Status, Type;
        public string Date, Content;
        public ulong Gold1, Gold2;
    }

    // A theme contest (Type 1, Point = theme id) or standings period (Type 2), unix seconds.
    public class Contest
    {
        public int Type, Point, Start, End;
        public string Image = "";
    }

    // A notice of the operator: Type 1 scrolls, 2 pops up; shown until End (unix seconds).
    public class Tip
    {
        public int Id, Type, End;
        public string Content;
    }

    public class Player
    {
        public string Name, Password, Email, RoleName, FacebookId;
        public int RoleId;
        public ulong Gold1 = 100000, Gold2 = 100;
        public int Level = 1, Exp;
        public int VipLevel;
        public ulong VipExp;
        public int MoneyWheels = 1, DiamondWheels = 100, DiamondProgress, FreeWheels = 1;
        public int HeapBreak, PiggyGold;
        public bool Banned, ChatBanned;
        public int Theme, Area, Free, OnlineStep, OnlineAwardAt, LastWorship, PatCount, BonusBn, Day;
        public ulong LastBet, LastPrize, Stake, LeadProgress;
        public int[] Multiples;
        public int Heat, HeatFree, MarySpins, MaryOuts;
        public ulong Fans, MaryPot;
        public int WildsToday, AutoSpinBuff, AutoSpinBuffEnd;
        public HashSet<int> TakenAchievements = new HashSet<int>();
        public HashSet<string> UsedCodes = new HashSet<string>();
        public List<Mail> Mails = new List<Mail>();
        public List<object> Redeemed = new List<object>();
        public ulong Integral, ContestScore;
        public string ContestKey;

        public int ExpToLevel { get { return 1000 * Level; } }
        public ulong VipStep { get { return 1000000UL * (ulong)(VipLevel + 1); } }

        // Every fifth level brings a money-wheel spin.
        public void AddExp(int exp)
        {
            Exp += exp;
            while (Exp >= ExpToLevel) { Exp -= ExpToLevel; Level++; if (Level % 5 == 0) MoneyWheels++; }
        }

        // Betting raises the VIP level up to 3; paying (never confirmed here) would go further.
        public void AddVip(ulong bet)
        {
            VipExp += bet;
            while (VipLevel < 3 && VipExp >= VipStep) { VipExp -= VipStep; VipLevel++; }
            if (VipLevel >= 3) VipExp = 0;
        }
    }
}
