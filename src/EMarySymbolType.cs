/// <summary>
/// Mary board symbols, numbered as MaryGameMgr.SymbolMap and BetSymbolMap hold them; the 9th bet covers
/// the three bar symbols. Names are the sprite names (lower case).
/// </summary>
public enum EMarySymbolType
{
    S01 = 1,
    S02 = 2,
    S03 = 3,
    S04 = 4,
    S05 = 5,
    S06 = 6,
    S07 = 7,
    Bar = 8,
    Bar50 = 9,
    Bar100 = 10,
    Bar200 = 11,
    JS = 12
}
