/// <summary>
/// 本地保存的玩家设置
/// </summary>
public class CacheUserData
{
    public string LoginName = string.Empty;
    public string LoginPwd = string.Empty;
    /// <summary>
    /// Both toggles start on, so a new or unreadable cache enables audio and messages.
    /// </summary>
    public bool OnAudio = true;
    public bool OnMessage = true;
}
