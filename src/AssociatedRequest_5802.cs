/// <summary>
/// Request payload with a numeric name, a password string and an email.
/// </summary>
public class AssociatedRequest_5802
{
    public int name;
    public string passwd;
    public string email;
}
