/// <summary>
/// Mail.type.
/// </summary>
public enum MailType
{
    System = 1,
    Award = 2
}
