/// <summary>
/// Request 5021 that identifies the role by name and id.
/// </summary>
public class PiggyBankeMoneyRequest_5021
{
    public string roleName;
    public int roleId;
}
