/// <summary>
/// Response type with no fields, plus BottonBillData describing one entry's name, logos, url and
/// type.
/// </summary>
public class BottonBillResponse_5027
{
}

public class BottonBillData
{
    public string name;
    public string logo;
    public string billing_logo;
    public string url;
    public int type;
}
