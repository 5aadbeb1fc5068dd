/// <summary>
/// Request payload identifying a role by its name and numeric id.
/// </summary>
public class ActivityListRequest_5051
{
    public string roleName;
    public int roleId;
}
