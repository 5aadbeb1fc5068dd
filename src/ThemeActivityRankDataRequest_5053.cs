/// <summary>
/// Request payload identifying a role by its name and numeric id.
/// </summary>
public class ThemeActivityRankDataRequest_5053
{
    public string roleName;
    public int roleId;
}
