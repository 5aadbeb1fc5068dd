/// <summary>
/// A slot theme: Type 0 is a reel theme (EThemeType), MiniGameName empty means the card small game.
/// </summary>
public class ThemeConfig : IObject
{
    public int ThemeId;
    public string ThemeName;
    public string ThemeIco;
    public string ThemeUIName;
    public string MiniGameName = string.Empty;
    public int Type;
    public int IsNew;
    public bool IsOpen;
    public int OpenMinLevel;
    public int Sort;

    public int UniqueID
    {
        get { return ThemeId; }
    }
}
