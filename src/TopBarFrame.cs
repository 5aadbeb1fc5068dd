/*
 * Runs the lobby's top bar: coin, diamond and prize labels, the level progress bar, a scrolling
 * notice marquee, a collapsible tool box with hint dots, and navigation buttons. Widgets are
 * reached through the ui property, which is null until the frame object exists, so most methods
 * return early on null. Setting PrentFrameID switches background music and the top background,
 * then calls Refresh, which rebuilds the visible state from the data pools. Active registers event
 * handlers that refresh the hint dots, and DeActive removes the same handlers. Update scrolls the
 * marquee and animates the experience bar every frame, using state left by UpdateNotice and
 * UpdateExpBar.
 */
using System;
using UnityEngine;

/// <summary>
/// 带部分泡泡提示框
/// </summary>
public class TopBarFrame : BaseFrame
{
    /// <summary>
    /// Frame the bar is shown over; it decides button visibility, music, and which prize label
    /// UpdateLineMoney writes.
    /// </summary>
    private FrameID _prentFrameID;
    /// <summary>
    /// labCurr and labNext alias the two notice labels; Update swaps them whenever the scrolling
    /// label leaves the panel, so each may point at either label.
    /// </summary>
    private UILabel labCurr;
    private UILabel labNext;

    /// <summary>
    /// While true, Update first fills the bar to 1 and resets it to 0 before easing toward
    /// _expProgress.
    /// </summary>
    private bool _isLevelUp;//是否升级
    private float _expProgress;//经验进度
    /// <summary>
    /// Set by UpdateExpBar for animated updates and cleared by Update once the bar reaches its
    /// target.
    /// </summary>
    private bool _isUpdateLvBar;//是否级经验值栏
    private bool _isDisplayNotice = true;//是否展示公告
    /// <summary>
    /// Gates the marquee scrolling in Update; set from whether NoticeDataPool still holds notices.
    /// </summary>
    private bool isRunNotice = true;//是否跑马灯
    /// <summary>
    /// Remembered so Refresh can reapply it whenever the parent is not RoleMain.
    /// </summary>
    private bool btnReturnIsEnabled = true;
    /// <summary>
    /// Toggled by the box back button and reapplied by Refresh without a tween.
    /// </summary>
    private bool _isExpandBox = false;
    public TopBarFrame()
        : base(FrameID.TopBar, "Lobby/TopBarUI", false, true)
    {
    }

    /// <summary>
    /// Looked up on every access; yields null while FrameObj is missing.
    /// </summary>
    private TopBarUI ui { get { return FrameObj ? FrameObj.GetComponent<TopBarUI>() : null; } }

    /// <summary>
    /// 父窗口节点
    /// </summary>
    public FrameID PrentFrameID
    {
        get
        {
            return _prentFrameID;
        }
        set
        {
            // Only a real change reacts; assigning the same ID again neither restarts music nor
            // refreshes.
            if (_prentFrameID != value)
            {
                _prentFrameID = value;
                // Without a UI the new ID is stored, but music, background and Refresh are
                // skipped.
                if (ui == null)
                    return;
                EThemeType themeType = ThemeDataPool.GetThemeType(ThemeDataPool.CurrentThemeId);
                switch (_prentFrameID)
                {
                    case FrameID.Lobby:
                        AudioHelper.PlayBackgroundAudio(EAudioBGM.Lobby);
                        ui.imgTopBg.SetActive(true);
                        break;
                    // Only Normal themes change music and hide the background; other theme types
                    // leave both as they were.
                    case FrameID.OneTheme:
                        {
                            if (themeType == EThemeType.Normal)
                            {
                                AudioHelper.PlayBackgroundAudio(EAudioBGM.Theme);
                                ui.imgTopBg.SetActive(false);
                            }
                        }
                        break;
                    // Both small games always get small-game music but hide the background only
                    // for a Normal theme.
                    case FrameID.SmallGame:
                    case FrameID.PatBigSmall:
                        {
                            AudioHelper.PlayBackgroundAudio(EAudioBGM.SmallGame);
                            if (themeType == EThemeType.Normal)
                            {
                                ui.imgTopBg.SetActive(false);
                            }
                        }
                        break;
                    case FrameID.RoleMain:
                        ui.imgTopBg.SetActive(true);
                        break;

                }
                Refresh();
            }
        }
    }

    public override void SetUILayer(bool isuilayer)
    {
        base.SetUILayer(isuilayer);
        if (ui != null)
        {
            // The notice panel is put on layer 5 whatever isuilayer is.
            NGUITools.SetLayer(ui.tpNotice.gameObject, 5);
        }
    }

    //刷新
    public override void Refresh()
    {
        if (ui != null)
        {
            //设置托盘开关的状态
            if (PrentFrameID == FrameID.RoleMain)
            {
                // Under RoleMain the return button is always shown and enabled, ignoring
                // btnReturnIsEnabled.
                ui.btnReturn.gameObject.SetActive(true);
                ui.btnReturn.isEnabled = true;
            }
            else
            {
                // The switch below overrides the visibility just set, so among these parents only
                // OneTheme shows the return button.
                ui.btnReturn.isEnabled = btnReturnIsEnabled;
                ui.btnReturn.gameObject.SetActive(PrentFrameID != FrameID.Lobby);
                // The current-theme prize sprite shows away from the Lobby; the max-prize sprite
                // shows only in the Lobby.
                ui.spCurrTheme.gameObject.SetActive(PrentFrameID != FrameID.Lobby);
                ui.spMaxTheme.gameObject.SetActive(PrentFrameID == FrameID.Lobby);
                switch (PrentFrameID)
                {
                    case FrameID.OneTheme:
                        ui.btnReturn.gameObject.SetActive(true);
                        break;
                    default:
                        ui.btnReturn.gameObject.SetActive(false);
                        break;
                }
            }
            // The Facebook button takes the return button's place: visible exactly when return is
            // hidden.
            ui.btnFacebook.gameObject.SetActive(!ui.btnReturn.gameObject.activeSelf);

            UpdateMoney();
            UpdateDiamond();
            // ExpPercent is on a 0 to 100 scale and the bar on 0 to 1, so 45 becomes 0.45.
            ui.progressLevel.value = AppPool.GData.ExpPercent / 100.0f;
            ui.progressEffect.gameObject.SetActive(false);
            // Null args refresh the dots without event-only side effects; setPiggyState, for
            // example, will not open the piggy bank frame.
            setPiggyState(null);
            setWheelNumState(null);
            setAchievementState(null);
            setWorshipTip(null);
            UpdateTopBill();
            // Expanded means full scale; collapsed squashes the content's x scale to 0 and flips
            // the arrow vertically.
            if (_isExpandBox)
            {
                ui.goBoxContent.transform.localScale = Vector3.one;
                ui.goBackAw.transform.localScale = Vector3.one;
            }
            else
            {
                ui.goBoxContent.transform.localScale = new Vector3(0, 1f, 1f);
                ui.goBackAw.transform.localScale = new Vector3(1f, -1f, 1f);
            }
        }
    }


    public void UpdateHelperState()
    {
        // Child 0 of each button is its tutorial hint, shown only while the matching help step is
        // current.
        ui.btnChat.transform.GetChild(0).gameObject.SetActive(SystemDataPool.HelpStepIsCurr(31));
        ui.btnFacebook.transform.GetChild(0).gameObject.SetActive(SystemDataPool.HelpStepIsCurr(41));
    }


    /// <summary>
    /// Dereferences ui without a check, so it needs the frame object loaded; wires every click
    /// handler and seeds the marquee.
    /// </summary>
    public override void InitControl()
    {
        UpdateHelperState();
        FacebookHelper.GetPicture(ui.imgFace);
        //角色
        UIEventListener.Get(ui.btnRoleRecord).onClick = (go) =>
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            UIFrameUtil.Active(FrameID.RoleMain);
        };
        //添加线上币
        UIEventListener.Get(ui.btnAddLineMoney.gameObject).onClick = (go) =>
        {
            UIFrameUtil.Active(FrameID.PiggyBanke);
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
        };
        //添加银币
        UIEventListener.Get(ui.btnAddMoney.gameObject).onClick = (go) =>
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            UIFrameUtil.Active(FrameID.BuyMoney);
        };
        //Facebook
        UIEventListener.Get(ui.btnFacebook.gameObject).onClick = (go) =>
        {
            ui.btnFacebook.transform.GetChild(0).gameObject.SetActive(false);
            UIFrameUtil.Active(FrameID.FBFriend);
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
        };
        //天幕
        UIEventListener.Get(ui.imgTopBill.gameObject).onClick = (go) =>
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            // Bill data is read at click time, so the URL matches the current LobbyTop entry; with
            // no entry the click only plays sound.
            BottonBillData billingData = BillDataPool.GetBillLocationData(EBillLocation.LobbyTop);
            if (billingData != null)
            {
                CommonFunc.OpenURL(billingData.url, FrameID.Begin);
            }
        };
        //钻石
        UIEventListener.Get(ui.goDiamond.gameObject).onClick = go =>
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            UIFrameUtil.Active(FrameID.Shop);
        };
        UIEventListener.Get(ui.labDiamond.gameObject).onClick = go =>
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            UIFrameUtil.Active(FrameID.Shop);
        };

        //返回
        UIEventListener.Get(ui.btnReturn.gameObject).onClick = (go) =>
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            // From OneTheme it closes the Normal theme frame or the MaryGame frame by theme type,
            // then opens the Lobby; from RoleMain it only closes RoleMain; other parents do
            // nothing.
            switch (_prentFrameID)
            {
                case FrameID.OneTheme:
                    EThemeType themeType = ThemeDataPool.GetThemeType(ThemeDataPool.CurrentThemeId);
                    if (themeType == EThemeType.Normal)
                    {
                        UIFrameUtil.DeActive(FrameID.OneTheme);
                    }
                    else
                    {
                        UIFrameUtil.DeActive(FrameID.MaryGame);
                    }
                    UIFrameUtil.Active(FrameID.Lobby);
                    break;
                case FrameID.RoleMain:
                    UIFrameUtil.DeActive(FrameID.RoleMain);
                    break;
            }
        };
        //奖池值
        UIEventListener.Get(ui.spMaxTheme.gameObject).onClick = go =>
        {
            // Responds only in the Lobby, entering the theme at MaxLotteryPrize.point.
            if (_prentFrameID == FrameID.Lobby)
            {
                AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
                AppPool.GetController<LobbyController>().EnterTheme(LotteryDataPool.MaxLotteryPrize.point);
            }
        };
        UIEventListener.Get(ui.labMaxMoney.gameObject).onClick = go =>
        {
            if (_prentFrameID == FrameID.Lobby)
            {
                AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
                AppPool.GetController<LobbyController>().EnterTheme(LotteryDataPool.MaxLotteryPrize.point);
            }
        };
        UIEventListener.Get(ui.goBoxBack.gameObject).onClick = go =>
        {
            // The state flips first, then the content scale tweens over 0.1 seconds while the
            // arrow flips at once.
            _isExpandBox = !_isExpandBox;
            TweenScale tween = null;
            if (_isExpandBox)
            {
                tween = TweenScale.Begin(ui.goBoxContent.gameObject, 0.1f, Vector3.one);
                ui.goBackAw.transform.localScale = Vector3.one;
            }
            else
            {
                tween = TweenScale.Begin(ui.goBoxContent.gameObject, 0.1f, new Vector3(0, 1f, 1f));
                ui.goBackAw.transform.localScale = new Vector3(1f, -1f, 1f);
            }
            // After the tween, the arrow's anchors are updated so it follows the resized content;
            // the final true adds the callback as one-shot.
            EventDelegate.Add(tween.onFinished, new EventDelegate(() =>
            {
                ui.goBackAw.GetComponent<UIWidget>().UpdateAnchors();
            }), true);
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);

        };
        //聊天
        UIEventListener.Get(ui.btnChat.gameObject).onClick = go =>
        {
            // SetChatTip(false) also recalculates the box dot.
            SetChatTip(false);
            ui.btnChat.transform.GetChild(0).gameObject.SetActive(false);
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            UIFrameUtil.Active(FrameID.Chat);
        };
        //转盘
        UIEventListener.Get(ui.btnWheel.gameObject).onClick = go =>
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            UIFrameUtil.Active(FrameID.Wheel);

        };
        //排行
        UIEventListener.Get(ui.btnRank.gameObject).onClick = go =>
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            // Rank and system both open RoleMain, setting tab index 2 or 4 before Active is
            // called.
            RoleMainFrame personFrame = UIFrameUtil.GetFrame<RoleMainFrame>(FrameID.RoleMain);
            personFrame.defaultSelectIndex = 2;
            personFrame.Active();
        };
        //系统
        UIEventListener.Get(ui.btnSystem.gameObject).onClick = go =>
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            RoleMainFrame personFrame = UIFrameUtil.GetFrame<RoleMainFrame>(FrameID.RoleMain);
            personFrame.defaultSelectIndex = 4;
            personFrame.Active();
        };
        // The marquee starts with only the current label visible.
        ui.labCurrNotice.gameObject.SetActive(true);
        ui.labNextNotice.gameObject.SetActive(false);
        labCurr = ui.labCurrNotice;
        labNext = ui.labNextNotice;
        // With no notice, scrolling stops and the panel stays hidden until atuoHindNotice shows
        // it.
        if (NoticeDataPool.IsHave)
        {
            isRunNotice = true;
            ui.labCurrNotice.text = NoticeDataPool.GetNotice();

        }
        else
        {
            isRunNotice = false;
            ui.tpNotice.gameObject.SetActive(false);
        }
    }

    public override void InitLang()
    {
        if (ui == null)
            return;
        SetLabelValue(ui.TitleMax, AppPool.Lang.Lobby_Title_MaxCoins);
        SetLabelValue(ui.TitleCurr, AppPool.Lang.Lobby_Title_OnlineCoins);
    }

    //激活时注册事件
    public override void Active()
    {
        // Each handler is added here and removed in DeActive with the same delegate; setWorshipTip
        // listens to both the hourly tick and the worship time change.
        AppPool.AddListener("Event_PiggyState_Change", setPiggyState, false);
        AppPool.AddListener("Event_WheelNum_Change", setWheelNumState, false);
        AppPool.AddListener("Event_AchievementState_Change", setAchievementState, false);
        AppPool.AddListener("Comm_SystmeHourUpdate", setWorshipTip, false);
        AppPool.AddListener("Event_WorshipTime_Change", setWorshipTip, false);
        base.Active();
    }

    //停止激活时移除事件
    public override void DeActive()
    {
        AppPool.RemoveListener("Event_PiggyState_Change", setPiggyState);
        AppPool.RemoveListener("Event_WheelNum_Change", setWheelNumState);
        AppPool.RemoveListener("Event_AchievementState_Change", setAchievementState);
        AppPool.RemoveListener("Comm_SystmeHourUpdate", setWorshipTip);
        AppPool.RemoveListener("Event_WorshipTime_Change", setWorshipTip);
        base.DeActive();
    }

    /// <summary>
    /// 更新天幕
    /// </summary>
    public void UpdateTopBill()
    {
        if (ui == null)
            return;
        // The bill image stays hidden until its logo texture loads; the callback rechecks ui
        // because the frame may unload meanwhile.
        ui.imgTopBill.gameObject.SetActive(false);
        BottonBillData billingData = BillDataPool.GetBillLocationData(EBillLocation.LobbyTop);
        if (billingData != null)
        {
            new ImageObject(billingData.billing_logo, (obj) =>
            {
                if (ui != null)
                {
                    ui.imgTopBill.gameObject.SetActive(true);
                    ui.imgTopBill.mainTexture = obj.texture;
                    // Each side is clamped to at most 80 separately, so a 120 by 64 texture shows
                    // as 80 by 64.
                    ui.imgTopBill.width = Mathf.Clamp(obj.texture.width, 0, 80);
                    ui.imgTopBill.height = Mathf.Clamp(obj.texture.height, 0, 80);
                }
            }, null);
        }
    }

    /// <summary>
    /// 赎金猪银行状态设置
    /// </summary>
    /// <param name="args"></param>
    private void setPiggyState(TriggerEventArgs args)
    {
        if (ui == null)
            return;
        //设置提示点
        if (args != null && AppPool.GData.isHeap)
        {
            UIFrameUtil.Active(FrameID.PiggyBanke);
            MsgBox.Show(AppPool.Lang.PiggyBanke_Title_NoMoneyTip, UIWidget.Pivot.Center);
        }
        ui.btnAddLineMoney.transform.GetChild(0).gameObject.SetActive(AppPool.GData.isHeap);
    }

    /// <summary>
    /// 转盘次数设置
    /// </summary>
    /// <param name="args"></param>
    private void setWheelNumState(TriggerEventArgs args)
    {
        if (ui == null)
            return;
        //设置提示点
        if (WheelDataPool.LeftNum > 0)
        {
            ui.labWheelNum.gameObject.SetActive(true);
            ui.labWheelNum.text = WheelDataPool.LeftNum.ToString();
        }
        else
        {
            ui.labWheelNum.gameObject.SetActive(false);
        }
        RefBoxTip();
    }

    public void setWorshipTip(TriggerEventArgs args)
    {
        if (ui == null)
            return;

        // GetWorshipLeftTime fills isNoToday; the tip shows only when worship is unreceived and
        // isNoToday is true.
        bool isNoToday = false;
        CommonFunc.SecondToString(WheelDataPool.GetWorshipLeftTime(out isNoToday));
        if(!WheelDataPool.IsWorshipReceived && isNoToday)
        {
            ui.goWorshipTip.SetActive(true);
        }
        else
        {
            ui.goWorshipTip.SetActive(false);
        }
        RefBoxTip();
    }

    /// <summary>
    /// 设置声望提示点
    /// </summary>
    /// <param name="args"></param>
    private void setAchievementState(TriggerEventArgs args)
    {
        if (ui == null)
            return;
        ui.goHeardTip.SetActive(AppPool.GData.isAchievement);
        RefBoxTip();
    }

    public void SetChatTip(bool isTip)
    {
        if (ui == null)
            return;
        if (isTip)
        {
            // A requested chat tip is suppressed while the chat frame is active; false always
            // hides it.
            if (!UIFrameUtil.GetFrame<ChatFrame>(FrameID.Chat).Actived)
            {
                ui.goChatTip.SetActive(true);
            }
        }
        else
        {
            ui.goChatTip.SetActive(false);
        }
        RefBoxTip();
    }

    public void RefBoxTip()
    {
        if (ui == null)
            return;
        // Reads the activeSelf of the tip objects, so their setters must run first; each setter
        // calls this at its end.
        if (ui.goChatTip.activeSelf || ui.labWheelNum.gameObject.activeSelf)
        {
            ui.goBoxTip.SetActive(true);
        }
        else
        {
            ui.goBoxTip.SetActive(false);
        }

        // The box's worship dot mirrors the worship tip, apart from the combined chat and wheel
        // dot.
        ui.goBoxWorshipTip.SetActive(ui.goWorshipTip.activeSelf);
    }
    /// <summary>
    /// 设置头像提示点
    /// </summary>
    /// <param name="isTip"></param>
    public void SetHeadTip(bool isTip)
    {
        if (ui == null)
            return;
        // Unlike the other setters, this one does not call RefBoxTip; the head dot is not part of
        // the box dots.
        ui.goHeardTip.SetActive(isTip);
    }
    public void UpdateMoney(Boolean isPlayAudio = false, Boolean isPlayEffect = false, Boolean isUILayerShow = false)
    {
        if (isPlayAudio)
        {
            AudioHelper.PlaySpecialAudio(EAudioSpecial.Coinsmove);
        }

        // The effect path shows the coin effect, moving it to layer 5 unless isUILayerShow, and
        // plays the colour tween now, while the label only gets Gold1 after 2 seconds.
        if (isPlayEffect)
        {
            if (!isUILayerShow)
            {
                NGUITools.SetLayer(ui.goAddMoneyEffect.gameObject, 5);
            }
            ui.goAddMoneyEffect.SetActive(true);
            vp_Timer.In(2.0f, () =>
            {
                if (ui == null) return;
                if (ui.goAddMoneyEffect != null)
                {
                    ui.goAddMoneyEffect.SetActive(false);
                }
                ui.labMoney.SetValue(AppPool.MData.Gold1, ELabelMoneyType.Money, 6);
                // The effect goes back to layer 0 only when the frame itself is not on the UI
                // layer.
                if (!IsUILayer)
                {
                    NGUITools.SetLayer(ui.goAddMoneyEffect.gameObject, 0);
                }
            }, null);
            TweenColor tweenMain = ui.labMoney.GetComponent<TweenColor>();
            tweenMain.ResetToBeginning();
            tweenMain.PlayForward();
        }
        else
        {
            ui.labMoney.SetValue(AppPool.MData.Gold1, ELabelMoneyType.Money, 6);
        }
        // Level and prize labels are refreshed on every call, effect or not.
        ui.labLevel.text = AppPool.GData.Level.ToString();//值
        UpdateLineMoney();
    }

    public void UpdateDiamond(Boolean isPlayAudio = false, Boolean isPlayEffect = false)
    {
        if (isPlayEffect)
        {
            // Same 2 second delay as coins: the diamond label only shows Gold2 after the effect
            // ends.
            ui.goAddDiamondEffect.SetActive(true);
            vp_Timer.In(2.0f, () =>
            {
                if (ui == null) return;
                if (ui.goAddDiamondEffect != null)
                {
                    ui.goAddDiamondEffect.SetActive(false);
                }
                ui.labDiamond.SetValue(AppPool.MData.Gold2, ELabelMoneyType.Diamond, 6);
            }, null);
        }
        else
        {
            ui.labDiamond.SetValue(AppPool.MData.Gold2, ELabelMoneyType.Diamond, 6);
        }
    }

    /// <summary>
    /// 更新线上在线金币
    /// </summary>
    public void UpdateLineMoney()
    {
        // One prize label per call: the current theme's prize under OneTheme, otherwise the global
        // maximum prize.
        if (PrentFrameID == FrameID.OneTheme)
        {
            ui.labCurrMoney.SetValue(LotteryDataPool.GetPrizeByThemeId(ThemeDataPool.CurrentThemeId), ELabelMoneyType.Money, 6);
        }
        else
        {
            ui.labMaxMoney.SetValue(LotteryDataPool.MaxLotteryPrize.prize, ELabelMoneyType.Money, 6);
        }
    }

    /// <summary>
    /// 开奖时显示当前奖池动画
    /// </summary>
    public void ShowCurrMoneyEff()
    {
        if (ui == null)
            return;

        // Plays the prize effect for 1.5 seconds; the timer rechecks ui before hiding it.
        ui.goAddCurrMoneyEff.SetActive(true);
        vp_Timer.In(1.5f, () =>
        {
            if (ui != null)
            {
                ui.goAddCurrMoneyEff.SetActive(false);
            }
        }, null);
    }

    /// <summary>
    /// 点击按钮过滤
    /// </summary>
    /// <param name="isEnabled"></param>
    public void BtnReturnEnabled(Boolean isEnabled)
    {
        // RoleMain keeps return always enabled, so the flag reaches the button at once only
        // elsewhere, but it is stored either way for Refresh.
        if (PrentFrameID != FrameID.RoleMain)
        {
            ui.btnReturn.isEnabled = isEnabled;
        }
        btnReturnIsEnabled = isEnabled;
    }

    /// <summary>
    /// 公告展示开关
    /// </summary>
    /// <param name="isDisplay"></param>
    public void NoticeDisplay(Boolean isDisplay)
    {
        // Only stores the flag.
        _isDisplayNotice = isDisplay;
    }

    /// <summary>
    /// 公告面板是否激活
    /// </summary>
    /// <param name="isActive"></param>
    public void SetNoticeActive(bool isActive)
    {
        if (ui != null)
        {
            ui.tpNotice.gameObject.SetActive(isActive);
        }
    }

    
    private void setNoticeDisplay(bool isDisplay)
    {
        // Showing plays the panel tween forward only while notices remain; hiding toggles the
        // tween and then plays it in reverse.
        if (isDisplay)
        {
            if (NoticeDataPool.IsHave)
            {
                ui.tpNotice.PlayForward();
            }
        }
        else
        {
            ui.tpNotice.Toggle();
            ui.tpNotice.PlayReverse();
        }
    }
    public void UpdateNotice()
    {
        // Restarts the marquee and panel, and loads a notice into labCurr only if it is idle; a
        // running marquee picks up later notices in Update.
        if (NoticeDataPool.IsHave)
        {
            atuoHindNotice();
            if (!labCurr.gameObject.activeSelf)
            {
                labCurr.text = NoticeDataPool.GetNotice();
                labCurr.gameObject.SetActive(true);
            }
        }
    }
    private void atuoHindNotice()
    {
        // With notices left it restarts scrolling; otherwise scrolling stops and the panel hides
        // only once the current label is hidden.
        if (NoticeDataPool.IsHave)
        {
            isRunNotice = true;
            setNoticeDisplay(true);
            SetNoticeActive(true);
        }
        else if (!labCurr.gameObject.activeSelf)
        {
            isRunNotice = false;
            setNoticeDisplay(false);
        }
    }
    /// <summary>
    /// 更新经验
    /// </summary>
    /// <param name="expVal"></param>
    public void UpdateExpBar(float expVal, Boolean isLvUp, Boolean isImmediately)
    {
        // expVal is on the bar's 0 to 1 scale; the immediate path skips the effect, the other path
        // leaves the animation to Update.
        if (isImmediately)
        {
            ui.progressLevel.value = expVal;
        }
        else
        {
            _isUpdateLvBar = true;
            ui.progressEffect.gameObject.SetActive(true);
            _isLevelUp = isLvUp;
            _expProgress = expVal;
        }
    }

    public override void Update()
    {
        //每秒前进100个象素
        if (Loaded && isRunNotice && ui.tpNotice.gameObject.activeSelf)
        {
            if (labCurr.gameObject.activeSelf)
            {
                labCurr.transform.localPosition -= Vector3.right * 100 * Time.smoothDeltaTime;
                // Once the right edge, width plus x, passes 0, the next notice is loaded into
                // labNext a single time; a label 300 wide at x -301 gives -1. The return skips
                // moving labNext this frame.
                if (labCurr.width + labCurr.transform.localPosition.x < 0 && !labNext.gameObject.activeSelf && NoticeDataPool.IsHave)
                {
                    labNext.text = NoticeDataPool.GetNotice();
                    labNext.gameObject.SetActive(true);
                    return;
                }
                else if (labCurr.width + labCurr.transform.localPosition.x < -240)
                {
                    labCurr.transform.localPosition = Vector3.right * 240;
                    labCurr.gameObject.SetActive(false);
                    var temp = labCurr;
                    labCurr = labNext;
                    labNext = temp;
                    labNext.text = string.Empty;
                    atuoHindNotice();
                    return;
                }
            }

            // labNext scrolls alongside, so both labels can be on screen together.
            if (labNext.gameObject.activeSelf)
            {
                labNext.transform.localPosition -= Vector3.right * 100 * Time.smoothDeltaTime;
            }
        }

        if (_isUpdateLvBar)
        {
            //升级
            if (_isLevelUp)
            {
                if (ui.progressLevel.value == 1f)
                {
                    _isLevelUp = false;
                    ui.progressLevel.value = 0f;
                }
                else
                    if (ui.progressLevel.value > 0.99f)
                {
                    ui.progressLevel.value = 1;
                }
                else
                {
                    ui.progressLevel.value = Mathf.Lerp(ui.progressLevel.value, 1, Time.deltaTime * 5f);
                }
            }
            else
            {

                // Within 0.01 of the target the bar snaps, hides the effect after 2 seconds and
                // ends the animation; a bar already above the target snaps down at once. The Lerp
                // still runs this frame but changes nothing.
                if (ui.progressLevel.value > _expProgress - 0.01f)
                {
                    ui.progressLevel.value = _expProgress;
                    vp_Timer.In(2.0f, () =>
                    {
                        if (ui.progressEffect)
                        {
                            ui.progressEffect.gameObject.SetActive(false);
                        }
                    }, null);
                    _isUpdateLvBar = false;
                }
                ui.progressLevel.value = Mathf.Lerp(ui.progressLevel.value, _expProgress, Time.deltaTime * 5f);
            }
            // The effect follows the bar's filled end: 0.5 on a 400 wide foreground puts it at x
            // 200.
            ui.progressEffect.transform.localPosition = Vector3.right * ui.progressLevel.value * ui.progressLevel.foregroundWidget.width;
        }
    }



}
