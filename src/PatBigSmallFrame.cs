/*
 * Runs the guess-big-or-small double-up screen shown after a theme win, for the Normal and Mary
 * theme types. Active records the theme type, and InitData loads the amount at stake from that
 * theme's data. Clicking a box stores the side in isLeft and asks OneThemeController for a result,
 * which comes back through PatBigSmallResult. A correct guess doubles the stake, animates the gain
 * and re-enables the boxes after two seconds. A wrong guess deducts the theme's win from the
 * player's gold and closes the frame after two seconds; the collect button sends the award
 * request, and at most five guesses are taken.
 */
using System;
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// 猜大小主界面功能类
/// </summary>
public class PatBigSmallFrame : BaseFrame
{
    /// <summary>
    /// Fetched in Init and used for both the guess request and the award request.
    /// </summary>
    private OneThemeController _controller;

    /// <summary>
    /// 猜大小次数
    /// </summary> 
    private int patNumber;
    /// <summary>
    /// 猜对次数
    /// </summary>
    private int winNumber;
    /// <summary>
    /// 保存上次猜大小结果（是否猜对）
    /// </summary>
    private bool lastWinState;

    /// <summary>
    /// 此次开奖金额
    /// </summary>
    private ulong CurrentLotteryMoney;

    /// <summary>
    /// Set in Active; InitData, InitControl, DeActive and the loss path all branch on it, handling
    /// only Normal and Mary.
    /// </summary>
    private EThemeType themeType;

    /// <summary>
    /// Side of the last click; the controller request carries no side, so PatBigSmallResult reads
    /// this to pick which box to open or mark wrong.
    /// </summary>
    private bool isLeft = true;

    /// <summary>
    /// Holds the two-second re-enable timer after a win so DeActive can cancel it.
    /// </summary>
    private vp_Timer.Handle handle = new vp_Timer.Handle();
    /// <summary>
    /// Drives the count-up animation and supplies the iteration counts its formula uses.
    /// </summary>
    private vp_Timer.Handle winEffTimerHandle = new vp_Timer.Handle();

    //--------------------------------------------------

    public PatBigSmallFrame()
        : base(FrameID.PatBigSmall, "Game/PatBigSmallUI", false, true)
    {

    }

    private PatBigSmallUI ui
    {
        get
        {
            // Looked up on every access and null once the frame object is gone, which the count-up
            // callback checks.
            return FrameObj ? FrameObj.GetComponent<PatBigSmallUI>() : null;
        }
    }

    public override void Refresh()
    {
        this.InitData();
    }

    public override void Active()
    {
        // Stored before base.Active, as later steps such as InitControl and InitData branch on it.
        this.themeType = ThemeDataPool.GetThemeType(ThemeDataPool.CurrentThemeId);

        base.Active();
    }

    public override void Init()
    {
        //设置开奖及奖金底部条父亲面板
        UIFrameUtil.GetFrame<TopBarFrame>(FrameID.TopBar).PrentFrameID = FrameID.PatBigSmall;

        // Cached here because the click handlers below call it.
        this._controller = AppPool.GetController<OneThemeController>();

        UIEventListener.Get(ui.leftBox).onClick = delegate(GameObject go)
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            this.isLeft = true;
            this.RequestPatBigSmall();
        };
        UIEventListener.Get(ui.rightBox).onClick = delegate(GameObject go)
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            this.isLeft = false;
            this.RequestPatBigSmall();
        };
        //获取猜大小奖金
        UIEventListener.Get(this.ui.btnGetMoney.gameObject).onClick = delegate(GameObject go)
        {
            this._controller.RequestPatBigSmallAward();
        };

        //猜大小的赢了奖金的得分效果
        ui.labWinMoneyEff.gameObject.SetActive(false);

        base.Init();
    }

    public override void InitLang()
    {
        SetLabelValue(ui.TitleTop, AppPool.Lang.PatBigSmall_Title_Top);
        SetLabelValue(ui.TitleBetMoney, AppPool.Lang.PatBigSmall_Title_BetMoney);
        SetLabelValue(ui.TitleWinMoney, AppPool.Lang.PatBigSmall_Title_WinMoney);
        SetLabelValue(ui.TitleGetMoney, AppPool.Lang.Comm_Button_GetMoney);
    }

    public override void InitControl()
    {
        if (this.themeType == EThemeType.Normal)
        {
            ui.Background.mainTexture = ThemeResources.GetBackground();
        }

        // Collect stays disabled until the first correct guess.
        ui.btnGetMoney.isEnabled = false;
    }

    public override void DeActive()
    {
        //通知礼金中心刷新用户活动信息
        AppPool.GetController<ActivityController>().ThemeActivityRankRefresh();
        // Hands the top bar back to the theme screen, undoing the parent set in Init.
        UIFrameUtil.GetFrame<TopBarFrame>(FrameID.TopBar).PrentFrameID = FrameID.OneTheme;
        // Any other theme type returns here, so the timer cancel, counter reset, icon reset and
        // base.DeActive are all skipped.
        switch (this.themeType)
        {
            case EThemeType.Normal:
                UIFrameUtil.GetFrame<OneThemeFrame>(FrameID.OneTheme).ContinueAutoSpin();
                UIFrameUtil.GetFrame<ThemeFrame>(FrameID.Theme).SetBetAgainButtonEnabled(false);
                break;
            case EThemeType.Mary:
                UIFrameUtil.GetFrame<MaryGameFrame>(FrameID.MaryGame).ContinueAutoSpin();
                UIFrameUtil.GetFrame<MaryGameFrame>(FrameID.MaryGame).SetBetAgainButtonEnabled(false);
                UIFrameUtil.GetFrame<MaryGameFrame>(FrameID.MaryGame).SetSetpAudio();
                break;
            default:
                return;
        }

        // Stops a pending re-enable so the boxes are not turned back on after the frame closes.
        this.handle.Cancel();

        this.ClearData();
        this.ResetWinIcon();
        base.DeActive();
    }

    private void InitData()
    {
        // Both handled cases overwrite this; for any other theme type the method returns before
        // the labels are updated.
        this.CurrentLotteryMoney = ThemeDataPool.betOtherInfo.prizeTotal;

        switch (this.themeType)
        {
            case EThemeType.Normal:
                this.CurrentLotteryMoney = ThemeDataPool.betOtherInfo.prizeTotal;
                break;
            case EThemeType.Mary:
                this.CurrentLotteryMoney = MaryGameDataPool.RollResultWinMoney;
                break;
            default:
                return;
        }

        ui.lblCurrMoney.SetValue(CurrentLotteryMoney, ELabelMoneyType.Money, 6);
        // Shows what a correct guess would pay, e.g. 100 at stake shows 200.
        ui.lblGetMoney.SetValue(CurrentLotteryMoney * 2, ELabelMoneyType.Money, 6);
    }

    private void ClearData()
    {
        this.patNumber = 0;
        this.winNumber = 0;
    }

    /// <summary>
    /// 当显示猜中图标，需要有闪动效果
    /// </summary>
    private void EchoWinIcon()
    {
        // Indexes by winNumber - 1, so winNumber must be at least 1; with 3 wins the third icon
        // gets "03", replacing the "03-1" set by ResetWinIcon.
        this.ui.arrImgWinNum[this.winNumber - 1].spriteName = this.winNumber.ToString("00");

        var tarWin = this.ui.arrImgWinNum[this.winNumber - 1].gameObject;

        // Pop effect: scale to 1.4 over 0.3s, down to 0.8 over 0.14s, back to 1 over 0.08s, 0.52s
        // in all.
        Sequence s = new Sequence(new SequenceParms());
        s.Append(HOTween.To(tarWin.transform, 0.3f, new TweenParms().Prop("localScale", new Vector3(1.4f, 1.4f, 1.4f))));
        s.Append(HOTween.To(tarWin.transform, 0.14f, new TweenParms().Prop("localScale", new Vector3(0.8f, 0.8f, 0.8f))));
        s.Append(HOTween.To(tarWin.transform, 0.08f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f))));
        s.Play();
    }

    private void ResetWinIcon()
    {
        string spriteName = string.Empty;
        for (int i = 0; i < this.ui.arrImgWinNum.Length; i++)
        {
            // Slot i = 0 gets "01-1", the unlit sprite; EchoWinIcon later drops the suffix for won
            // slots.
            spriteName = (i + 1).ToString("00") + "-1";
            this.ui.arrImgWinNum[i].spriteName = spriteName;
        }
    }

    public void Return()
    {
        DeActive();
    }

    private void SetPatButtonEnabled(Boolean isEnabled)
    {
        // Colliders are toggled so clicks are blocked while a request is pending.
        this.ui.leftBox.GetComponent<BoxCollider>().enabled = isEnabled;
        this.ui.rightBox.GetComponent<BoxCollider>().enabled = isEnabled;

        if (isEnabled)
        {
            this.ui.leftBox.SetActive(true);
            this.ui.rightBox.SetActive(true);
            this.ui.leftOpen.SetActive(false);
            this.ui.rightOpen.SetActive(false);
            this.ui.leftError.SetActive(false);
            this.ui.rightError.SetActive(false);

            ui.twLeftBoxFlash.duration = 0.5f;
            ui.taRightBoxFlash.duration = 0.5f;

            ui.twLeftBoxFlash.ResetToBeginning();
            ui.taRightBoxFlash.ResetToBeginning();

            ui.twLeftBoxFlash.gameObject.SetActive(true);
            ui.taRightBoxFlash.gameObject.SetActive(true);
        }
        else
        {
            // On disable, the chosen box's flash speeds up to 0.1s and the other box's flash is
            // hidden; enabling restores both at 0.5s.
            if (isLeft)
            {
                ui.twLeftBoxFlash.duration = 0.1f;
                ui.taRightBoxFlash.gameObject.SetActive(false);
            }
            else
            {
                ui.taRightBoxFlash.duration = 0.1f;
                ui.twLeftBoxFlash.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 发送猜大小请求
    /// </summary>
    private void RequestPatBigSmall()
    {
        // patNumber counts results received, so after the fifth result further clicks only show
        // the limit message; ClearData resets it in DeActive.
        if (this.patNumber >= 5)
        {
            MsgBox.Show(AppPool.Lang.PatBigSmall_Error_MaxNum, UIWidget.Pivot.Center);
            return;
        }

        // Boxes are disabled before sending so no second guess goes out until the result arrives.
        this.SetPatButtonEnabled(false);
        this._controller.RequestPatBigSmall();
    }

    /// <summary>
    /// 猜大小结果
    /// </summary>
    /// <param name="prize">金额</param>
    /// <param name="winCount">猜对次数</param>
    public void PatBigSmallResult(ulong prize, int winCount)
    {
        if (isLeft)
        {
            this.ui.leftBox.SetActive(false);
        }
        else
        {
            this.ui.rightBox.SetActive(false);
        }

        // The caller's count replaces the local one rather than being incremented here.
        this.winNumber = winCount;
        this.patNumber++;

        // Any nonzero prize counts as a win; the amount itself is not used further.
        if (prize == 0)
        {
            this.lastWinState = false;
        }
        else
        {
            this.lastWinState = true;
        }

        //猜对
        if (this.lastWinState)
        {
            AudioHelper.PlayEffectAudio(EAudioEffect.Correct);

            EchoWinIcon();

            this.ui.btnGetMoney.isEnabled = true;

            //猜对后得分效果
            var startMoney = CurrentLotteryMoney;
            ui.labWinMoneyEff.gameObject.SetActive(true);
            ui.labWinMoneyEff.text = StaticExpansion.ToMoney(startMoney);
            // After 0.1s, runs 50 times 0.01s apart, stepping the label from the old stake toward
            // double.
            vp_Timer.In(0.1f, () =>
            {
                if (ui == null) return;

                // Step n = IterationsTotal - IterationsLeft + 1; with startMoney 100 and 50
                // iterations, n = 1 gives 100 + 100/50 = 102 and n = 50 gives 200.
                ulong currMoney = startMoney + (ulong)((winEffTimerHandle.IterationsTotal - winEffTimerHandle.IterationsLeft + 1)
                    * (long)((startMoney * 2) - startMoney)) / (ulong)winEffTimerHandle.IterationsTotal;


                // Caps the display at double the start amount.
                if (currMoney > startMoney * 2)
                {
                    currMoney = startMoney * 2;
                }

                ui.labWinMoneyEff.text = StaticExpansion.ToMoney(currMoney);

            }, 50, 0.01f, winEffTimerHandle);

            //下次玩的金额翻倍
            this.CurrentLotteryMoney *= 2;
            // The stake was doubled just above, so 100 becomes 200 at stake and 400 shown as the
            // next payout.
            ui.lblCurrMoney.SetValue(CurrentLotteryMoney, ELabelMoneyType.Money, 6);
            ui.lblGetMoney.SetValue(CurrentLotteryMoney * 2, ELabelMoneyType.Money, 6);

            // On the fifth win the money panels are hidden and the all-win effect is shown.
            if (this.winNumber == 5)
            {
                this.ui.allWinEffect.SetActive(true);
                ui.lblCurrMoney.transform.parent.gameObject.SetActive(false);
                ui.lblGetMoney.transform.parent.gameObject.SetActive(false);
            }

            if (isLeft)
            {
                this.ui.leftOpen.SetActive(true);
                // Boxes come back after 2s through handle, which DeActive cancels if the frame
                // closes first.
                vp_Timer.In(2f, () =>
                {
                    this.SetPatButtonEnabled(true);
                }, handle);
            }
            else
            {
                this.ui.rightOpen.SetActive(true);
                vp_Timer.In(2f, () =>
                {
                    this.SetPatButtonEnabled(true);
                }, handle);
            }
        }
        else
        {
            AudioHelper.PlayEffectAudio(EAudioEffect.Wrong);

            // Collect is turned off again after a wrong guess.
            this.ui.btnGetMoney.isEnabled = false;

            if (isLeft)
            {
                this.ui.leftError.SetActive(true);
            }
            else
            {
                this.ui.rightError.SetActive(true);
            }

            switch (this.themeType)
            {
                case EThemeType.Normal:
                    // Deducts the theme's original win, not the doubled stake, before the
                    // displayed money is refreshed below.
                    AppPool.MData.Gold1 -= ThemeDataPool.betOtherInfo.prizeTotal;
                    break;
                case EThemeType.Mary:
                    AppPool.MData.Gold1 -= MaryGameDataPool.RollResultWinMoney;
                    break;
                default:
                    return;
            }

            AppPool.GetController<LobbyController>().UpdateMoney(false, false, false);

            // Passed a null handle, so DeActive's cancel does not reach this close timer.
            vp_Timer.In(2f, () =>
            {
                //关闭UI
                this.DeActive();

            }, null);
        }
    }
}
