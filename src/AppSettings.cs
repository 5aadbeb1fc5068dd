using System;
using System.Collections.Generic;

/// <summary>
/// 应用参数
/// </summary>
public static class AppSettings
{
    /// <summary>
    /// 请求签名密钥(环境变量GAME_HTTP_KEY), 与服务器一致
    /// </summary>
    public static string HttpKey = Environment.GetEnvironmentVariable("GAME_HTTP_KEY") ?? "local-dev-key";

    /// <summary>
    /// 每列初始格子数
    /// </summary>
    public static int InitColumnCellNumber = 3;

    /// <summary>
    /// 小游戏倍数对应显示的图标
    /// </summary>
    public static Dictionary<int, SymbolType[]> DicSmallGameMultiple = new Dictionary<int, SymbolType[]>()
    {
        { 1, new SymbolType[] { SymbolType.S01 } },
        { 2, new SymbolType[] { SymbolType.S02 } },
        { 3, new SymbolType[] { SymbolType.S03 } },
        { 4, new SymbolType[] { SymbolType.S04 } },
        { 5, new SymbolType[] { SymbolType.WD } }
    };
}
