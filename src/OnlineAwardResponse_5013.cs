/// <summary>
/// Response 5013 with cdTime plus gold and diamond amounts.
/// </summary>
public class OnlineAwardResponse_5013
{
    public int cdTime;
    public ulong gold;
    public ulong diamond;
}
