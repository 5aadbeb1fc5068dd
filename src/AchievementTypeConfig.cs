/// <summary>
/// Achievement category config row, keyed by type through UniqueID.
/// </summary>
public class AchievementTypeConfig : IObject
{
    public int type;
    public int sort;
    public string name;
    public string icon;
    public bool isSymbol;

    public int UniqueID
    {
        get { return type; }
    }
}
