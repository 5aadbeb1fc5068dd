/// <summary>
/// Response 5010 with a prize amount, a count and rank data.
/// </summary>
public class PatBigSmallResponse_5010
{
    public ulong prize;
    public int count;
    public ThemeActivityRankDataResponse_5053 rank;
}
