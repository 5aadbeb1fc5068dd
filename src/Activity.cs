/// <summary>
/// Activity entry holding url and image strings.
/// </summary>
public class Activity
{
    public string url;
    public string image;
}
