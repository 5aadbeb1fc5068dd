/// <summary>
/// One notice tip entry with id, type, text content and etime.
/// </summary>
public class NoticeTipItemData
{
    public int id;
    public int type;
    public string content;
    public int etime;
}
