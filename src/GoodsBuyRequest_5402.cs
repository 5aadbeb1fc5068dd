/// <summary>
/// Record naming a role, a goods_id and the buyer's GoodsBuyerInfo details.
/// </summary>
public class GoodsBuyRequest_5402
{
    public int roleId;
    public string roleName;
    public int goods_id;
    public GoodsBuyerInfo info;
}
