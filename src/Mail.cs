/// <summary>
/// Mail entry: integer id, status and type codes, and a date string.
/// </summary>
public class Mail
{
    public int email_id;
    public int status;
    public int type;
    public string date;
}
