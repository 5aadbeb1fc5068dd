/// <summary>
/// Contest ranking asked for by 5052: 1 this contest, 2 the last one.
/// </summary>
public enum EThemeActRankingConfigType
{
    This = 1
}
