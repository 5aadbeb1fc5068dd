/// <summary>
/// Response payload returning a role name and its numeric id.
/// </summary>
public class AssociatedResponse_5802
{
    public string roleName;
    public int roleId;
}
