/// <summary>
/// Record carrying a role name, a role id and an unsigned 64-bit leadProgress value.
/// </summary>
public class HelperProgressRequest_5025
{
    public string roleName;
    public int roleId;
    public ulong leadProgress;
}
