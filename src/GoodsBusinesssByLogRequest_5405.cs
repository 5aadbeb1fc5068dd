/// <summary>
/// Plain record carrying a role name and a role id.
/// </summary>
public class GoodsBusinesssByLogRequest_5405
{
    public string roleName;
    public int roleId;
}
