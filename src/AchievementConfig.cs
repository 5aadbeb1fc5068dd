/// <summary>
/// Achievement config row, keyed by id through UniqueID for IObject.
/// </summary>
public class AchievementConfig : IObject
{
    public int id;
    public string name;
    public string icon;
    public long goal;
    public float labY;

    public int UniqueID
    {
        get { return id; }
    }
}
