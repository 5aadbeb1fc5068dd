/// <summary>
/// 场景切换状态
/// </summary>
public static class LevelHelper
{
    /// <summary>
    /// Shared scene-loading state: built-in load mode, empty level and child path, and a false
    /// active flag until other code sets them.
    /// </summary>
    public static LoadType LevelPathType = LoadType.BuiltIn;
    public static string LoadingLevel = string.Empty;
    public static string LoadingChildPath = string.Empty;
    public static bool LevelActiced = false;
}
