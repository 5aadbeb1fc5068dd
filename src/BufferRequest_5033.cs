/// <summary>
/// Request body for message 5033, naming the player by role name and id.
/// </summary>
public class BufferRequest_5033
{
    public string roleName;
    public int roleId;
}
