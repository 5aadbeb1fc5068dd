/// <summary>
/// Request 5302: the achievement list of one type for a role.
/// </summary>
public class AchievementListRequest_5302
{
    public string roleName;
    public int roleId;
    public int type;
}
