/// <summary>
/// 玩家货币: Gold1 彩金, Gold2 钻石
/// </summary>
public class MoneyData
{
    public ulong Gold1;
    public ulong Gold2;
}
