/// <summary>
/// Request message carrying only the role's name and id.
/// </summary>
public class WheelListRequest_5019
{
    public string roleName;
    public int roleId;
}
