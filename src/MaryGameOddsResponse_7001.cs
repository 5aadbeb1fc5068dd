/// <summary>
/// Heat data plus two integer arrays, list and heat_list.
/// </summary>
public class MaryGameOddsResponse_7001
{
    public MaryGameHeatItemData heat;
    public int[] list;
    public int[] heat_list;
}
