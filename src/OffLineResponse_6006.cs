/// <summary>
/// Response 6006 carrying a single integer status value.
/// </summary>
public class OffLineResponse_6006
{
    public int status;
}
