/// <summary>
/// Request 5301, identifying the role by its name and id.
/// </summary>
public class AchievementTypeRequest_5301
{
    public string roleName;
    public int roleId;
}
