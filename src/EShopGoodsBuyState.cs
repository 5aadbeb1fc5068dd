/// <summary>
/// Outcomes of buying shop goods: success first, then the specific kinds of failure.
/// </summary>
public enum EShopGoodsBuyState
{
    Succeed,
    Failure,
    NoInventory,
    NoMoney,
    Nonentity,
    SendEmailFailure,
    RestrictionBuy,
    NoInvalid
}
