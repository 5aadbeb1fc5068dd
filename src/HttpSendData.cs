using System;

/// <summary>
/// Record of one HTTP send: protocol number, payload, url, retry count and send time.
/// </summary>
public class HttpSendData
{
    public short protocol;
    public string data;
    public string url;
    public int retryNum;
    public DateTime sendTime;
}
