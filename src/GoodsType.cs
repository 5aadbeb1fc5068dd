/// <summary>
/// Plain record pairing an integer id with a logo string.
/// </summary>
public class GoodsType
{
    public int id;
    public string logo;
}
