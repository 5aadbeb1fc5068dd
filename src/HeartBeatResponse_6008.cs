/// <summary>
/// Record holding a single integer timestamp field.
/// </summary>
public class HeartBeatResponse_6008
{
    public int timestamp;
}
