/// <summary>
/// Plain record of one log row: goods id, name, amount, pay type, prize and time.
/// </summary>
public class GoodsByLog
{
    public int goods_id;
    public string goods_name;
    public int amount;
    public int pay_type;
    public int prize;
    public int time;
}
