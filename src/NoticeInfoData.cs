/// <summary>
/// Extra detail for a 6003 notice: role name, point, prize, goods name.
/// </summary>
public class NoticeInfoData
{
    public string roleName;
    public int point;
    public ulong prize;
    public string goodsName;
}
