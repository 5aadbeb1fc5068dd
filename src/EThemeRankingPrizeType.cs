/// <summary>
/// ThemeActRankingData.type.
/// </summary>
public enum EThemeRankingPrizeType
{
    Gold1 = 1,
    Gold2 = 2,
    Enity = 3
}
