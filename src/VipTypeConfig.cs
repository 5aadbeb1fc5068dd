/// <summary>
/// A VIP perk: valType 1 shows award as "+x%", 2 as "x%", else as it is.
/// </summary>
public class VipTypeConfig : IObject
{
    public int id;
    public string name;
    public int valType;
    public int priority;
    public string explain = string.Empty;

    public int UniqueID
    {
        get { return id; }
    }
}
