/// <summary>
/// 游戏版本(地区)
/// </summary>
public enum EGameVersionType
{
    TW,
    VN
}
