/// <summary>
/// Request payload naming a role by name and id, plus a ranking type.
/// </summary>
public class ThemeActRankingRequest_5052
{
    public string roleName;
    public int roleId;
    public int type;
}
