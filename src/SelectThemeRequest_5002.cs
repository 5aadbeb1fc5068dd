/// <summary>
/// Request 5002 with role name, role id, point and area.
/// </summary>
public class SelectThemeRequest_5002
{
    public string roleName;
    public int roleId;
    public int point;
    public int area;
}
