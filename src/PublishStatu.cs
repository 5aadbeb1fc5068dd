/// <summary>
/// 发布状态
/// </summary>
public enum PublishStatu
{
    Developer
}
