/// <summary>
/// 场景加载方式
/// </summary>
public enum LoadType
{
    BuiltIn,
    AssetBundle
}
