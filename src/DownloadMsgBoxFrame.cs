/*
 * Download message box with two buttons: retry closes the box and refreshes the current level, and
 * quit exits the game. SetMessage stores the text before calling Active, so Refresh can put it
 * into the info label.
 */
using UnityEngine;

/// <summary>
/// 下载消息框: 重试则重新进入当前场景, 退出则退出游戏
/// </summary>
public class DownloadMsgBoxFrame : BaseFrame
{
    private string message = string.Empty;

    public DownloadMsgBoxFrame()
        : base(FrameID.DownloadMsgBox, "VersionCheck/DownloadMsgBoxUI", false, false)
    {
    }

    DownloadMsgBoxUI ui
    {
        get { return FrameObj ? FrameObj.GetComponent<DownloadMsgBoxUI>() : null; }
    }

    public void SetMessage(string msg)
    {
        message = msg;
        Active();
    }

    public override void InitControl()
    {
        ui.btnTryListener.onClick = go =>
        {
            DeActive();
            AppPool.CurrentLevel.Refresh();
        };
        ui.btnQuitListener.onClick = go => AppPool.GetController<SystemController>().QuitGame();
    }

    public override void InitLang()
    {
        // Captions are set only once the frame object is loaded, because ui is null before that.
        if (ui == null)
            return;
        SetLabelValue(ui.btnTryListener.GetComponentInChildren<UILabel>(), AppPool.Lang.Comm_Button_Confirm);
        SetLabelValue(ui.btnQuitListener.GetComponentInChildren<UILabel>(), AppPool.Lang.Comm_Button_Exit);
    }

    public override void Refresh()
    {
        SetLabelValue(ui.lblInfoLabel, message);
    }
}
