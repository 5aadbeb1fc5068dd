/// <summary>
/// Kind of a Mary spin result, the server's isWin (0 is read as Normal).
/// </summary>
public enum MaryWinType
{
    Normal = 1,
    Train = 2,
    Scatter = 3
}
