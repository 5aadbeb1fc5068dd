/// <summary>
/// Request payload identifying a role by its name and numeric id.
/// </summary>
public class BottonBillRequest_5027
{
    public string roleName;
    public int roleId;
}
