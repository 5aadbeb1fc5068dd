/// <summary>
/// Response carrying a single prize amount as an unsigned long.
/// </summary>
public class WheelResponse_5018
{
    public ulong prize;
}
