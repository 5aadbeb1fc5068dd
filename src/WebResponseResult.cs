/// <summary>
/// Incoming envelope: protocol, a result code where handlers treat 1 as success, a message and a
/// JSON payload string.
/// </summary>
public class WebResponseResult
{
    public WebResponseResult()
    {

    }

    public short protocol { get; set; }
    public short code { get; set; }
    public string msg { get; set; }
    public string data { get; set; }

}
