// Stand-in for the game's servers: an account and its player's state, kept in memory.
using System.Collections.Generic;

namespace GameServer
{
    public class Mail
    {
        public int Id, Status, Type;
        public string Date, Content;
        public ulong Gold1, Gold2;
    }

    public class Player
    {
        public string Name, Password, Email, RoleName, FacebookId;
        public int RoleId;
        public ulong Gold1 = 100000, Gold2 = 100;
        public int Level = 1, Exp;
        public int VipLevel, VipExp;
        public int MoneyWheels = 1, DiamondWheels = 100, FreeWheels = 1;
        public int HeapBreak, PiggyGold = 5000;
        public bool Banned, ChatBanned;
        public int Theme, Line = 9, Free, OnlineAwardAt, LastWorship, SmallGameTries, PatCount;
        public ulong LastPrize, MaryPrize, LeadProgress;
        public int[] MaryOdds = { 2, 5, 10, 15, 20, 25, 30, 40, 50, 100, 120 };
        public int Heat;
        public HashSet<int> TakenAchievements = new HashSet<int>();
        public HashSet<string> UsedCodes = new HashSet<string>();
        public List<Mail> Mails = new List<Mail>();
        public List<object> Redeemed = new List<object>();
        public ulong Integral;

        public int ExpToLevel { get { return 1000 * Level; } }

        public void AddExp(int exp)
        {
            Exp += exp;
            while (Exp >= ExpToLevel) { Exp -= ExpToLevel; Level++; }
        }
    }
}
