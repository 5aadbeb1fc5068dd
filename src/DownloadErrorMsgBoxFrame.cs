/*
 * Message box for download errors whose only button quits the game. SetErrorMessage stores the
 * text before calling Active, and Refresh copies that stored text into the info label; InitLang
 * sets the button caption only once the frame object exists.
 */
using UnityEngine;

/// <summary>
/// 下载错误框: 只能退出游戏
/// </summary>
public class DownloadErrorMsgBoxFrame : BaseFrame
{
    private string message = string.Empty;

    public DownloadErrorMsgBoxFrame()
        : base(FrameID.DownloadErrorMsgBox, "VersionCheck/DownloadErrorMsgBoxUI", false, false)
    {
    }

    DownloadErrorMsgBoxUI ui
    {
        get { return FrameObj ? FrameObj.GetComponent<DownloadErrorMsgBoxUI>() : null; }
    }

    public void SetErrorMessage(string msg)
    {
        message = msg;
        Active();
    }

    public override void InitControl()
    {
        ui.btnQuitListener.onClick = go => AppPool.GetController<SystemController>().QuitGame();
    }

    public override void InitLang()
    {
        if (ui == null)
            return;
        SetLabelValue(ui.btnQuitListener.GetComponentInChildren<UILabel>(), AppPool.Lang.Comm_Button_Exit);
    }

    public override void Refresh()
    {
        SetLabelValue(ui.lblInfoLabel, message);
    }
}
