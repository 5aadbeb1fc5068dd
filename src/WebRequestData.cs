/// <summary>
/// Outgoing envelope built by WSGameAction.Send: protocol, an always-empty action, server time, a
/// JSON payload and an MD5 sign.
/// </summary>
public class WebRequestData
{
    public WebRequestData()
    {

    }
    public short protocol { get; set; }

    public string action { get; set; }

    public long time { get; set; }

    public string data { get; set; }

    public string sign { get; set; }
}
