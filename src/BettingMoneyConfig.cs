/// <summary>
/// One row of the stake ladder: the normal stake, the stakes of the three contest zones and of the
/// Mary game (0 ends a list).
/// </summary>
public class BettingMoneyConfig : IObject
{
    public int Id;
    public int MoneyLevel;
    public int PrimaryZone;
    public int MiddleZone;
    public int AdvancedZone;
    public int MaryGame;

    public int UniqueID
    {
        get { return Id; }
    }
}
