/// <summary>
/// Pairs a count with a prize amount for one wheel result row.
/// </summary>
public class WheelDiamondItemData
{
    public int count;
    public ulong prize;
}
