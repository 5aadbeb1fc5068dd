/// <summary>
/// Request 5014 that identifies the role by name and id.
/// </summary>
public class OnlineAwardGetRequest_5014
{
    public string roleName;
    public int roleId;
}
