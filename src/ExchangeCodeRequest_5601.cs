/// <summary>
/// Request 5601, which sends an exchange code in card for the given role.
/// </summary>
public class ExchangeCodeRequest_5601
{
    public string roleName;
    public int roleId;
    public string card;
}
