/// <summary>
/// Spin request: role name and id, integer list and unsigned bet.
/// </summary>
public class MaryGameSpinRequest_7002
{
    public string roleName;
    public int roleId;
    public int[] list;
    public ulong bet;
}
