/// <summary>
/// 特殊音效
/// </summary>
public enum EAudioSpecial
{
    None,
    Coinsmove
}
