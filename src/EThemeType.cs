/// <summary>
/// ThemeConfig.Type.
/// </summary>
public enum EThemeType
{
    Normal = 0,
    Mary = 1
}
