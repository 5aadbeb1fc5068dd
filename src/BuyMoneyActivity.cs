/// <summary>
/// Activity block of the 5020 reply, with gold and purchase count fields.
/// </summary>
public class BuyMoneyActivity
{
    public string name;
    public ulong gold;
    public int etime;
    public int lastCount;
    public int limitCount;
    public int zzlNum;
}
