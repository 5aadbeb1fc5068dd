/// <summary>
/// Extra login data carrying an input token string.
/// </summary>
public class LoginOther
{
    public string input_token;
}
