/// <summary>
/// Incoming chat message 6004, which adds the sender's role name to the fields of 5004.
/// </summary>
public class ChatResponse_6004
{
    public int fromRoleId;
    public string fromRoleName;
    public int type;
    public string content;
}
