/// <summary>
/// Request 5010 that identifies the role by name and id.
/// </summary>
public class PatBigSmallRequest_5010
{
    public string roleName;
    public int roleId;
}
