/*
 * Progress frame with an info text and a progress bar. A text update opens the frame on first use
 * and refreshes it afterwards. A value update touches the bar only once the UI exists, and closing
 * the frame resets both values.
 */
using UnityEngine;

/// <summary>
/// 资源下载进度界面, 下载开始时打开, 下载结束时关闭
/// </summary>
public class VersionCheckFrame : BaseFrame
{
    private string info = string.Empty;
    private float progress;

    public VersionCheckFrame()
        : base(FrameID.VersionCheck, "VersionCheck/VersionCheckUI", false, false)
    {
    }

    VersionCheckUI ui
    {
        get { return FrameObj ? FrameObj.GetComponent<VersionCheckUI>() : null; }
    }

    public void ChangeProgressInfo(string txt)
    {
        info = txt;
        if (!Actived)
            Active();
        else
            Refresh();
    }

    public void ChangeProgressValue(float value)
    {
        // The value is kept so that Refresh can apply it again once the frame is built.
        progress = value;
        if (ui != null)
            ui.ProgressBar.value = progress;
    }

    public override void Refresh()
    {
        SetLabelValue(ui.InfoLabel, info);
        ui.ProgressBar.value = progress;
    }

    public override void DeActive()
    {
        info = string.Empty;
        progress = 0;
        base.DeActive();
    }
}
