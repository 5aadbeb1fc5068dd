/// <summary>
/// Record carrying a role name, a role id and an integer type.
/// </summary>
public class GoodsRequest_5401
{
    public string roleName;
    public int roleId;
    public int type;
}
