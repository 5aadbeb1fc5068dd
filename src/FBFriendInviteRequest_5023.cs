/// <summary>
/// Request 5023, which invites the Facebook user uid on behalf of roleId.
/// </summary>
public class FBFriendInviteRequest_5023
{
    public int roleId;
    public string uid;
}
