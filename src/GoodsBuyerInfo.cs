/// <summary>
/// Plain record of first name, last name and email strings.
/// </summary>
public class GoodsBuyerInfo
{
    public string first_name;
    public string last_name;
    public string email;
}
