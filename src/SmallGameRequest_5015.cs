/// <summary>
/// Request 5015 that identifies the role by name and id.
/// </summary>
public class SmallGameRequest_5015
{
    public string roleName;
    public int roleId;
}
