/// <summary>
/// One theme activity: type, point, stime, etime and activity image.
/// </summary>
public class ThemeActivityItemData
{
    public int type;
    public int point;
    public int stime;
    public int etime;
    public string activityImage;
}
