/// <summary>
/// Outgoing chat message 5004: the sender's role id, a channel number and the text.
/// </summary>
public class ChatRequest_5004
{
    public int fromRoleId;
    public int type;
    public string content;
}
