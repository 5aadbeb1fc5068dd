/// <summary>
/// Mail details: id, status, content, image string and two unsigned amounts.
/// </summary>
public class MailContentResponse_5502
{
    public int id;
    public int status;
    public string content;
    public string image;
    public ulong gold1;
    public ulong gold2;
}
