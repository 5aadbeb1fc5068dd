/// <summary>
/// Request message that identifies the role by its name and id.
/// </summary>
public class WheelRequest_5018
{
    public string roleName;
    public int roleId;
}
