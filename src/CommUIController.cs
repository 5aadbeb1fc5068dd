/*
 * Plays the sound that goes with a win level, then passes the request on to the WinEffectFrame it
 * looks up once at construction.
 */
using UnityEngine;

public class CommUIController : AbsController
{
    /// <summary>
    /// 赢钱特效 frame
    /// </summary>
    private WinEffectFrame winEff;

    public CommUIController()
        : base()
    {
        this.winEff = UIFrameUtil.GetFrame<WinEffectFrame>(FrameID.WinEffect);
    }

    /// <summary>
    /// 显示赢钱特效
    /// </summary>
    public void NoticeWinEffect(EWinEffectType type, FrameID gameFrame, System.Action showEvent = null)
    {
        // BigWin and SuperWin share one sound. Any type with no case here, such as Crazy, plays no
        // sound but is still forwarded.
        switch (type)
        {
            case EWinEffectType.JackpotWin:
                AudioHelper.PlayEffectAudio(EAudioEffect.Jackspot);
                break;
            case EWinEffectType.BigWin:
            case EWinEffectType.SuperWin:
                AudioHelper.PlayEffectAudio(EAudioEffect.Bwsw);
                break;
            case EWinEffectType.None:
                AudioHelper.PlayEffectAudio(EAudioEffect.Tingdong);
                break;
        }
        this.winEff.NoticeWinEffect(type, gameFrame, showEvent);
    }
}
