/// <summary>
/// Login request: credentials, mac, os, type, platform and extra data.
/// </summary>
public class LoginRequest_1002
{
    public string userName;
    public string pwd;
    public string mac;
    public string os;
    public int type;
    public string platform;
    public LoginOther other;
}
