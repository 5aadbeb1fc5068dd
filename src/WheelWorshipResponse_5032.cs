/// <summary>
/// Response carrying one prize amount as an unsigned long.
/// </summary>
public class WheelWorshipResponse_5032
{
    public ulong prize;
}
