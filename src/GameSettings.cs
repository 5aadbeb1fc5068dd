/*
 * Holds global client settings as mutable static fields. ServerURL comes from the GAME_SERVER
 * environment variable, with a local default, and must be set before other code reads the derived
 * URLs. The version and asset URLs are rebuilt from it on every read. The platform, game and
 * socket URLs use the first server line when its value is non-null and otherwise fall back to
 * paths under ServerURL, so changing ServerURL or ServerLineConfig[0] takes effect at once.
 */
using System;

/// <summary>
/// 游戏设置: 服务器地址, 资源地址, 版本
/// </summary>
public static class GameSettings
{
    /// <summary>
    /// 服务器根地址, 默认为本机的服务器(环境变量GAME_SERVER), 宿主程序可在Main启动前赋值
    /// </summary>
    public static string ServerURL = Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://127.0.0.1:18080/";

    /// <summary>
    /// 版本检测地址
    /// </summary>
    public static string VersionCheckURL
    {
        get { return ServerURL + "version"; }
    }

    /// <summary>
    /// 服务器线路, 版本检测(1001)写入[0]
    /// </summary>
    public static ServerLine[] ServerLineConfig = new ServerLine[] { new ServerLine() };

    public static string PlatformVerifyURL
    {
        // Reads element 0, so ServerLineConfig must keep at least one entry or this throws.
        get { return ServerLineConfig[0].PlatformVerifyURL ?? ServerURL + "platform"; }
    }

    public static string GeameWebServerURL
    {
        get { return ServerLineConfig[0].GeameWebServerURL ?? ServerURL + "game"; }
    }

    public static string WebScocketURL
    {
        get { return ServerLineConfig[0].WebScocketURL ?? "ws" + ServerURL.Substring(4) + "ws"; }
    }

    /// <summary>
    /// 资源地址(服务器把assets/映射到Assets/Bundles/)
    /// </summary>
    public static string AssetURL
    {
        get { return ServerURL + "assets/"; }
    }

    public static string Version = "1.0.0";

    /// <summary>
    /// 客户端版本, 与版本检测返回的clientVersion比较
    /// </summary>
    public static string ClientVersion = "1.0.0";

    public static bool isWWWLoadRes = true;

    public static bool IsVersionCheck = true;

    public static bool IsCloseLogin = false;

    public static ELoginPlatform LoginPlatform = ELoginPlatform.cy;

    public static EGameVersionType GameVersionType = EGameVersionType.TW;

    public static int WebUpdateAllResCode = 1;

    public static string WebUpdateAllRes = string.Empty;

    /// <summary>
    /// 登录后预加载的资源: {路径, 大小权重}
    /// </summary>
    public static string[][] InitLoadingAssets = new string[][]
    {
        new string[] { "UI/Lobby/LobbyUI", "2" },
        new string[] { "UI/Lobby/TopBarUI", "1" }
    };
}
