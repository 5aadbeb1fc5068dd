/// <summary>
/// Slot symbols; the numbers are the symbol numbers in the server's 5008 grid and win lines.
/// </summary>
public enum SymbolType
{
    S01 = 1,
    S02 = 2,
    S03 = 3,
    S04 = 4,
    S05 = 5,
    S06 = 6,
    S07 = 7,
    S08 = 8,
    WD = 9,
    BN = 10,
    SC = 11
}
