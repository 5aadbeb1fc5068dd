/// <summary>
/// Extra 5008 values: point, prizeTotal, free, maxBn and wd.
/// </summary>
public class Other_5008
{
    public int point;
    public ulong prizeTotal;
    public int free;
    public int maxBn;
    public int wd;
}
