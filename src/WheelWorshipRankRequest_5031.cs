/// <summary>
/// Request message carrying just the role's name and id.
/// </summary>
public class WheelWorshipRankRequest_5031
{
    public string roleName;
    public int roleId;
}
