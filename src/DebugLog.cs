/// <summary>
/// 按类型写日志
/// </summary>
public static class DebugLog
{
    public static void WriteLog(FlagsLogType type, string message)
    {
        // Error and Warning go to the matching Debuger level; every other FlagsLogType value falls
        // through to plain Log.
        switch (type)
        {
            case FlagsLogType.Error:
                Debuger.LogError(message);
                break;
            case FlagsLogType.Warning:
                Debuger.LogWarning(message);
                break;
            default:
                Debuger.Log(message);
                break;
        }
    }
}
