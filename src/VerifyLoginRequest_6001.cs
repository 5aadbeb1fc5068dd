/// <summary>
/// Request message carrying only the role's name and id, nothing else.
/// </summary>
public class VerifyLoginRequest_6001
{
    public string roleName;
    public int roleId;
}
