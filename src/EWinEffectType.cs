/// <summary>
/// Win effect levels; None is 0, and the others follow in declared order.
/// </summary>
public enum EWinEffectType
{
    None,
    BigWin,
    SuperWin,
    JackpotWin,
    Crazy
}
