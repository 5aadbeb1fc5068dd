/// <summary>
/// Request 5013 that identifies the role by name and id.
/// </summary>
public class OnlineAwardRequest_5013
{
    public string roleName;
    public int roleId;
}
