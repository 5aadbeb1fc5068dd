/// <summary>
/// A marquee notice kept by NoticeDataPool: its text, end time and when it was last shown.
/// </summary>
public class NoticeData
{
    public int id;
    public string content;
    public int etime;
    public int lastShowTime;
}
