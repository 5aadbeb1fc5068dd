/*
 * Drives the betting panel of a slot theme screen: it holds the chosen stake index and line count,
 * checks them against the level or challenge cap, shows the results on the panel, and starts
 * spins. BettingMoney builds the stake list once per activation from config and the current
 * challenge type; checkLineMoney gates every stake or line change; EchoBettingData pushes the
 * result to the labels and to ThemeDataPool.TotalAmount. SpinBet checks whether a spin may start,
 * locks the controls through SetIsBet, starts the reels on the game frame and sends the request.
 * The controls stay locked until other code calls SetIsBet(true). In normal play the line count
 * and stake index are saved to PlayerPrefs and restored in Init.
 */
using UnityEngine;
using System.Collections.Generic;

//Theme界面
public class ThemeFrame : BaseFrame
{
    public ThemeFrame() : base(FrameID.Theme, "Game/Theme/", false, true) { }

    #region 变量

    /// <summary>
    /// Position in BettingMoney, not an amount; every stake and line check reads the array through
    /// this index.
    /// </summary>
    private int bettingMoneyIndex;
    /// <summary>
    /// Cached stake amount, always rebuilt from bettingMoneyIndex in EchoBettingData; this value is
    /// what SpinBet sends.
    /// </summary>
    private int bettingMoney;
    /// <summary>
    /// Number of paylines, kept between 1 and 9 by ChangeLine.
    /// </summary>
    private int lineNumber = 1;
    private OneThemeController _controller;
    private OneThemeFrame _gameFrame;
    /// <summary>
    /// 玩家赌值配置
    /// </summary>
    public int[] bettingMoneyConfig;
    /// <summary>
    /// Replaced in Init with the label's designer colour so the label can be restored after being
    /// greyed out.
    /// </summary>
    private Color defaultMaxSpinBKColor = Color.white;
    private Color defaultBetAgainBKColor = Color.white;

    /// <summary>
    /// In challenge mode this is the cap on stake × lines, taken from the last config row; it is
    /// not one of the stakes a player can pick.
    /// </summary>
    public int activityMaxBattinMoney;

    #endregion

    #region 属性

    public ThemeUI ui
    {
        get
        {
            return (FrameObj) ? FrameObj.GetComponent<ThemeUI>() : null;
        }
    }

    /// <summary>
    /// 自动转动次数.如果没有自动转动次数buff 走vip自动转动次数 如果没有vip次数 走保底逻辑。
    /// </summary>
    private int AutoSpinNum
    {
        get
        {
            // At least 20 even with no buff or VIP value; for example a buff of 0 and a VIP value
            // of 50 gives 50.
            return Mathf.Max(BufferDataPool.GetBuffValue(EBufferType.AutoSpin), VipDataPool.GetVipAutoSpin, 20);
        }        
    }

    public int[] BettingMoney
    {
        get
        {
            // Built once and reused until DeActive clears it, so the list matches the challenge
            // type at the time it is first read.
            if (null == bettingMoneyConfig)
            {
                var configs = ConfigDataPool.Select<BettingMoneyConfig>();
                if (ThemeActivityDataPool.challengeType == EThemeChallengeType.None)
                { 
                    bettingMoneyConfig = new int[configs.Count];
                    for (int i = 0; i < configs.Count; i++)
                    {
                        // Normal mode uses every row's MoneyLevel as a stake and keeps no separate
                        // cap.
                        bettingMoneyConfig[i] = configs[i].MoneyLevel;
                    }
                }
                else
                {
                    var list = new List<int> ();
                    int money = 0;
                    for (int i = 0; i < configs.Count;i++)
                    {
                        switch (ThemeActivityDataPool.challengeType)
                        { 
                            case EThemeChallengeType.Primary:
                                money = configs[i].PrimaryZone;
                                break;
                            case EThemeChallengeType.Middle:
                                money = configs[i].MiddleZone;
                                break;
                            case EThemeChallengeType.Advanced:
                                money = configs[i].AdvancedZone;
                                break;
                        }
                        // Rows with a zero value for this zone are skipped. If the last row is
                        // zero, activityMaxBattinMoney keeps its old value.
                        if (money == 0)
                        {
                            continue;
                        }
                        // For example, zone values [10, 20, 0, 500] give stakes [10, 20] and a cap
                        // of 500.
                        if (i == configs.Count - 1)
                        {
                            activityMaxBattinMoney = money;
                        }
                        else
                        {
                            list.Add(money);
                        }
                    }
                    bettingMoneyConfig = list.ToArray();
                }
            }
            return bettingMoneyConfig;
        }
    }

    #endregion

    #region 重载
    public override void Refresh()
    {
        // Clearing the cached name makes Name look up the theme again, in case the current theme
        // has changed.
        _name = null;
        UpdateWinMoney();
        EchoBettingData();
        AppPool.GetController<SystemController>().ShowHelp(2);
    }

    private string _name;
    public override string Name
    {
        get 
        {
            if (_name == null)
            {
                var theme = ConfigDataPool.Select<ThemeConfig>(ThemeDataPool.CurrentThemeId);
                // Worked out once per activation from the current theme's UI name; DeActive and
                // Refresh clear it.
                _name = base.Name + theme.ThemeUIName;
            }
            return _name;
        }
    }

    protected override bool IsShowLoadMask
    {
        get
        {
            return false;
        }
    }

    public override void Active()
    {
        // The listener is removed again in DeActive, so buff changes only reach the panel while it
        // is active.
        AppPool.AddListener("Common_BufferChange", bufferCheangeEvent, false);
        base.Active();
    }

    public override void DeActive()
    {
        AppPool.RemoveListener("Common_BufferChange", bufferCheangeEvent);
        _name = null;
        // Resets the panel so the next activation starts at stake index 0 with one line, and
        // rebuilds the stake list for the challenge type in force then.
        bettingMoneyConfig = null;
        bettingMoneyIndex = 0;
        bettingMoney = 0;
        lineNumber = 1;
        ThemeDataPool.TotalAmount = 0;
        base.DeActive();
    }

    private void bufferCheangeEvent(TriggerEventArgs args)
    {
        // The auto-spin title is only refreshed while the controls are enabled; during a spin it
        // shows the remaining count, which must not be overwritten.
        if(ui != null && ui.btnLadbrokes.isEnabled)
        SetLabelValue(ui.lblRollTitle, string.Format(AppPool.Lang.Theme_TurnNum, AutoSpinNum));
    }


    public override void Init()
    { 
        ui.imgFrame.mainTexture = ThemeResources.GetFrame();

        ThemeDataPool.AutoSpin = 0;

        // Read before any control is greyed, so SetIsBet and SetBetAgainButtonEnabled can put the
        // original colours back.
        defaultMaxSpinBKColor = ui.labMaxSpin.effectColor;
        defaultBetAgainBKColor = ui.labBetAgain.effectColor;

        _controller = AppPool.GetController<OneThemeController>();
        _gameFrame = UIFrameUtil.GetFrame<OneThemeFrame>(FrameID.OneTheme);

        UIFrameUtil.GetFrame<TopBarFrame>(FrameID.TopBar).PrentFrameID = FrameID.OneTheme;

        // Index is 0 on a fresh activation, so this starts at the lowest stake.
        bettingMoney = BettingMoney[bettingMoneyIndex];

        UIEventListener.Get(ui.btnShop.gameObject).onClick = delegate(GameObject go)
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            UIFrameUtil.Active(FrameID.Shop);
        };

        UIEventListener.Get(ui.btnAtuoRoll.gameObject).onClick = delegate(GameObject go)
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            // The same button starts and stops auto-spin. It stops when auto spins remain, or when
            // a manual spin is running with no auto count.
            if (ThemeDataPool.AutoSpin > 0 || (_gameFrame.isSpining && ThemeDataPool.AutoSpin == 0))
            {
                //关闭自动转动
                ThemeDataPool.AutoSpin = 0;
                //当前没有转动时才恢复按钮的可点击状态;否则只能当前轮播完成再恢复
                if (!_gameFrame.isSpining)
                {
                    SetIsBet(true);
                }
                else
                {
                    // While the reels turn the button is only greyed; the controls come back when
                    // the running spin finishes and other code calls SetIsBet(true).
                    ui.btnAtuoRoll.isEnabled = false;
                }
            }
            else 
            {
                ThemeDataPool.AutoSpin = AutoSpinNum;
                SpinBet();
            }
        };

        //押注大小管理
        UIEventListener.Get(ui.btnBettingAdd.gameObject).onClick = delegate(GameObject go)
        {
            AudioHelper.PlayButtonAudio(EAudioButton.Add);
            ChangeBatting(+1);
        };
        //押注大小管理
        UIEventListener.Get(ui.btnBettingSub.gameObject).onClick = delegate(GameObject go)
        {
            AudioHelper.PlayButtonAudio(EAudioButton.Decrease);
            ChangeBatting(-1);
        };

        UIEventListener.Get(ui.btnLineAdd.gameObject).onClick = delegate(GameObject go)
        {
            AudioHelper.PlayButtonAudio(EAudioButton.Add);
            ChangeLine(+1);
            // The line buttons wrap around between 9 and 1, so they never need to be disabled.
            WayLineMgr.ShowBatLineEffect(lineNumber);
        };
        UIEventListener.Get(ui.btnLineSub.gameObject).onClick = delegate(GameObject go)
        {
            AudioHelper.PlayButtonAudio(EAudioButton.Decrease);
            ChangeLine(-1);
            WayLineMgr.ShowBatLineEffect(lineNumber);
        };

        //"再来一次"按钮
        UIEventListener.Get(ui.btnBetAgain.gameObject).onClick = delegate(GameObject go)
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            UIFrameUtil.Active(FrameID.PatBigSmall);
        };

        UIEventListener.Get(ui.btnLadbrokes.gameObject).onClick = delegate(GameObject go)
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            UIFrameUtil.Active(FrameID.RuleExplain);
        };

        UIEventListener.Get(ui.btnMaxSpin.gameObject).onClick = delegate(GameObject go)
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            // isCheckMoney false means gold is ignored here, so only the level or challenge cap
            // limits the lines before SpinBet runs its own gold check.
            setMaxLine(false);
            SpinBet();
        };


        base.Init();

        if (ThemeActivityDataPool.challengeType == EThemeChallengeType.None)
        {
            // -1 means no saved value. Starting from one line, ChangeLine(saved - 1) lands on the
            // saved count if the cap still allows it.
            int maxLine = PlayerPrefs.GetInt("Bet_Line", -1);
            if (maxLine != -1)
            {
                ChangeLine(maxLine - 1);
            }
            else
            {
                setMaxLine(false);
            }
            int maxIndex = PlayerPrefs.GetInt("Bet_BetIndex", 0);
            // Climbs from the current index up to the saved index, stopping at the first stake
            // that breaks the level cap or the gold balance.
            setMaxBat(true, maxIndex);
        }
        else
        {
            // Challenge mode ignores saved values and uses as many lines as the challenge cap
            // allows at the lowest stake.
            setMaxLine(false);
        }
    }
    private void setMaxLine(bool isCheckMoney = true)
    {
        BettingConfig bcfg = GetBettingConfig();
        ulong goldMoney = isCheckMoney ? AppPool.MData.Gold1 : ulong.MaxValue;
        // Each step asks ChangeLine for the gap between i and the current line count, so an
        // accepted step sets lineNumber to i and a refused one ends the climb. For example, a
        // stake of 500 and 3000 gold stops at 6 lines, because 7 × 500 = 3500.
        for (int i = lineNumber; i <= 9; i++)
        {
            if ((ulong)( i * BettingMoney[bettingMoneyIndex]) <= goldMoney)
            {
                ChangeLine(i - lineNumber);
                if (lineNumber != i)
                {
                    break;
                }
            }
            else
            {
                break;
            }
        }
    }
    private void setMaxBat(bool isCheckMoney = true, int maxIndex = 999)
    {
        BettingConfig bcfg = GetBettingConfig();
        ulong goldMoney = isCheckMoney ? AppPool.MData.Gold1 : ulong.MaxValue;
        int maxBattingMoney = ThemeActivityDataPool.challengeType == EThemeChallengeType.None ? bcfg.OpenMoney : activityMaxBattinMoney;
        // maxIndex bounds the climb; the default of 999 means no bound beyond the array length.
        for (int i = bettingMoneyIndex; i < BettingMoney.Length && i <= maxIndex; i++)
        {
            // Checks the stake × lines total against the level's OpenMoney and against gold.
            // ChangeBatting then runs the check for the current mode.
            if (lineNumber * BettingMoney[i] <= bcfg.OpenMoney && (ulong)(lineNumber * BettingMoney[i]) <= goldMoney)
            {
                ChangeBatting(i - bettingMoneyIndex);
            }
            else
            {
                break;
            }
        }
    }

    public override void InitLang()
    { 
        if (ui == null)
            return;

        SetLabelValue(ui.lblRollTitle, string.Format(AppPool.Lang.Theme_TurnNum, AutoSpinNum));
        //标题 
        SetLabelValue(ui.TitleBetting, AppPool.Lang.Theme_Title_Bet);
        // 线数量
        SetLabelValue(ui.TitleBetLine, AppPool.Lang.Theme_Title_Line);
        SetLabelValue(ui.TitleTotal, AppPool.Lang.Theme_Title_BetTotalMoney);
        SetLabelValue(ui.TitleWin, AppPool.Lang.Theme_Title_WinMoney);

        SetLabelValue(ui.btnMaxSpin.GetComponentInChildren<UILabel>(), AppPool.Lang.Theme_Button_MaxLine);
        SetLabelValue(ui.btnBetAgain.GetComponentInChildren<UILabel>(), AppPool.Lang.Theme_Button_Guess);
    }
    
    #endregion

    #region 押注

    public void ProcessBetAgainButtonEnabled()
    {
        // Double-or-nothing needs all of these: no maxBn, no free spins left, no auto spins
        // queued, a prize above zero, and no IsWinJs state.
        bool enabled = (ThemeDataPool.betOtherInfo.maxBn <= 0) && AppPool.GData.Free <= 0 &&
            (ThemeDataPool.AutoSpin <= 0) && (ThemeDataPool.betOtherInfo.prizeTotal > 0) && !ThemeDataPool.IsWinJs();

        SetBetAgainButtonEnabled(enabled);
    }

    public override void InitControl()
    {
        // The double-or-nothing button starts greyed until ProcessBetAgainButtonEnabled finds a
        // prize.
        SetBetAgainButtonEnabled(false);
    }

    private void EchoBettingData()
    {
        // Every change goes through here, so the stake amount, the labels and the shared total
        // always agree. For example, 500 × 9 lines gives a total of 4500.
        bettingMoney = BettingMoney[bettingMoneyIndex];

        ui.lblBetting.text = CommonFunc.GetMoneyK(bettingMoney);
        ui.lblLineNumber.text = lineNumber.ToString();
        ThemeDataPool.TotalAmount = (ulong)(bettingMoney * lineNumber);
        ui.lblTotalAmount.SetValue(ThemeDataPool.TotalAmount);

        SetBettingLineBtnEnabled();
    }

    /// <summary>
    /// 设置投注线按钮Enabled
    /// </summary>
    private void SetBettingLineBtnEnabled()
    {
        // Stake buttons turn off at either end of the list because ChangeBatting clamps instead of
        // wrapping.
        ui.btnBettingAdd.isEnabled = (bettingMoneyIndex < BettingMoney.Length - 1);
        ui.btnBettingSub.isEnabled = (bettingMoneyIndex > 0);
        ui.btnLineAdd.isEnabled = true;
        ui.btnLineSub.isEnabled = true;
    }

    private void ChangeBatting(int addBatting)
    {
        // Clamping means pressing at either end re-checks and redraws the same index instead of
        // going out of range.
        int newBettingMoneyIndex = Mathf.Clamp(bettingMoneyIndex + addBatting, 0, BettingMoney.Length - 1);
        if (checkLineMoney(lineNumber, newBettingMoneyIndex))
        {
            bettingMoneyIndex = newBettingMoneyIndex;
            if (ThemeActivityDataPool.challengeType == EThemeChallengeType.None)
            {
                // Only normal-mode stakes are saved, so challenge stake indexes never overwrite
                // the value restored in Init.
                PlayerPrefs.SetInt("Bet_BetIndex", bettingMoneyIndex);
            }
            EchoBettingData();
        }
        
    }

    private void ChangeLine(int addLine)
    {
        int newLineNumber = lineNumber + addLine;
        // The line count wraps: 9 + 1 becomes 1 and 1 - 1 becomes 9.
        if (newLineNumber > 9)
        {
            newLineNumber = 1;
        }
        else if (newLineNumber < 1)
        {
            newLineNumber = 9;
        }

        // If the check fails, the line count is left unchanged and the player sees a message from
        // checkLineMoney.
        if (checkLineMoney(newLineNumber, bettingMoneyIndex))
        {
            lineNumber = newLineNumber;
            if (ThemeActivityDataPool.challengeType == EThemeChallengeType.None)
            {
                PlayerPrefs.SetInt("Bet_Line", newLineNumber);
            }
            EchoBettingData();
        }
       
    }

    /// <summary>
    /// 检查当前线的总押注是否超过当前等级最大开户价或活动押注上限
    /// </summary>
    /// <param name="line"></param>
    /// <param name="moneyIndex"></param>
    /// <returns></returns>
    private bool checkLineMoney(int line, int moneyIndex)
    {
        if (ThemeActivityDataPool.challengeType == EThemeChallengeType.None)
        {
            BettingConfig bcfg = GetBettingConfig();
            // For example, with OpenMoney 5000 a stake of 1000 on 6 lines totals 6000 and is
            // refused.
            if (line * BettingMoney[moneyIndex] > bcfg.OpenMoney)
            {
                MsgBox.Show(string.Format(AppPool.Lang.Theme_OpenMoneyLimit, bcfg.OpenMoney), UIWidget.Pivot.Left);
                return false;
            }
        }
        else
        {
            // In challenge mode the cap comes from the last config row kept in
            // activityMaxBattinMoney, not from the level.
            if (line * BettingMoney[moneyIndex] > activityMaxBattinMoney)
            {
                MsgBox.Show(string.Format(AppPool.Lang.Theme_ActivityMoneyLimit, activityMaxBattinMoney), UIWidget.Pivot.Left);
                return false;
            }
        }
        return true;
    }

    #endregion

    #region 中间图标滚动/停止处理

    public void UpdateWinMoney()
    {
        ui.lblWinMoney.SetValue(ThemeDataPool.betOtherInfo.prizeTotal);
    }

    public void SpinBet()
    {
        // Order of the checks: offline, already spinning, activity started, short of funds. Each
        // early return leaves the spin state untouched.
        if (AppPool.GetController<SystemController>().IsOffLine)
        {
            return;
        }
        if (_gameFrame.isSpining)
        {
            return;
        }
        // If this theme's activity has started while the player is in normal mode, the player is
        // sent back to the lobby instead of spinning.
        if (ThemeActivityDataPool.GetCurrActivityThemeId == ThemeDataPool.CurrentThemeId && ThemeActivityDataPool.GetState(ThemeActivityDataPool.FirstThemeData) != EThemeActivityState.NotStarted && ThemeActivityDataPool.challengeType == EThemeChallengeType.None)
        {
            MsgBox.Show(AppPool.Lang.Activity_Theme_Started, UIWidget.Pivot.Center);
            UIFrameUtil.DeActive(FrameID.OneTheme);
            UIFrameUtil.Active(FrameID.Lobby);
            return;
        }
        // Free spins skip the gold check. The first shortfall of the day opens the piggy bank, and
        // later ones offer the buy-money screen.
        if (AppPool.MData.Gold1 < ThemeDataPool.TotalAmount && AppPool.GData.Free == 0)
        {
            ThemeDataPool.AutoSpin = 0;
            if (BuyMoneyDataPool.IsToDayPopupPig)
            {
                Confirm.Show(AppPool.Lang.Theme_NoMoney, new EventDelegate(delegate()
                {
                    UIFrameUtil.Active(FrameID.BuyMoney);
                }), null, true, UIWidget.Pivot.Center, true, true);
            }
            else
            {
                UIFrameUtil.Active(FrameID.PiggyBanke);
                MsgBox.Show(AppPool.Lang.PiggyBanke_Title_NoMoneyTip, UIWidget.Pivot.Center);
                BuyMoneyDataPool.IsToDayPopupPig = true;
            }

            //按钮显示--
            SetIsBet(true);
            return;
        }

        AudioHelper.PlayEffectAudio(EAudioEffect.Spining);

        SetIsBet(false);
        SetBetAgainButtonEnabled(false);

        // Set before the request so a second click, or an auto-spin trigger, returns early at the
        // isSpining check.
        _gameFrame.isSpining = true;

        // Auto spins are only counted down when no free spins remain; free spins use their own
        // counter.
        if (AppPool.GData.Free == 0 && ThemeDataPool.AutoSpin > 0)
        {
            //自动
            ThemeDataPool.AutoSpin--;

            // After counting down from a positive value the count is at least 0, and the title
            // shows how many auto spins remain after this one.
            bool isAuto = ThemeDataPool.AutoSpin >= 0;
            if (isAuto)
            {
                ui.btnAtuoRoll.normalSprite = "btn_auto2";
                setAutoRollEffect(true);
                ui.lblRollTitle.text = string.Format(AppPool.Lang.Theme_StopNum, ThemeDataPool.AutoSpin);
            }
            else
            {
                ui.btnAtuoRoll.normalSprite = "btn_auto";
                setAutoRollEffect(false);
                ui.lblRollTitle.text = string.Format(AppPool.Lang.Theme_TurnNum, AutoSpinNum);
            }
        }

        // The win label is cleared while the reels turn; UpdateWinMoney shows the new prize later.
        ui.lblWinMoney.SetValue(0);

        //转动
        _gameFrame.Roll();

        //清空线
        WayLineMgr.LineNumber = lineNumber;
        // WayLineMgr gets the line count before old lines are cleared and the request is sent, so
        // results are drawn for the lines bet on.
        WayLineMgr.StopDrawLines();
        _controller.RequestSpinBet(lineNumber, bettingMoney);
        GoogleAnalyticsHelper.LogSpin();
    }

    private void setAutoRollEffect(bool isActive)
    {
        if (ui.autoRollEffect != null)
        {
            ui.autoRollEffect.SetActive(isActive);
        }
        else
        {
            // Falls back to the game frame's effect object when this panel's UI has none.
            _gameFrame.ui.autoRollEffect.SetActive(isActive);
        }
    }

    public void SetIsBet(bool isEnabled, bool isForce = false)
    {
        //免费转还有次数时， isenabled =true就不设置了
        if (isEnabled && AppPool.GData.Free > 0)
        {
            return;
        }
        //在自动转动中且免费转次数用完，且没有force强制时，不按普通逻辑设置btn交互效果
        if (AppPool.GData.Free == 0 && ThemeDataPool.AutoSpin > 0 && !isForce)
        {
            if (!isEnabled)
            {
                ui.btnAtuoRoll.isEnabled = true;
                ui.btnAtuoRoll.normalSprite = "btn_auto2";
                setAutoRollEffect(true);
                ui.lblRollTitle.text = string.Format(AppPool.Lang.Theme_StopNum, ThemeDataPool.AutoSpin);
            }
            else
            {
                return;
            }
        }
        else
        {
            ui.btnAtuoRoll.isEnabled = isEnabled;
        }

        if (isEnabled)
        {
            SetBettingLineBtnEnabled();
            // Restores the colour captured in Init and resets the auto button to its idle sprite
            // and title.
            ui.labMaxSpin.effectColor = defaultMaxSpinBKColor;
            ui.btnAtuoRoll.normalSprite = "btn_auto";
            setAutoRollEffect(false);
            ui.lblRollTitle.text = string.Format(AppPool.Lang.Theme_TurnNum, AutoSpinNum);
        }
        else
        {
            ui.labMaxSpin.effectColor = Color.gray;
            ui.btnBettingAdd.isEnabled = isEnabled;
            ui.btnBettingSub.isEnabled = isEnabled;
            ui.btnLineAdd.isEnabled = isEnabled;
            ui.btnLineSub.isEnabled = isEnabled;
        }
        // These buttons, the game frame's spin button and the top-bar return button always follow
        // isEnabled together.
        ui.btnMaxSpin.isEnabled = isEnabled;
        ui.btnLadbrokes.isEnabled = isEnabled;
        
        //spin按钮
        _gameFrame.ui.btnSpin.gameObject.SetActive(isEnabled);
        //设置topBar右上的Return按钮是否可点击
        UIFrameUtil.GetFrame<TopBarFrame>(FrameID.TopBar).BtnReturnEnabled(isEnabled);
    }

    public void SetBetAgainButtonEnabled(bool isEnabled)
    {
        // The label colour is changed along with the button so the disabled state also shows on
        // the text.
        ui.btnBetAgain.isEnabled = isEnabled;
        if (isEnabled)
        {
            ui.labBetAgain.effectColor = defaultBetAgainBKColor;
        }
        else
        {
            ui.labBetAgain.effectColor = Color.gray;
        }
    }

    #endregion
    /// <summary>
    /// 获取投注限制配置表
    /// </summary>
    /// <returns></returns>
    public BettingConfig GetBettingConfig()
    { 
        // The level is clamped to 1–100, so level 0 uses row 1 and any level above 100 uses row
        // 100.
        return ConfigDataPool.Select<BettingConfig>(Mathf.Clamp(AppPool.GData.Level, 1, 100));
    }
}
