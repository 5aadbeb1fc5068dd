/// <summary>
/// 音效
/// </summary>
public enum EAudioEffect
{
    /// <summary>
    /// None comes first, so it is 0 and the default value of an EAudioEffect field.
    /// </summary>
    None,
    Jackspot,
    Bwsw,
    Tingdong,
    Dspinsound,
    Correct,
    Wrong,
    Spining,
    Bgsc,
    BnSc,
    InsertCoins
}
