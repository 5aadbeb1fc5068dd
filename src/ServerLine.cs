/// <summary>
/// 一条服务器线路的地址, 未设置的地址取GameSettings的默认地址
/// </summary>
public class ServerLine
{
    public string PlatformVerifyURL;
    public string GeameWebServerURL;
    public string WebScocketURL;
}
