/// <summary>
/// Goods.goods_type; serial numbers and real goods need the buyer form before 5402, other goods are
/// redeemed at once.
/// </summary>
public enum EShopGoodsType
{
    SerialNum = 1,
    RealGoods = 2
}
