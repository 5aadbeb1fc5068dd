/// <summary>
/// Contest zone, sent as the area of 5002 (ThemeActivityAwardItemData.area uses the same numbers).
/// </summary>
public enum EThemeChallengeType
{
    None = 0,
    Primary = 1,
    Middle = 2,
    Advanced = 3,
    EMPTY = 4
}
