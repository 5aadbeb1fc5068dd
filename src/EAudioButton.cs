/// <summary>
/// 按钮音效
/// </summary>
public enum EAudioButton
{
    ButtonClick,
    Spin,
    Add,
    Decrease,
    DrawBar,
    MovieOnOff
}
