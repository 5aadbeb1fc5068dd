/// <summary>
/// Achievement category entry from response 5301, with its task type.
/// </summary>
public class AchievementType
{
    public int type;
    public int task_type;
    public bool isAchievementType;
}
