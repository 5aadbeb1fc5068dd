/// <summary>
/// Response 5012 with a gold1 amount and rank data.
/// </summary>
public class PatBigSmallResponse_5012
{
    public ulong gold1;
    public ThemeActivityRankDataResponse_5053 rank;
}
