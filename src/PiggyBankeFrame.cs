/// <summary>
/// 存钱罐界面
/// </summary>
public class PiggyBankeFrame : BaseFrame
{
    public PiggyBankeFrame()
        : base(FrameID.PiggyBanke, "Windows/PiggyBankeUI", false, true)
    { }
    PiggyBankeUI ui
    {
        get { return FrameObj ? FrameObj.GetComponent<PiggyBankeUI>() : null; }
    }

    /// <summary>
    /// The server amount is requested first, and WindowsController.UpdatePiggyBank refreshes this
    /// frame only while it is active.
    /// </summary>
    public override void Active()
    {
        //请求存金罐累计金币
        AppPool.GetController<WindowsController>().RequestPiggyBankMoney();
        //设置主界面飞机尾巴、奖杯的特效关闭
        AppPool.GetController<LobbyController>().IsShowLobbyEffect(false);
        base.Active();
    }

    public override void DeActive()
    {
        // Turns back on the lobby effects that Active turned off.
        AppPool.GetController<LobbyController>().IsShowLobbyEffect(true);
        base.DeActive();
    }

    public override void Refresh()
    {
        if (ui)
        {
            ui.labMoney.text = BuyMoneyDataPool.PiggyBankeMoney.ToMoney();
            // A state of 1 disables buying and shows a total of 0, and any other state enables the
            // button and shows the formatted amount.
            ui.btnBuy.isEnabled = BuyMoneyDataPool.PiggyBankeState == 1 ? false : true;
            if (BuyMoneyDataPool.PiggyBankeState == 1)
            {
                ui.labMoney.text = "0";
            }
        }
    }
    public override void InitControl()
    {
        UIEventListener.Get(ui.btnClose.gameObject).onClick = (go) =>
        {
            //触发音效
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            DeActive();
        };

        UIEventListener.Get(ui.btnBuy.gameObject).onClick = (go) =>
        {
            // The price paid here matches the 2.99 shown on the button label.
            FacebookHelper.Pay(2.99f);
            // The button stays disabled until the Refresh ten seconds later, which enables it
            // again unless the state has become 1.
            ui.btnBuy.isEnabled = false;
            vp_Timer.In(10f, () => Refresh(), null);
        };
    }

    public override void InitLang()
    {
        if (ui == null)
            return;

        SetLabelValue(ui.TitlePiggy, AppPool.Lang.PiggyBanke_TitlePigg);
        SetLabelValue(ui.TitleTotalAward, AppPool.Lang.PiggyBanke_Title_TotalAward);
        SetLabelValue(ui.btnBuy.GetComponentInChildren<UILabel>(), string.Format(AppPool.Lang.PiggyBanke_Title_Cost, 2.99));
    }
}
