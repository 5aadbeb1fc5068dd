/// <summary>
/// Heat value, unsigned fans count, full flag and heat_free integer.
/// </summary>
public class MaryGameHeatItemData
{
    public int heat_val;
    public ulong fans;
    public bool isFull;
    public int heat_free;
}
