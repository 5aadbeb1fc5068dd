/// <summary>
/// Request 5016 with role name, role id and a float score.
/// </summary>
public class SmallGameRequest_5016
{
    public string roleName;
    public int roleId;
    public float score;
}
