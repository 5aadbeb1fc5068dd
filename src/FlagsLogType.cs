/// <summary>
/// 日志类型
/// </summary>
public enum FlagsLogType
{
    Log,
    Warning,
    Error
}
