/// <summary>
/// Response 5016 with a gold1 amount and rank data.
/// </summary>
public class SmallGameResponse_5016
{
    public ulong gold1;
    public ThemeActivityRankDataResponse_5053 rank;
}
