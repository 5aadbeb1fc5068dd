/// <summary>
/// Login request: user id, credentials, mac, os, type and nickname data.
/// </summary>
public class LoginRequest_5001
{
    public int pm_userid;
    public string userName;
    public string passwd;
    public string mac;
    public string os;
    public int type;
    public LoginOther_5001 other;
}
