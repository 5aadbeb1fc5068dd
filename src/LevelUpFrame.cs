/*
 * Builds the level-up window, with a title, a message about the wheel and close and share buttons.
 * The message depends on whether the current level is a multiple of five. Closing by either button
 * goes through DeActive, which opens the wheel window first when the level is a multiple of five
 * and wheel uses remain. InitControl also shows a one-time message box when a theme unlocks at
 * exactly this level.
 */
using System.Linq;

/// <summary>
/// 升级时的界面
/// </summary>
public class LevelUpFrame : BaseFrame
{
    public LevelUpFrame() : base(FrameID.LevelUp, "Windows/LevelUpUI", false, true)
    { }
    /// <summary>
    /// Returns null until the frame object has been loaded, which InitLang checks before it touches
    /// any label.
    /// </summary>
    LevelUpUI ui
    {
        get { return FrameObj ? FrameObj.GetComponent<LevelUpUI>() : null; }
    }

    public override void Active()
    {
        base.Active();
    }

    /// <summary>
    /// 触发转转轮界面
    /// </summary>
    public override void DeActive()
    {        
        // The wheel frame is activated before base.DeActive runs, so it opens as this window
        // closes.
        if (AppPool.GData.Level % 5 == 0 && WheelDataPool.LeftNum > 0)
        {
            UIFrameUtil.Active(FrameID.Wheel);
        }
        base.DeActive();
    }

    public override void InitControl()
    {
        UIEventListener.Get(ui.btnClose.gameObject).onClick = (go) =>
        {
            /// <summary>
            /// 触发音效
            /// </summary>
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            DeActive();
        };

        UIEventListener.Get(ui.btnShare.gameObject).onClick = (go) =>
        {
            ///<summary>
            /// 游戏分享 
            /// </summary>
            FacebookHelper.LevelUpShare(AppPool.GData.Level);
            DeActive();
        };

        // 刷新主题
        var themeCfgs = ConfigDataPool.Select<ThemeConfig>();
        // The break shows only one tip, even if several theme configs share this unlock level.
        foreach (var themeCfg in themeCfgs)
        {
            if (themeCfg.OpenMinLevel == AppPool.GData.Level)
            {
                MsgBox.Show(string.Format(AppPool.Lang.Theme_OpenTip), UIWidget.Pivot.Center);
                break;
            }
        }
    }

    public override void InitLang()
    {
        if (ui == null)
            return;

        SetLabelValue(ui.TitleLevelUp, AppPool.Lang.LeveUp_Title);
        // Level 0 also passes this check, because 0 % 5 == 0.
        if (AppPool.GData.Level % 5 == 0)
        {
            SetLabelValue(ui.labContent, string.Format(AppPool.Lang.LeveUp_HaveZZL, AppPool.GData.Level));
        }
        else
        {
            // This finds the next multiple of five: at level 7, 7 / 5 is 1, plus 1 is 2, times 5
            // gives 10.
            SetLabelValue(ui.labContent, string.Format(AppPool.Lang.LeveUp_NoZZL, (AppPool.GData.Level / 5 + 1) * 5));
        }

        SetLabelValue(ui.btnShare.GetComponentInChildren<UILabel>(), AppPool.Lang.Comm_Button_Share);
    }

}
