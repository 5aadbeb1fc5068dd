/// <summary>
/// Billing logo, integer seconds and URL strings.
/// </summary>
public class LoginBillData
{
    public string billing_logo;
    public int billing_second;
    public string billing_url;
}
