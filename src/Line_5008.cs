/// <summary>
/// One result line: integer line, symbol and num values.
/// </summary>
public class Line_5008
{
    public int line;
    public int symbol;
    public int num;
}
