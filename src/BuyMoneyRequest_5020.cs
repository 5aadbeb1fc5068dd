/// <summary>
/// Request body for message 5020, carrying the player's role name and id.
/// </summary>
public class BuyMoneyRequest_5020
{
    public string roleName;
    public int roleId;
}
