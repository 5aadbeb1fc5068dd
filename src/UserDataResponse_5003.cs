/// <summary>
/// Plain field holder for a player's account state: gold and diamond balances, level and experience
/// percent, several flags, VIP level and progress, and assorted counters.
/// </summary>
public class UserDataResponse_5003
{
    public ulong gold;
    public ulong diamond;
    public int level;
    public float expPercent;
    public int free;
    public bool isEmail;
    public bool isAchievement;
    public bool isHeap;
    public bool isTestStatus;
    public bool isOpenStatus;
    public int zzl;
    public int zsl;
    public int zslPro;
    public int rotaryCount;
    public int vipLevel;
    public int vipUpPro;
    public int vipNextExp;
    public int heapBreak;
    public ulong leadProgress;
}
