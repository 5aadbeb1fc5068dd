/// <summary>
/// Record with a goods_id, a count and a nested UserDataResponse_5003.
/// </summary>
public class GoodsBuyResponse_5402
{
    public int goods_id;
    public int count;
    public UserDataResponse_5003 list;
}
