/// <summary>
/// Response 5602 with telephone, fax, email, description, appraisal and fans text.
/// </summary>
public class SystemCustomerResponse_5602
{
    public string telephone;
    public string fax;
    public string email;
    public string description;
    public string appraisal;
    public string fans;
}
