/// <summary>
/// Request message carrying two strings, os and mac.
/// </summary>
public class VersionRequest_1001
{
    public string os;
    public string mac;
}
