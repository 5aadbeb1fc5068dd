/// <summary>
/// Response carrying a single unsigned gold1 amount.
/// </summary>
public class MaryGameOutMoneyResponse_7003
{
    public ulong gold1;
}
