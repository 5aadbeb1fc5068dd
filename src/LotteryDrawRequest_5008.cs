/// <summary>
/// Draw request: role name and id with integer line and bet.
/// </summary>
public class LotteryDrawRequest_5008
{
    public string roleName;
    public int roleId;
    public int line;
    public int bet;
}
