/// <summary>
/// Request payload identifying a role by its name and numeric id.
/// </summary>
public class ThemeActivityAwardDataRequest_5050
{
    public string roleName;
    public int roleId;
}
