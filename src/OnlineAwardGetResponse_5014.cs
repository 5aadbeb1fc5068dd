/// <summary>
/// Response 5014 with cdTime plus gold and diamond amounts.
/// </summary>
public class OnlineAwardGetResponse_5014
{
    public int cdTime;
    public ulong gold;
    public ulong diamond;
}
