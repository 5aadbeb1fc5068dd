/// <summary>
/// Request message carrying only the role's name and id.
/// </summary>
public class UserDataRequest_5003
{
    public string roleName;
    public int roleId;
}
