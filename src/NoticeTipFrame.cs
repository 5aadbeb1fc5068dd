/// <summary>
/// 公告
/// </summary>
public class NoticeTipFrame : BaseFrame
{
    public NoticeTipFrame()
      : base(FrameID.NoticeTip, "Windows/NoticeTipUI", false, true)
    { }


    NoticeTipUI ui
    {
        get { return FrameObj ? FrameObj.GetComponent<NoticeTipUI>() : null; }
    }

    public override void Active()
    {
        // Without notice data the frame never activates, and Refresh depends on this because it
        // reads the notice content without a null check.
        if (NoticeDataPool.noticeTipData == null)
            return;

        base.Active();
    }

    public override void DeActive()
    {
        // Clearing the data on close means a later Active does nothing until new notice data is
        // set.
        NoticeDataPool.noticeTipData = null;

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

        UIEventListener.Get(ui.labNotice.gameObject).onClick = (go) =>
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            /// <summary>
            /// 打开链接
            /// </summary>
            CommonFunc.OpenURL(ui.labNotice.GetUrlAtPosition(UICamera.lastHit.point), FrameID.NoticeTip);
        };
    }

    public override void Refresh()
    {
        SetLabelValue(ui.labNotice, NoticeDataPool.noticeTipData.content);
    }

    public override void InitLang()
    {
        if (ui == null)
            return;

        SetLabelValue(ui.TitlBtnClose, AppPool.Lang.Comm_Button_Confirm);
    }
}
