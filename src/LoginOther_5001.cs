/// <summary>
/// Extra login data carrying a nickname string.
/// </summary>
public class LoginOther_5001
{
    public string nickName;
}
