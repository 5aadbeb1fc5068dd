/// <summary>
/// Request 5012 that identifies the role by name and id.
/// </summary>
public class PatBigSmallRequest_5012
{
    public string roleName;
    public int roleId;
}
