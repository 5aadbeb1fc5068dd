/// <summary>
/// BufferData.buffer_id.
/// </summary>
public enum EBufferType
{
    AutoSpin = 1
}
