/// <summary>
/// Request data identifying a role by name and id.
/// </summary>
public class MaryGameOddsRequest_7001
{
    public string roleName;
    public int roleId;
}
