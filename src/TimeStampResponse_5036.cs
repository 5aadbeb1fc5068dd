/// <summary>
/// Response 5036 carrying a single integer timestamp.
/// </summary>
public class TimeStampResponse_5036
{
    public int timestamp;
}
