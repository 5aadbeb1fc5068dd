/// <summary>
/// Request data: role name and id plus an email id.
/// </summary>
public class MailAwardRequest_5503
{
    public string roleName;
    public int roleId;
    public int email_id;
}
