/// <summary>
/// One entry pairing an integer point with an unsigned prize.
/// </summary>
public class LotteryResponse_6002_C
{
    public int point;
    public ulong prize;
}
