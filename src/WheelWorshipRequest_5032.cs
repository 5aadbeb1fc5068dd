/// <summary>
/// Request message with the role's name and id only.
/// </summary>
public class WheelWorshipRequest_5032
{
    public string roleName;
    public int roleId;
}
