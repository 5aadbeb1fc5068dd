/// <summary>
/// Plain record of one goods entry: id and type codes, display texts, icon, count, two gold values
/// and a float.
/// </summary>
public class Goods
{
    public int goods_id;
    public int bus_type;
    public int goods_type;
    public int type;
    public string goods_name;
    public string goods_icon;
    public string description;
    public string directions;
    public string notice;
    public string provision;
    public int count;
    public int gold;
    public int new_gold;
    public float back;
}
