/// <summary>
/// Currency: the type of goods, pay_type of the buy log, and the 1/2 of wheel and ranking prizes.
/// </summary>
public enum EMoneyType
{
    Money = 1,
    Diamond = 2
}
