/// <summary>
/// Message 6007 that bundles user data with buy-money activity data.
/// </summary>
public class PayReturnResponse_6007
{
    public UserDataResponse_5003 user;
    public BuyMoneyActivity activity;
}
