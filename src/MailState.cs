/// <summary>
/// Mail.status. A read award mail stays UnOpen until its award is taken.
/// </summary>
public enum MailState
{
    UnRead = 0,
    Read = 1,
    UnOpen = 1,
    HaveGet = 2
}
