/// <summary>
/// Response holding one array of unsigned 64-bit values.
/// </summary>
public class WheelListResponse_5019
{
    public ulong[] list;
}
