/// <summary>
/// 连接断开原因
/// </summary>
public enum EScoketCloseType
{
    Close,
    OffLine,
    BanAccount,
    Kill,
    VersionUpdate,
    Error
}
