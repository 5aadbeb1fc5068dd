/// <summary>
/// Response 5021 with a gold amount and a heapBreak value.
/// </summary>
public class PiggyBankeMoneyResponse_5021
{
    public int gold;
    public int heapBreak;
}
