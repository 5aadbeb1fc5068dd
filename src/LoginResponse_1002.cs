/// <summary>
/// Login response with user id, user name and password.
/// </summary>
public class LoginResponse_1002
{
    public int pm_userid;
    public string userName;
    public string pwd;
}
