/*
 * Prompt shown before a download, with confirm and quit buttons: confirm only closes the prompt,
 * and quit exits the game. SetPromptMessage stores the text and activates the frame, and Refresh
 * shows the stored text in the info label.
 */
using UnityEngine;

/// <summary>
/// 下载前的提示(如非WiFi网络): 确定继续, 退出则退出游戏
/// </summary>
public class DownloadPromptFrame : BaseFrame
{
    private string message = string.Empty;

    public DownloadPromptFrame()
        : base(FrameID.DownloadPrompt, "VersionCheck/DownloadPromptUI", false, false)
    {
    }

    DownloadPromptUI ui
    {
        get { return FrameObj ? FrameObj.GetComponent<DownloadPromptUI>() : null; }
    }

    public void SetPromptMessage(string msg, NetworkReachability type)
    {
        message = msg;
        Active();
    }

    public override void InitControl()
    {
        ui.btnOkListener.onClick = go => DeActive();
        ui.btnQuitListener.onClick = go => AppPool.GetController<SystemController>().QuitGame();
    }

    public override void InitLang()
    {
        // Returns early while the frame object is not loaded, because ui is null then.
        if (ui == null)
            return;
        SetLabelValue(ui.btnOkListener.GetComponentInChildren<UILabel>(), AppPool.Lang.Comm_Button_Confirm);
        SetLabelValue(ui.btnQuitListener.GetComponentInChildren<UILabel>(), AppPool.Lang.Comm_Button_Exit);
    }

    public override void Refresh()
    {
        SetLabelValue(ui.lblInfoLabel, message);
    }
}
