/// <summary>
/// One buffer entry as three integers, read from the 5033 reply list.
/// </summary>
public class BufferData
{
    public int buffer_id;
    public int buffer_val;
    public int buffer_etime;
}
