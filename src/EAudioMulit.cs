/// <summary>
/// 可叠加播放的音效
/// </summary>
public enum EAudioMulit
{
    Add
}
