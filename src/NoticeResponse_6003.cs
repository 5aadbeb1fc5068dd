/// <summary>
/// Notice message 6003 with id, type, text content, etime and info.
/// </summary>
public class NoticeResponse_6003
{
    public int id;
    public int type;
    public string content;
    public int etime;
    public NoticeInfoData info;
}
