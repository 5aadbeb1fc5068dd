/// <summary>
/// Request data identifying a role by name and id.
/// </summary>
public class MaryGameOutMoneyRequest_7003
{
    public string roleName;
    public int roleId;
}
