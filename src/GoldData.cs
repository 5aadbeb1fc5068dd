/// <summary>
/// Plain record of two unsigned 64-bit amounts, gold1 and gold2.
/// </summary>
public class GoldData
{
    public ulong gold1;
    public ulong gold2;
}
