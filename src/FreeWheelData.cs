/// <summary>
/// Plain data record with an id, a type, an unsigned prize and a name.
/// </summary>
public class FreeWheelData
{
    public int rotary_id;
    public int rotary_type;
    public ulong rotary_prize;
    public string rotary_name;
}
