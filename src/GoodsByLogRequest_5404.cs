/// <summary>
/// Plain record carrying a role id and a role name.
/// </summary>
public class GoodsByLogRequest_5404
{
    public int roleId;
    public string roleName;
}
