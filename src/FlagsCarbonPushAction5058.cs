/// <summary>
/// 5058副本推送动作的标记
/// </summary>
public enum FlagsCarbonPushAction5058
{
}
