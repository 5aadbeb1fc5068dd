/*
 * Runs the lobby store for buying money. Activating it requests the purchase list and hides the
 * lobby effect, Refresh rebuilds one BuyMoneyItem row per entry in
 * BuyMoneyDataPool.buyMoneyItemList, and RefreshActivity fills the separate activity offer banner.
 * Init lowers the UI layer of the OneTheme and TopBar frames, and DeActive restores it, so the two
 * calls work as a pair. While the banner is live, Update calls UpdateLeftTime about once a second
 * until the pool gives no time string, which hides the banner and stops the countdown.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuyMoneyFrame : BaseFrame
{
    /// <summary>
    /// Rows created by Refresh, kept so the next Refresh can destroy them before building new ones.
    /// </summary>
    private List<BuyMoneyItem> _listItem = new List<BuyMoneyItem>();

    public BuyMoneyFrame()
        : base(FrameID.BuyMoney, "Lobby/BuyMoneyUI", false, true)
    {

    }

    /// <summary>
    /// Null while the frame object is not loaded; Refresh checks it before touching any widget.
    /// </summary>
    private BuyMoneyUI ui { get { return base.FrameObj ? base.FrameObj.GetComponent<BuyMoneyUI>() : null; } }

    public override void Active()
    {
        AppPool.GetController<LobbyController>().RequestBuyMoneyList();
        AppPool.GetController<LobbyController>().IsShowLobbyEffect(false);
        base.Active();
    }

    public override void Init()
    {
        UIFrameUtil.GetFrame<OneThemeFrame>(FrameID.OneTheme).SetUILayer(false);
        UIFrameUtil.GetFrame<TopBarFrame>(FrameID.TopBar).SetUILayer(false);
        base.Init();
    }

    public override void DeActive()
    {
        UIFrameUtil.GetFrame<OneThemeFrame>(FrameID.OneTheme).SetUILayer(true);
        UIFrameUtil.GetFrame<TopBarFrame>(FrameID.TopBar).SetUILayer(true);
        this._listItem.Clear();
        AppPool.GetController<LobbyController>().IsShowLobbyEffect(true);
        base.DeActive();
    }

    public override void Refresh()
    {
        if (this.ui)
        {
            // Old rows are destroyed at once rather than at frame end, so the grid does not still
            // count them when Reposition lays out the new rows.
            foreach (BuyMoneyItem item in this._listItem)
            {
                GameObject.DestroyImmediate(item.gameObject);
            }
            this._listItem.Clear();

            if (BuyMoneyDataPool.buyMoneyItemList != null)
            {
                int index = 0;
                // index counts from 0 in list order, and BuyMoneyItem shows its top badge only for
                // index 0.
                foreach (BuyMoneyItemData data in BuyMoneyDataPool.buyMoneyItemList)
                {
                    BuyMoneyItem item = GameObject.Instantiate(this.ui.buyMoneyItemPrefab);
                    item.Initialize(this.ui.listGrid.gameObject, data, index++);
                    this._listItem.Add(item);
                }
                // Layout and scroll reset run once, after every row has been added to the grid.
                this.ui.listGrid.Reposition();
                this.ui.scrollView.ResetPosition();
            }
            this.RefreshActivity();
        }
    }

    /// <summary>
    /// Expects the UI to be loaded; it is called from Refresh and from the delayed callback after
    /// an activity purchase.
    /// </summary>
    public void RefreshActivity()
    {
        if (BuyMoneyDataPool.buyMoneyActivity != null)
        {
            this.ui.goActivity.SetActive(true);
            this.ui.labActivityName.text = BuyMoneyDataPool.buyMoneyActivity.name;

            this.ui.labActivityMoney.text = BuyMoneyDataPool.buyMoneyActivity.gold.ToMoney();

            this.ui.labActivityZZL.gameObject.SetActive(false);
            if (BuyMoneyDataPool.buyMoneyActivity.zzlNum > 0)
            {
                this.ui.labActivityZZL.text = "+" + BuyMoneyDataPool.buyMoneyActivity.zzlNum;
                this.ui.labActivityZZL.gameObject.SetActive(true);
            }

            this.ui.tabMoney.Reposition();

            // With a purchase limit the button shows the remaining count and is disabled at zero,
            // e.g. limitCount 3 and lastCount 0 gives a disabled button.
            if (BuyMoneyDataPool.buyMoneyActivity.limitCount > 0)
            {
                this.ui.labBtnActivityBuy.text = string.Format(AppPool.Lang.BuyMoney_Title_BuyLeftNum, BuyMoneyDataPool.buyMoneyActivity.lastCount);
                this.ui.btnActivityBuy.isEnabled = BuyMoneyDataPool.buyMoneyActivity.lastCount > 0;
            }
            else
            {
                this.ui.labBtnActivityBuy.text = AppPool.Lang.Comm_Button_Buy;
            }
            this.UpdateLeftTime();
            // Starts the per-second countdown in Update; UpdateLeftTime clears it once the time
            // runs out.
            this._isUpdateTime = true;
        }
    }

    public override void InitControl()
    {
        UIEventListener.Get(this.ui.btnClose.gameObject).onClick = (go) =>
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            this.DeActive();
        };
        UIEventListener.Get(this.ui.btnActivityBuy.gameObject).onClick = (go) =>
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            // The activity button pays a fixed 5.99 and disables itself. lastPayIsActivity marks
            // the purchase as the activity one. Ten seconds later RefreshActivity reads the pool
            // again, which re-enables the button only for a limited offer that still has purchases
            // left.
            FacebookHelper.Pay(5.99f);
            this.ui.btnActivityBuy.isEnabled = false;
            BuyMoneyDataPool.lastPayIsActivity = true;
            vp_Timer.In(10f, () =>
            {
                if (this.ui) this.RefreshActivity();
            });
        };
    }

    public override void InitLang()
    {
    }

    public void UpdateLeftTime()
    {
        // A null or empty time means the activity has ended, so the banner is hidden and Update
        // stops calling this.
        string time = BuyMoneyDataPool.GetActivityTime();
        if (string.IsNullOrEmpty(time))
        {
            this.ui.goActivity.SetActive(false);
            this._isUpdateTime = false;
        }
        else
        {
            this.ui.labLeftTiem.text = string.Format(AppPool.Lang.BuyMoney_Title_LeftTiem, time);
        }
    }

    private float _timeCount = 0f;
    private bool _isUpdateTime = false;
    public override void Update()
    {
        if (this._isUpdateTime)
        {
            // The counter starts at 0, so the first frame already passes the check, e.g. 0.016
            // minus 1 gives -0.984. About one second of frames passes before it goes above zero
            // again, so the label refreshes roughly once a second.
            this._timeCount += Time.deltaTime;
            if (this._timeCount > 0)
            {
                this._timeCount -= 1;
                this.UpdateLeftTime();
            }
        }
    }
}
