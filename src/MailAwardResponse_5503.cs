/// <summary>
/// Response with an integer id and GoldData amounts.
/// </summary>
public class MailAwardResponse_5503
{
    public int id;
    public GoldData gold;
}
