/*
 * Screen frame for a five-column slot theme. Init wires the spin and diamond wheel controls and
 * the event listeners, and brings up the theme and rank frames; Refresh builds the columns. Each
 * bet then runs Roll to start the columns, RollBetResult to set their stop positions and
 * EchoResult to show the outcome, while RollBetErrorResult makes the next Roll skip once.
 * Free-spin notices and auto-spins go back through ThemeFrame.SpinBet on timers. A diamond
 * progress bar is set directly on open and animated toward its target in Update after a wheel
 * change event.
 */
using System;
using UnityEngine;

public class OneThemeFrame : BaseFrame 
{
    private OneThemeController _controller;
    private ThemeFrame _themeFrame;
    /// <summary>
    /// Set by RollBetErrorResult; the next Roll clears it and returns without spinning.
    /// </summary>
    private bool _isErrorResulat = false;
    /// <summary>
    /// Level-up animation flag read by Update: the bar fills to 1, wraps to 0, then moves to
    /// _expProgress.
    /// </summary>
    private bool _isLevelUp;
    private float _expProgress;
    /// <summary>
    /// True while Update is animating the diamond bar.
    /// </summary>
    private bool _isUpdateLvBar;
    /// <summary>
    /// The five columns built by InitGenegrateSlotData; those at index 2 and up receive expect
    /// effects.
    /// </summary>
    private readonly System.Collections.Generic.List<SlotColumn> lstSlotColumn = new System.Collections.Generic.List<SlotColumn>();
    public bool isSpining = false;
    /// <summary>
    /// Cancelled in DeActive so a pending free auto-spin does not fire after the frame closes.
    /// </summary>
    private vp_Timer.Handle autoFreeHandle = new vp_Timer.Handle();
    private vp_Timer.Handle winEffTimerHandle = new vp_Timer.Handle();

    public OneThemeFrame()
        : base(FrameID.OneTheme, "Game/OneThemeUI", false, true)
    {

    }

    /// <summary>
    /// Null when the frame object is gone, which is why the delayed callbacks check it.
    /// </summary>
    public OneThemeUI ui
    {
        get { return FrameObj ? FrameObj.GetComponent<OneThemeUI>() : null; }
    }

    public override void Refresh()
    {
        InitGenegrateSlotData();
    }

    /// <summary>
    /// Mirrors Init: closes the frames it opened, cancels the pending free spin, resets spin state
    /// and removes the two listeners Init added.
    /// </summary>
    public override void DeActive()
    {
        UIFrameUtil.DeActive(FrameID.ThemeActivityRank);
        UIFrameUtil.DeActive(FrameID.WinEffect);
        autoFreeHandle.Cancel();
        Clear();
        AppPool.RemoveListener("HTTP_REQUEST_TIMEOUT", TimeOut);
        AppPool.RemoveListener("Event_DiamondWheel_Change", UpdateDiamondWheel);
        _themeFrame.DeActive();
        base.DeActive();

    }

    /// <summary>
    /// Passes the layer change on to the win effect frame as well.
    /// </summary>
    public override void SetUILayer(bool isuilayer)
    {
        UIFrameUtil.GetFrame<WinEffectFrame>(FrameID.WinEffect).SetUILayer(isuilayer);
        base.SetUILayer(isuilayer);
    }

    public override void Init()
    {
      
        UIFrameUtil.GetFrame<ThemeActivityRankFrame>(FrameID.ThemeActivityRank).Active();
        _controller = AppPool.GetController<OneThemeController>();
        _themeFrame = UIFrameUtil.GetFrame<ThemeFrame>(FrameID.Theme);
        _themeFrame.Active();
        WayLineMgr.tsLineBox = ui.tsLineBox;
        UIEventListener.Get(ui.btnSpin.gameObject).onClick = delegate (GameObject go) {
            AudioHelper.PlayButtonAudio(EAudioButton.Spin);
            _themeFrame.SpinBet(); 
        };

        UIEventListener.Get(ui.DiamondWheel).onClick = delegate(GameObject go) {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            // With no wheel charge, the player gets a message instead of the wheel frame.
            if (WheelDataPool.zslNum == 0)
            {
                MsgBox.Show(AppPool.Lang.WheelDiamond_NotPower);
                return;
            }
            UIFrameUtil.Active(FrameID.DiamondWheel);
        };

        // Same handler for hover and press: true shows the explain tip and false hides it.
        UIEventListener.Get(ui.DiamondWheel).onHover = showWheelDiamondExplain;
        UIEventListener.Get(ui.DiamondWheel).onPress = showWheelDiamondExplain;
        // Called without arguments, so the bar is set at once rather than animated.
        UpdateDiamondWheel();

        AppPool.AddListener("HTTP_REQUEST_TIMEOUT", TimeOut);
        AppPool.AddListener("Event_DiamondWheel_Change", UpdateDiamondWheel);
        base.Init();
        UIFrameUtil.DeActive(FrameID.ThemeActivity);
        UIFrameUtil.DeActive(FrameID.Lobby);
        UIFrameUtil.DeActive(FrameID.FBFriend);
        UIFrameUtil.DeActive(FrameID.RoleMain);
        GoogleAnalyticsHelper.LogScreenTheme();
        UIFrameUtil.GetFrame<TopBarFrame>(FrameID.TopBar).PrentFrameID = FrameID.OneTheme;
    }

    private void showWheelDiamondExplain(GameObject go, bool isOver)
    {
        if (isOver)
        {
            // The format arguments are the charge count, the progress, and 30, the same value that
            // divides progress into the bar fill.
            TipText.Show(String.Format(AppPool.Lang.WheelDiamond_Explain, WheelDataPool.zslNum, WheelDataPool.DiamondProgress, 30),
            NGUIText.Alignment.Left, 0, 0, 0);
        }
        else
        {
            TipText.Hide();
        }
    }

    public override void InitControl()
    {
        ui.Background.mainTexture = ThemeResources.GetBackground();   
    }

    public override void InitLang()
    {
        if (ui == null)
        {
            return;
        }
        SetLabelValue(ui.TitleNoticeFreeNum, AppPool.Lang.Theme_Title_NoticeFreeNum);
        SetLabelValue(ui.TitleNoticeAddFree, AppPool.Lang.Theme_Title_NoticeAddFree);
    }

    /// <summary>
    /// With event data, the power effect shows at once, the bar update runs after 1 s, and the
    /// effect hides after 3.5 s; without data the bar updates immediately.
    /// </summary>
    public void UpdateDiamondWheel(TriggerEventArgs args = null)
    {
        if (args != null)
        {
            if (ui != null)
            {
                ui.addDiamondPoweEffect.gameObject.SetActive(true);
            }
         
            vp_Timer.In(1.0f, () =>
            {
                dimondWheelEffect(args);
            });

            vp_Timer.In(3.5f, () =>
            {
                if (ui != null)
                {
                    ui.addDiamondPoweEffect.gameObject.SetActive(false);
                }
            });
            return;
        }

        dimondWheelEffect(args);
    }

    private void dimondWheelEffect(TriggerEventArgs args = null)
    {
        if (ui == null)
        {
            return;
        }
        ui.diamondEffect.SetActive(WheelDataPool.zslNum > 0);

        bool win = false;
        bool isImmediately = true;
        if (args != null)
        {
            // The first event datum becomes the level-up flag, so the bar wraps through full
            // before reaching its new fill.
            win = args.GetData<bool>(0);
            isImmediately = false;
            if (WheelDataPool.zslNum > 99900)
            {
                MsgBox.Show(AppPool.Lang.WheelDiamond_SoonFull);
            }
        }
        // Progress out of 30 becomes the fill fraction; e.g. 15 gives 0.5.
        float expVal = WheelDataPool.DiamondProgress / 30.0f;

        UpdateExpBar(expVal, win, isImmediately);
    }

    private void Clear()
    {
        _isErrorResulat = false;
        lstSlotColumn.Clear();
        isSpining = false;
        WayLineMgr.RemoveChioce();       
    }

    /// <summary>
    /// Builds five columns under goGameArea, each placed and filled before it is added to the list.
    /// </summary>
    private void InitGenegrateSlotData()
    {
        for (int i = 0; i < 5; i++)
        {
            var go_line = new GameObject();
            go_line.name = "line" + i;
            go_line.transform.parent = ui.goGameArea.transform;
            go_line.transform.localScale = Vector3.one;
            var columnItem = go_line.AddComponent<SlotColumn>();
            columnItem.columnIndex = i;
            columnItem.prefabSymbolIcon = ui.symbolIcon;
            columnItem.RePosition();
            columnItem.GenegrateCell();
            lstSlotColumn.Add(columnItem);
        }
        ThemeDataPool.isFirstLoadSymbol = false;
    }

    public void Roll()
    {
        // Consumes the error flag from a failed bet and skips this spin.
        if (_isErrorResulat)
        {
            _isErrorResulat = false;
            return;
        }
       
        WayLineMgr.RemoveChioce();
        
        // All columns are repositioned and refilled before any of them starts rolling.
        for (int i = 0; i < lstSlotColumn.Count; i++)
        {
            lstSlotColumn[i].RePosition();
            lstSlotColumn[i].GenegrateCell();
        }

        for (int i = 0; i < lstSlotColumn.Count; i++)
        {
            lstSlotColumn[i].rollStage = RollStage.Start;
            lstSlotColumn[i].RollColumn();
        }

        UIFrameUtil.GetFrame<WinEffectFrame>(FrameID.WinEffect).CloseNormalWinEffect();
       
        // The free spin title is hidden once no free spins remain.
        if (AppPool.GData.Free == 0 && ui.goFreeTitle.gameObject.activeSelf)
        {
            ui.goFreeTitle.gameObject.SetActive(false);
        }
    }

    void TimeOut(TriggerEventArgs arg)
    {
        // Marks every column as timed out when the HTTP timeout event fires.
        for (int i = 0; i < lstSlotColumn.Count; i++)
        {
            lstSlotColumn[i].isTimeOut = true;
        }
        Debuger.Log("==============================连接超时===============================");
    }

    public void ThemeActivityEndRefresh()
    {
        // Drops the cached activity betting limits; the rank frame stays open only while the
        // activity theme is the current theme.
        _themeFrame.bettingMoneyConfig = null;
        _themeFrame.activityMaxBattinMoney = 0;
        if (ThemeActivityDataPool.GetCurrActivityThemeId != ThemeDataPool.CurrentThemeId)
        {
            UIFrameUtil.DeActive(FrameID.ThemeActivityRank);
        }
    }

    public void RollBetResult()
    {      
        // Every column gets the same speed-up column index. Only columns 2 to 4 get an expect
        // effect, taken from goExpectEffect[0] to [2].
        int speedUpColumnIndex = WayLineMgr.GetSpeedUpColumnIndex();
        for (int i = 0; i < lstSlotColumn.Count; i++)
        { 
            lstSlotColumn[i].quickenRollColumnIndex = speedUpColumnIndex;
            //传入最后2列的聚焦图
            if (i >= 2)
            {
                lstSlotColumn[i].expectEffect = ui.goExpectEffect[i - 2];
            }
            // The stop position is the column's AddIndex, and setting ToEnd tells the column to
            // stop there.
            lstSlotColumn[i].endIndex = lstSlotColumn[i].AddIndex;
            lstSlotColumn[i].ToEnd = true;
        }
        UIFrameUtil.GetFrame<TopBarFrame>(FrameID.TopBar).ShowCurrMoneyEff();

    }

    /// <summary>
    /// Re-enables betting, flags the next Roll to skip, and clears isSpining.
    /// </summary>
    public void RollBetErrorResult()
    {
        _themeFrame.SetIsBet(true, true);
        _isErrorResulat = true;
        isSpining = false;
    }

    public void EchoResult()
    {
        AppPool.GetController<SystemController>().ShowHelp(3);
        _themeFrame.ProcessBetAgainButtonEnabled();

        WayLineMgr.EchoBetResult();
        // The money update flags are all true when the bet paid a prize and all false otherwise.
        if (ThemeDataPool.betOtherInfo.prizeTotal > 0)
        {
            AppPool.GetController<LobbyController>().UpdateMoney(true,true,true);
        }
        else
        {
            AppPool.GetController<LobbyController>().UpdateMoney(false, false, false);
        }       
        if (AppPool.GData.Free == 0)
        {
            ui.goFreeNotice.SetActive(false);

        }
        isSpining = false;
    }

    /// <summary>
    /// Shows the added free spins, updates the free spin title after 1.5 s and hides the notice
    /// after 3 s; the next spin starts at that point only when betOtherInfo.maxBn is 0.
    /// </summary>
    public void NoticeFreeBetNumber(int addFreeNumber)
    {
        ui.goFreeNotice.SetActive(true);
        ui.lblFreeNotice.text = addFreeNumber.ToString();
        vp_Timer.In(1.5f, ()=>
        {
            if (ui == null) return;
            SetLabelValue(ui.lblFreeTitle, string.Format(AppPool.Lang.Theme_Title_FreeNum, (AppPool.GData.Free).ToString()));
            ui.goFreeTitle.SetActive(true);
        });
        vp_Timer.In(3.0f, ()=>{
            if (ui == null) return;
            ui.goFreeNotice.SetActive(false);
            if (ThemeDataPool.betOtherInfo.maxBn == 0)
            {
                _themeFrame.SpinBet();
            }
        });
    }

    /// <summary>
    /// Continues only while auto spins or free spins remain.
    /// </summary>
    public void ContinueAutoSpin()
    {
        if (ThemeDataPool.AutoSpin > 0 || AppPool.GData.Free > 0)
        {
            _themeFrame.SpinBet();
            _themeFrame.SetIsBet(true);
        }
    }

    /// <summary>
    /// Disables the auto button and spins after 2 s, or after 0.1 s when isImmediately; the title
    /// hides once one free spin or fewer remains.
    /// </summary>
    public void AutoFreeBet(bool isImmediately=true)
    {
        SetLabelValue(ui.lblFreeTitle, string.Format(AppPool.Lang.Theme_Title_FreeNum, (AppPool.GData.Free).ToString()));
        ui.goFreeTitle.SetActive(true);
        _themeFrame.ui.btnAtuoRoll.isEnabled = false;
        float delay = 2;
        if (isImmediately)
        {
            delay = 0.1f;
        }

        vp_Timer.In(delay, () =>
        {
            _themeFrame.SpinBet();
            if (AppPool.GData.Free <= 1)
            {
                ui.goFreeTitle.SetActive(false);
            }
        }, autoFreeHandle);
    }

    /// <summary>
    /// An immediate update sets the fill directly; otherwise the target and level-up flag are
    /// stored for Update.
    /// </summary>
    public void UpdateExpBar(float expVal, bool isLvUp,bool isImmediately)
    {
        if (isImmediately)
        {
            ui.diamondProgress.fillAmount = expVal;
        }
        else
        {
            _isUpdateLvBar = true;
            _isLevelUp = isLvUp;
            _expProgress = expVal; 
        }
    }

    public override void Update()
    {
        if (_isUpdateLvBar)
        {
            // On level-up, the fill eases toward 1 and snaps to 1 above 0.99. On the next frame it
            // resets to 0, and the animation continues as a normal move to _expProgress.
            if (_isLevelUp)
            {
                if (ui.diamondProgress.fillAmount == 1)
                {
                    ui.diamondProgress.fillAmount = 0;
                    _isLevelUp = false;
                }
                else
                {
                    if (ui.diamondProgress.fillAmount > 0.99f)
                    {
                        ui.diamondProgress.fillAmount = 1f;
                    }
                    else
                    {
                        ui.diamondProgress.fillAmount = Mathf.Lerp(
                                ui.diamondProgress.fillAmount,
                                1,
                                Time.deltaTime * 5);
                    }
                    
                }
            }
            else
            {
                // Within 0.01 below the target, or anywhere above it, the fill snaps and the
                // animation stops, so a lower target without level-up is reached at once.
                if (ui.diamondProgress.fillAmount > _expProgress - 0.01f)
                {
                    ui.diamondProgress.fillAmount = _expProgress;
                    _isUpdateLvBar = false;
                }
                // Covers a fraction 5 × deltaTime of the remaining gap each frame; e.g. fill 0.4,
                // target 0.8 and deltaTime 0.02 give 0.44.
                ui.diamondProgress.fillAmount = Mathf.Lerp(
                   ui.diamondProgress.fillAmount,
                   _expProgress,
                   Time.deltaTime * 5);
            }
        }
    }
}
