/// <summary>
/// Login response giving the role name and role id.
/// </summary>
public class LoginResponse_5001
{
    public string roleName;
    public int roleId;
}
