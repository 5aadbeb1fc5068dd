/// <summary>
/// Request payload identifying a role by its name and numeric id.
/// </summary>
public class LoginBillRequest_5026
{
    public string roleName;
    public int roleId;
}
