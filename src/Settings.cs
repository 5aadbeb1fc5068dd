/// <summary>
/// 应用设置: 名称, 发布状态, 资源目录
/// </summary>
public static class Settings
{
    public static string AppName = "Game";

    public static PublishStatu EDITION = PublishStatu.Developer;

    /// <summary>
    /// 数据配置表目录
    /// </summary>
    public const string DATA_CONFIG = "Config/Data";

    /// <summary>
    /// 配置目录
    /// </summary>
    public const string CONFIG = "Config";

    /// <summary>
    /// 语言文件目录
    /// </summary>
    public const string LANG_CONFIG = "Config/Lang";

    /// <summary>
    /// 资源路径(内置资源按Resources路径加载)
    /// </summary>
    public static string GetResPath(string path)
    {
        return path;
    }
}
