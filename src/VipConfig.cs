/// <summary>
/// The award of VIP perk type (VipTypeConfig.id) at VIP level lev.
/// </summary>
public class VipConfig : IObject
{
    public int type;
    public int lev;
    public float award;

    public int UniqueID
    {
        get { return type * 100 + lev; }
    }
}
