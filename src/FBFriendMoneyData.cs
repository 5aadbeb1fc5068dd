/// <summary>
/// A Facebook user id paired with that player's game gold, as returned by 5022.
/// </summary>
public class FBFriendMoneyData
{
    public string uid;
    public ulong gold;
}
