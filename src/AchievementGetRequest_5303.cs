/// <summary>
/// Request 5303: role name, role id and achievement id aid.
/// </summary>
public class AchievementGetRequest_5303
{
    public string roleName;
    public int roleId;
    public int aid;
}
