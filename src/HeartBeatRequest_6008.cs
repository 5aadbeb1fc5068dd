/// <summary>
/// Plain record carrying a role name and a role id.
/// </summary>
public class HeartBeatRequest_6008
{
    public string roleName;
    public int roleId;
}
