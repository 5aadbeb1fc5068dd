/// <summary>
/// Google统计封装
/// </summary>
public static class GoogleAnalyticsHelper
{
    /// <summary>
    /// Stays null until Initilize runs, and every logging method below checks it, so calls made
    /// before then do nothing.
    /// </summary>
    private static GoogleAnalyticsV4 _gav4;
    private static string _version;

    public static void Initilize(GoogleAnalyticsV4 gav4, string version)
    {
        _gav4 = gav4;
        _version = version;
    }

    public static void StartSession()
    {
        if (_gav4 != null)
            _gav4.StartSession();
    }

    public static void LogScreen(string screen)
    {
        if (_gav4 != null)
            _gav4.LogScreen(screen);
    }

    /// <summary>
    /// 当前主题画面
    /// </summary>
    public static void LogScreenTheme()
    {
        // The screen name is the prefix plus the current theme id, for example "Theme_3".
        LogScreen("Theme_" + ThemeDataPool.CurrentThemeId);
    }

    /// <summary>
    /// 主题转动
    /// </summary>
    public static void LogSpin()
    {
        // Logs one event per spin, with the theme id as label and a fixed value of 1.
        if (_gav4 != null)
            _gav4.LogEvent("Theme", "Spin", ThemeDataPool.CurrentThemeId.ToString(), 1);
    }

    public static void LogException(string description, bool isFatal)
    {
        // Prefixes the version given to Initilize, so with "1.0.0" the text "timeout" is sent as
        // "1.0.0:timeout".
        if (_gav4 != null)
            _gav4.LogException(_version + ":" + description, isFatal);
    }
}
