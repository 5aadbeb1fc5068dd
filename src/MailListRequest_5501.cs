/// <summary>
/// Request data identifying a role by name and id.
/// </summary>
public class MailListRequest_5501
{
    public string roleName;
    public int roleId;
}
