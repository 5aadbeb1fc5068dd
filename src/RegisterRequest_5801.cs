/// <summary>
/// Request payload with an account name, password and email.
/// </summary>
public class RegisterRequest_5801
{
    public string name;
    public string passwd;
    public string email;
}
