/// <summary>
/// Request 5602 that identifies the role by name and id.
/// </summary>
public class SystemCustomerRequest_5602
{
    public string roleName;
    public int roleId;
}
