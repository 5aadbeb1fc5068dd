/// <summary>
/// Request message carrying the role's name and id plus a count.
/// </summary>
public class WheelDiamondRequest_5030
{
    public string roleName;
    public int roleId;
    public int count;
}
