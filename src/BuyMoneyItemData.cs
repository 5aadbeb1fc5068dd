/// <summary>
/// One entry of the 5020 reply list: a USD price with its gold, gift and bonus numbers.
/// </summary>
public class BuyMoneyItemData
{
    public float USD;
    public int bonus;
    public ulong gold;
    public ulong gift;
    public int zzl;
    public int zsl;
    public int rotaryCount;
    public int activity;
}
