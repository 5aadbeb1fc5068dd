/// <summary>
/// Request 5022, listing the Facebook ids whose gold the client asks for.
/// </summary>
public class FBFriendMoneyRequest_5022
{
    public string roleName;
    public int roleId;
    public string[] FBFriendUid;
}
