/// <summary>
/// Stake cap per player level: stake × lines may not pass OpenMoney.
/// </summary>
public class BettingConfig : IObject
{
    public int Level;
    public int OpenMoney;

    public int UniqueID
    {
        get { return Level; }
    }
}
