/// <summary>
/// 背景音乐
/// </summary>
public enum EAudioBGM
{
    /// <summary>
    /// None comes first, so it is 0 and the default value of an EAudioBGM field.
    /// </summary>
    None,
    Lobby,
    Theme,
    SmallGame,
    MaryTheme1,
    MaryTheme2,
    MaryTheme3,
    MaryTheme4
}
