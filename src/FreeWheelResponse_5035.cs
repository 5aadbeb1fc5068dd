/// <summary>
/// Plain data record pairing an integer count with a rotary_id value.
/// </summary>
public class FreeWheelResponse_5035
{
    public int count;
    public int rotary_id;
}
