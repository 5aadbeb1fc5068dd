/*
 * Runs the screen of a symbol-betting game: it reads the bet steps from config, wires the buttons
 * and toggles, starts spins and redraws the screen as results come back. A spin starts in SpinBet,
 * which locks the controls through SetIsBet and calls RequestSpinBet on the controller. The public
 * methods RollBetResult, AddWinMoney, EchoResult and ReceiveSpinErrorResult take the result back
 * in, and ContinueAutoSpin chains the next spin while auto spins or heat-free spins remain. Game
 * state sits in MaryGameDataPool and MaryGameMgr; this class keeps only UI bookkeeping such as the
 * bet index, the spinning flag, the head bar target and the cached movie objects.
 */
using System.Collections.Generic;
using UnityEngine;

public class MaryGameFrame : BaseFrame
{
    /// <summary>
    /// Set in SpinBet and cleared in EchoResult or ReceiveSpinErrorResult; while true, SpinBet
    /// returns at once, so a second spin cannot start.
    /// </summary>
    private bool _isSpining;
    private MaryGameController _controller;
    /// <summary>
    /// Built on first read of BettingMoney and set back to null in DeActive, so the config is read
    /// again each time the screen opens.
    /// </summary>
    private ulong[] _bettingMoneyConfig;
    private int _bettingMoneyIndex;
    private readonly List<MarySymbolBetItem> symbolBetItems = new List<MarySymbolBetItem>();

    /// <summary>
    /// Target pixel height of the head bar; Update eases spHead toward it through the smoothed
    /// float _headHeightF while _isUpdateHeadBar is set.
    /// </summary>
    private int _headHeight;
    private float _headHeightF;
    private bool _isUpdateHeadBar;

    /// <summary>
    /// Handle for the count-up of the win label in AddWinMoney.
    /// </summary>
    private readonly vp_Timer.Handle winEffTimerHandle = new vp_Timer.Handle();
    /// <summary>
    /// Shared by the fans drain in changeMode and the fans count-up in setHeadFansVal; both
    /// callbacks read their progress from this handle's iteration counters.
    /// </summary>
    private readonly vp_Timer.Handle fansTimerHandle = new vp_Timer.Handle();
    /// <summary>
    /// Current movie stage from getMoveStep; 0 means no stage has been shown yet, so the first
    /// SetMovieStep call always loads one.
    /// </summary>
    private int _moveStep;
    /// <summary>
    /// One sprite choice per crazy-mode button, each in the range 0 to 3.
    /// </summary>
    private int[] czBtnListSpIndex = new int[5];
    /// <summary>
    /// _isPressAuto tracks whether the auto button is held; _isAutoByPress marks that a long hold
    /// has already started auto spins.
    /// </summary>
    private bool _isPressAuto;
    private bool _isAutoByPress;

    /// <summary>
    /// Movie objects loaded so far, keyed by asset name ("Mary_Movie" plus the stage), so each
    /// stage is loaded only once per opening.
    /// </summary>
    private readonly Dictionary<string, GameObject> _goMovies = new Dictionary<string, GameObject>();
    /// <summary>
    /// Not reset in DeActive, so the player's movie on/off choice carries over to the next opening
    /// of the screen.
    /// </summary>
    private bool _isOnMovie = true;
    private string assetname = string.Empty;

    public MaryGameFrame() : base(FrameID.MaryGame, "MaryGame/MaryGameUI", false, true)
    {
    }

    private MaryGameUI ui
    {
        get { return FrameObj ? FrameObj.GetComponent<MaryGameUI>() : null; }
    }

    private int AutoSpinNum
    {
        // The auto-spin count is the largest of the buff value, the VIP value and 20; for example,
        // with no buff and a VIP value of 10 it is 20.
        get { return Mathf.Max(BufferDataPool.GetBuffValue(EBufferType.AutoSpin), VipDataPool.GetVipAutoSpin, 20); }
    }

    public ulong[] BettingMoney
    {
        get
        {
            if (_bettingMoneyConfig == null)
            {
                // Reads MaryGame entries in config order and stops at the first zero; for example,
                // values 100, 500, 0, 1000 give the bet steps {100, 500}.
                List<BettingMoneyConfig> _configs = ConfigDataPool.Select<BettingMoneyConfig>();
                List<ulong> _moneyList = new List<ulong>();
                for (int i = 0; i < _configs.Count; i++)
                {
                    if (_configs[i].MaryGame == 0) break;
                    _moneyList.Add((ulong) _configs[i].MaryGame);
                }
                _bettingMoneyConfig = _moneyList.ToArray();
            }
            return _bettingMoneyConfig;
        }
    }

    public override void Active()
    {
        // Picks a random starting position on the symbol ring before the base activation runs.
        MaryGameMgr.StartIndex = UnityEngine.Random.Range(0, MaryGameMgr.SpinNum);
        _controller = AppPool.GetController<MaryGameController>();
        MaryGameDataPool.SetBetNum();
        _controller.RequestBetOdds();
        base.Active();
    }
    public override void DeActive()
    {
        // Clears the shared roll items and every per-opening field, so that the next opening
        // rebuilds the items and reloads the movies.
        MaryGameMgr.RollSymbolItems.Clear();
        MaryGameMgr.StopRoll();
        symbolBetItems.Clear();
        _bettingMoneyConfig = null;
        _bettingMoneyIndex = 0;

        _goMovies.Clear();
        _moveStep = 0;
        base.DeActive();
    }

    public override void SetUILayer(bool isuilayer)
    {
        // Forwards the layer change to the win-effect frame, so win effects stay on the same layer
        // as this screen.
        UIFrameUtil.GetFrame<WinEffectFrame>(FrameID.WinEffect).SetUILayer(isuilayer);
        base.SetUILayer(isuilayer);
    }

    public override void Init()
    {
        base.Init();
        // Hides the lobby and the other screens while this game is open, and points the top bar's
        // parent at the theme frame.
        UIFrameUtil.DeActive(FrameID.ThemeActivity);
        UIFrameUtil.DeActive(FrameID.Lobby);
        UIFrameUtil.DeActive(FrameID.FBFriend);
        UIFrameUtil.DeActive(FrameID.RoleMain);

        GoogleAnalyticsHelper.LogScreenTheme();

        UIFrameUtil.GetFrame<TopBarFrame>(FrameID.TopBar).PrentFrameID = FrameID.OneTheme;
    }

    public override void Refresh()
    {
        UpdateBetMoney();
        // Shows a zero win at each refresh, before the base refresh runs.
        ui.labWinMoney.SetValue(0, ELabelMoneyType.Money, 6);
        base.Refresh();
    }

    public override void InitControl()
    {
        // Each opening starts with no auto spins pending, and the auto label shows how many spins
        // a long hold would start.
        MaryGameDataPool.AutoSpin = 0;
        ui.labAutoNum.text = AutoSpinNum.ToString();
        setHeadFansVal(true, false);
        SetOutMoneyState();
        // Restores the saved bet step and caps it at the last step, in case the config now has
        // fewer steps than when it was saved.
        _bettingMoneyIndex = Mathf.Min(PlayerPrefs.GetInt("MaryBet_BetIndex", 0), BettingMoney.Length - 1);
        UpdateBetMoney();

        ui.goNormal.SetActive(true);
        ui.goCrazy.SetActive(false);

        // The guess button stays disabled until ProcessBetAgainButtonEnabled finds a win to gamble
        // with.
        SetBetAgainButtonEnabled(false);

        UIEventListener.Get(ui.btnBetAgain.gameObject).onClick = (go) =>
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            UIFrameUtil.Active(FrameID.PatBigSmall);
        };

        // 点击金币出币
        UIEventListener.Get(ui.goOutCoins).onClick = (go) =>
        {
            // The lever animation plays on every tap, but money is requested only when the data
            // pool reports isFull.
            AudioHelper.PlayButtonAudio(EAudioButton.DrawBar);

            var _tr = ui.goOutCoins.GetComponent<TweenRotation>();
            _tr.ResetToBeginning();
            _tr.PlayForward();

            if (!MaryGameDataPool.isFull) return;
            _controller.RequestOutMoney();
        };

        // 加减按钮
        // 增加押注
        UIEventListener.Get(ui.btnBetAdd.gameObject).onClick = (go) =>
        {
            AudioHelper.PlayButtonAudio(EAudioButton.Add);
            changeBatMoney(1);

        };
        // 减少押注
        UIEventListener.Get(ui.btnBetSub.gameObject).onClick = (go) =>
        {
            AudioHelper.PlayButtonAudio(EAudioButton.Decrease);
            changeBatMoney(-1);
        };
        // 最大押注
        UIEventListener.Get(ui.btnMaxBet.gameObject).onClick = (go) =>
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            // Raises each symbol's bet in the data pool, redraws the bet items and spins at once.
            MaryGameDataPool.SetMaxBet();

            foreach (var item in symbolBetItems)
            {
                item.UpdateBetNum();
            }

            SpinBet();
        };

        UIEventListener.Get(ui.btnAuto.gameObject).onClick = go =>
        {
            // the release that ends a hold which started the auto spins is not a tap
            if (_isAutoByPress)
            {
                _isAutoByPress = false;
                return;
            }
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);

            // Stops auto spins when some are pending, or when a spin is running with none pending.
            // When idle, the controls are unlocked now; during a spin only the auto button is
            // disabled, and the controls come back once the result arrives.
            if (MaryGameDataPool.AutoSpin > 0 || (_isSpining && MaryGameDataPool.AutoSpin == 0))
            {
                MaryGameDataPool.AutoSpin = 0;
                if (!_isSpining)
                {
                    ProcessBetAgainButtonEnabled();
                    SetIsBet(true);
                }
                else
                {
                    ui.btnAuto.isEnabled = false;
                }
            }
            else
            {
                // Nothing is pending, so a short tap is a single manual spin.
                SpinBet();
            }
        };

        UIEventListener.Get(ui.btnAuto.gameObject).onPress = (go, isPress) =>
        {
            // Both press and release schedule the check, but the release clears _isPressAuto
            // first, so only a press held for 0.7 s starts auto spins.
            _isPressAuto = isPress;
            if (isPress) _isAutoByPress = false;
            vp_Timer.In(0.7f, () =>
            {
                if (_isPressAuto)
                {
                    // Marks the hold so the click event that comes with the release is ignored
                    // instead of stopping the new auto spins.
                    _isAutoByPress = true;
                    MaryGameDataPool.AutoSpin = AutoSpinNum;
                    SpinBet();
                }
            });
        };

        UIEventListener.Get(ui.btnExplain.gameObject).onClick = go =>
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            UIFrameUtil.Active(FrameID.MaryGameExplain);
        };

        //初始化界面设置
        ui.toogelAudio.value = CacheData.Data.OnAudio;
        EventDelegate.Add(ui.toogelAudio.onChange, () =>
        {
            // The value check skips onChange calls that do not change the setting, so saving and
            // the sound run only on a real switch.
            if (CacheData.Data.OnAudio != ui.toogelAudio.value)
            {
                CacheData.Data.OnAudio = ui.toogelAudio.value;
                AudioHelper.AudioToggle(ui.toogelAudio.value);
                CacheData.Save(); //保存本地数据
                AudioHelper.PlayButtonAudio(EAudioButton.MovieOnOff);
            }
        });

        #region 动画设置

        ui.toogetMovie.value = _isOnMovie;
        ui.moviePanel.gameObject.SetActive(_isOnMovie);
        EventDelegate.Add(ui.toogetMovie.onChange, () =>
        {
            // Shows or hides the movie panel only when the value really changes.
            if (_isOnMovie != ui.toogetMovie.value)
            {
                AudioHelper.PlayButtonAudio(EAudioButton.MovieOnOff);
                _isOnMovie = ui.toogetMovie.value;
                ui.moviePanel.gameObject.SetActive(_isOnMovie);
            }
        });

        #endregion

        #region 疯狂模式按钮设置

        foreach (var item in ui.btnCZList)
        {
            UIEventListener.Get(item.gameObject).onClick = (go) =>
            {
                // Finds the index of the tapped button and steps its sprite choice through 0, 1,
                // 2, 3 and back to 0.
                for (int i = 0; i < ui.btnCZList.Length; i++)
                {
                    if (go == ui.btnCZList[i].gameObject)
                    {
                        czBtnListSpIndex[i] = (czBtnListSpIndex[i] + 1)%4;
                        setCZButtonList();
                    }
                }
            };
        }

        #endregion
    }

    private void changeBatMoney(int addBatting)
    {
        // Moves one step up or down, clamped to the ends; for example, index 0 with -1 stays 0.
        // The result is saved for the next opening.
        _bettingMoneyIndex = Mathf.Clamp(_bettingMoneyIndex + addBatting, 0, BettingMoney.Length - 1);
        PlayerPrefs.SetInt("MaryBet_BetIndex", _bettingMoneyIndex);
        UpdateBetMoney();
    }

    public void UpdateBetMoney()
    {
        // Writes the chosen step into MaryGameDataPool.BetMoney and then shows TotalAmount read
        // back from the pool.
        if (ui == null) return;
        MaryGameDataPool.BetMoney = BettingMoney[_bettingMoneyIndex];
        ui.labBetMoney.SetValue(MaryGameDataPool.BetMoney, ELabelMoneyType.Money, 4);
        ui.labTotalBetMoney.SetValue(MaryGameDataPool.TotalAmount, ELabelMoneyType.Money, 6);

        setBetMoneyBtnEnabled();
    }

    public void UpdateBetOdds()
    {
        // Redraws the odds on every bet item, then the bet amounts and the head bar at once.
        if (symbolBetItems == null) return;
        foreach (var item in symbolBetItems)
        {
            item.UpdateBetOdds();
        }
        UpdateBetMoney();
        setHeadFansVal(true);
    }

    public void ShowOutMoney()
    {
        if (ui == null) return;
        ui.goOutMoneeyEff.SetActive(true);
        // Hides the payout effect after 1.5 s and then refreshes the lobby money; the null check
        // covers a screen closed in the meantime.
        vp_Timer.In(1.5f, () =>
        {
            if (ui != null)
            {
                ui.goOutMoneeyEff.SetActive(false);
                AppPool.GetController<LobbyController>().UpdateMoney(true, false, false);
            }
        });

        SetOutMoneyState();

        ui.labOutMoney.gameObject.SetActive(true);
        var _ts = ui.labOutMoney.GetComponent<TweenScale>();
        _ts.ResetToBeginning();
        _ts.PlayForward();

        // The trailing true registers the callback for a single run, so the label is hidden once
        // per payout and callbacks do not pile up.
        EventDelegate.Add(_ts.onFinished, new EventDelegate(() => { ui.labOutMoney.gameObject.SetActive(false); }), true);
    }

    // 切换普通/疯狂模式
    private void changeMode()
    {
        // The flag is flipped first; the finish callback below and the branch after it read the
        // new mode.
        MaryGameDataPool.isCrazyMode = !MaryGameDataPool.isCrazyMode;

        // One-shot callback for when the mask has faded in: it swaps every symbol to the new mode
        // behind the mask, reverses the mask and then swaps the panels.
        EventDelegate.Add(ui.taChangeModMask.onFinished, new EventDelegate(() =>
        {
            foreach (var item in MaryGameMgr.RollSymbolItems)
            {
                item.ChangeMode();
            }
            foreach (var item in symbolBetItems)
            {
                item.ChangeMode();
            }

            ui.taChangeModMask.PlayReverse();

            if (MaryGameDataPool.isCrazyMode)
            {
                ui.goNormal.SetActive(false);
                ui.goCrazy.SetActive(true);

                ui.spHead.gameObject.SetActive(false);
                ui.spHeadCZ.gameObject.SetActive(true);

                for (int i = 0; i < czBtnListSpIndex.Length; i++)
                {
                    // Each crazy-mode button gets a random sprite choice from 0 to 3.
                    czBtnListSpIndex[i] = Random.Range(0, 4);
                }
                setCZButtonList();
            }
            else
            {
                ui.spHead.gameObject.SetActive(true);
                ui.spHeadCZ.gameObject.SetActive(false);

                ui.goNormal.SetActive(true);
                ui.goCrazy.SetActive(false);

                // Back in normal mode the last roll's win is shown, the guess button stays off and
                // the controls are unlocked.
                ui.labWinMoney.SetValue(MaryGameDataPool.RollResultWinMoney, ELabelMoneyType.None, 6);
                SetBetAgainButtonEnabled(false);
                SetIsBet(true);
                setHeadFansVal(true);
            }

        }), true);

        if (MaryGameDataPool.isCrazyMode)
        {
            ui.spHead.gameObject.SetActive(false);
            ui.spHeadCZ.gameObject.SetActive(true);

            // Plays the crazy-mode effect first. Its callback fades the mask in at 1.8 s, starts
            // the fans drain at 2 s and spins at 3.5 s.
            AppPool.GetController<CommUIController>().NoticeWinEffect(
                    EWinEffectType.Crazy,
                    FrameID.MaryGame,
                    () =>
                    {
                        vp_Timer.In(1.8f, () =>
                        {
                            ui.taChangeModMask.PlayForward();
                        });

                        vp_Timer.In(2f, () =>
                        {
                            if (ui == null) return;

                            // With k = IterationsTotal - IterationsLeft + 1, the moved amount is
                            // FansBetMoney * k / IterationsTotal. For FansBetMoney 5000 and 50
                            // iterations, k = 1 gives 100, and once IterationsLeft reaches 1 it
                            // gives the full 5000, moving the fans into the crazy-mode bet labels.
                            var _changeFans = (MaryGameDataPool.FansBetMoney * (ulong)(fansTimerHandle.IterationsTotal - fansTimerHandle.IterationsLeft + 1)) / (ulong)fansTimerHandle.IterationsTotal;
                            ui.labFans.SetValue(MaryGameDataPool.FansBetMoney - _changeFans, ELabelMoneyType.Fans, 6);
                            ui.labBetMoneyCZ.SetValue(_changeFans, ELabelMoneyType.Money, 4);
                            ui.labTotalBetMoneyCZ.SetValue(_changeFans * (ulong)MaryGameDataPool.TotalBetNum, ELabelMoneyType.Fans, 6);
                        },
                            50, 0.01f, fansTimerHandle);

                        vp_Timer.In(3.5f, () =>
                        {
                            SpinBet();
                        });
                    });
        }
        else
        {
            vp_Timer.In(1.8f, () =>
            {
                ui.taChangeModMask.PlayForward();
            });
        }
    }

    private void setCZButtonList()
    {
        if (ui == null) return;
        for (int i = 0; i < ui.btnCZList.Length; i++)
        {
            // Sprite choices 0 to 3 map to the sprite names ending in 1 to 4.
            ui.btnCZList[i].normalSprite = "bar_cz_bt_00" + (czBtnListSpIndex[i] + 1);
        }
    }

    public override void InitOnce()
    {
        // Creates one roll item per ring position and binds each to the child sprite at the same
        // index, so the children of SpinSymbolList must be in ring order and number at least
        // SpinNum.
        var _itemSps = ui.SpinSymbolList.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < MaryGameMgr.SpinNum; i++)
        {
            var _item = Object.Instantiate(ui.symbolItemPrefab);
            _item.Initialize(_itemSps[i], i, (EMarySymbolType) MaryGameMgr.SymbolMap[i]);
            MaryGameMgr.RollSymbolItems.Add(_item);

            // 获取开始的id(位置)
            if (i == MaryGameMgr.StartIndex)
            {
                // The item at the random start position begins selected.
                _item.Selected = true;
            }
        }

        var _itemBets = ui.BetSymbolList.GetComponentsInChildren<UIButton>();
        // Creates nine bet items, bound by child order to the buttons under BetSymbolList and to
        // the symbols in BetSymbolMap.
        for (int i = 0; i < 9; i++)
        {
            var _item = Object.Instantiate(ui.symbolBetItemPrefab);
            _item.Initialize(_itemBets[i], i, (EMarySymbolType) MaryGameMgr.BetSymbolMap[i]);
            symbolBetItems.Add(_item);
        }
    }

    public override void InitLang()
    {
        if (ui == null) return;

        // Fills the normal-mode and crazy-mode titles with text from the current language.
        SetLabelValue(ui.btnAutoTitle, AppPool.Lang.Mary_Title_Go);
        SetLabelValue(ui.btnStopTitle, AppPool.Lang.Mary_Title_Stop);
        SetLabelValue(ui.TitleBtnMaxGo, AppPool.Lang.Mary_Title_MaxGo);
        SetLabelValue(ui.TitleTotalBetMoney, AppPool.Lang.Mary_Title_BetTotal);
        SetLabelValue(ui.TitleAgain, AppPool.Lang.Theme_Button_Guess);
        SetLabelValue(ui.TitleWinMoney, AppPool.Lang.Mary_Title_WinMoney);
        SetLabelValue(ui.TitleBetMoney, AppPool.Lang.Mary_Title_EachMoney);
        SetLabelValue(ui.TitleAutoNum, AppPool.Lang.Mary_Title_AutoSpin);

        SetLabelValue(ui.TitleTotalBetMoneyCZ, AppPool.Lang.Mary_Title_BetTotal);
        SetLabelValue(ui.TitleWinMoneyCZ, AppPool.Lang.Mary_Title_WinMoney);
        SetLabelValue(ui.TitleBetMoneyCZ, AppPool.Lang.Mary_Title_EachMoney);
    }

    public void SpinBet()
    {
        // Spinning is refused when offline or when a spin is already running.
        if (AppPool.GetController<SystemController>().IsOffLine)
        {
            return;
        }
        if (_isSpining)
        {
            return;
        }

        // A spin needs a nonzero total bet; heat-free spins skip the gold check below.
        if (MaryGameDataPool.TotalAmount <= 0)
        {
            MsgBox.Show(AppPool.Lang.Mary_Error_BetSymbol);
            return;
        }

        if (AppPool.MData.Gold1 < MaryGameDataPool.TotalAmount && MaryGameDataPool.heatFree == 0)
        {
            // Not enough gold stops auto spins. The first time on a given day the piggy bank opens
            // and the flag is set; after that, a confirm box offers the shop.
            MaryGameDataPool.AutoSpin = 0;
            if (BuyMoneyDataPool.IsToDayPopupPig)
            {
                Confirm.Show(AppPool.Lang.Theme_NoMoney, new EventDelegate(() => UIFrameUtil.Active(FrameID.BuyMoney)), null, true, UIWidget.Pivot.Center, true, true);
            }
            else
            {
                UIFrameUtil.Active(FrameID.PiggyBanke);
                MsgBox.Show(AppPool.Lang.PiggyBanke_Title_NoMoneyTip); // 金币不足! 
                BuyMoneyDataPool.IsToDayPopupPig = true;
            }
            SetIsBet(true);

            return;
        }

        SetIsBet(false);
        SetBetAgainButtonEnabled(false);

        // From here the spin is committed: controls locked, the flag set, and the roll animation
        // started before the server request.
        _isSpining = true;

        if (MaryGameDataPool.heatFree == 0 && MaryGameDataPool.AutoSpin > 0)
        {
            // Uses up one auto spin and shows the stop state with the count that remains.
            MaryGameDataPool.AutoSpin--;

            if (MaryGameDataPool.AutoSpin >= 0)
            {
                AutoButtonState(false);
            }
            else
            {
                AutoButtonState(true);
            }
        }

        ui.labWinMoney.SetValue(0, ELabelMoneyType.Money, 6);
        ui.labWinMoneyCZ.SetValue(0, ELabelMoneyType.Money, 6);

        MaryGameMgr.StartRoll();
        _controller.RequestSpinBet();

        if (!MaryGameDataPool.isCrazyMode)
        {
            AudioHelper.PlayEffectAudio(EAudioEffect.InsertCoins);

            ui.goInsetMoneyEff.SetActive(true);
        }
        // Hides the coin-insert effect after 1.5 s; in crazy mode it was never shown, and hiding
        // it again is harmless.
        vp_Timer.In(1.5f, () =>
        {
            if (ui != null) ui.goInsetMoneyEff.SetActive(false);
        });

        GoogleAnalyticsHelper.LogSpin();

        MaryGameDataPool.SaveBetNumConfig();
    }

    public void SetIsBet(bool isEnabled, bool isForce = false)
    {
        // Controls stay locked during heat-free spins and while the crazy panel is showing,
        // whatever the caller asks.
        if (isEnabled && MaryGameDataPool.heatFree > 0) return;
        if (isEnabled && ui.goCrazy.gameObject.activeSelf) return;

        // With auto spins pending and no force flag, locking keeps the auto button live so the
        // player can stop, and unlocking is skipped so the controls stay locked between auto
        // spins. ReceiveSpinErrorResult passes isForce to get around this.
        if (MaryGameDataPool.heatFree == 0 && MaryGameDataPool.AutoSpin > 0 && !isForce)
        {
            if (!isEnabled)
            {
                ui.btnAuto.isEnabled = true;
                AutoButtonState(false);
            }
            else
            {
                return;
            }
        }
        else
        {
            // In every other case the auto button simply follows isEnabled.
            ui.btnAuto.isEnabled = isEnabled;
        }
        if (isEnabled)
        {
            // Unlocking does not enable both bet buttons blindly; it enables each one only if
            // there is a step left in its direction.
            setBetMoneyBtnEnabled();
            AutoButtonState(true);
        }
        else
        {
            // 如果进入自动和热身模式，则加减按否无效
            ui.btnBetAdd.isEnabled = isEnabled;
            ui.btnBetSub.isEnabled = isEnabled;
        }

        ui.btnMaxBet.isEnabled = isEnabled;
        ui.btnExplain.isEnabled = isEnabled;

        foreach (var item in symbolBetItems)
        {
            item.IsCanBet(isEnabled);
        }

        UIFrameUtil.GetFrame<TopBarFrame>(FrameID.TopBar).BtnReturnEnabled(isEnabled);
    }

    public void ProcessBetAgainButtonEnabled()
    {
        // Guessing is allowed only with no auto or heat-free spins, a win above zero, and IsWinJS
        // false.
        var _isEnabeld = MaryGameDataPool.AutoSpin <= 0 && MaryGameDataPool.heatFree == 0 && MaryGameDataPool.RollResultWinMoney > 0 && !MaryGameDataPool.IsWinJS();
        SetBetAgainButtonEnabled(_isEnabeld);
    }

    public void SetBetAgainButtonEnabled(bool isEnabled)
    {
        ui.btnBetAgain.isEnabled = isEnabled;
    }

    private void AutoButtonState(bool isAutoState)
    {
        // The idle state shows the Go title and the spin count a long hold would start; the
        // running state shows the Stop title and the spins left.
        if (isAutoState)
        {
            ui.btnAuto.normalSprite = "btn_auto";
            ui.btnAutoTitle.gameObject.SetActive(true);
            ui.btnStopTitle.gameObject.SetActive(false);
            ui.labAutoNum.text = AutoSpinNum.ToString();
        }
        else
        {
            ui.btnAuto.normalSprite = "btn_auto2";
            ui.btnAutoTitle.gameObject.SetActive(false);
            ui.btnStopTitle.gameObject.SetActive(true);
            ui.labAutoNum.text = MaryGameDataPool.AutoSpin.ToString();
        }
    }

    private void setBetMoneyBtnEnabled()
    {
        // For example, with three steps and index 2, add is disabled and subtract is enabled.
        ui.btnBetAdd.isEnabled = _bettingMoneyIndex < BettingMoney.Length - 1;
        ui.btnBetSub.isEnabled = _bettingMoneyIndex > 0;
    }
    // 转动结果
    public void RollBetResult()
    {
        // The multi-win effect stays on until EchoResult hides it.
        if (MaryGameDataPool.isMultiWin)
        {
            ui.goMultiWinEffect.SetActive(true);
        }

        MaryGameMgr.ShowResult();
        SetOutMoneyState();
    }

    public void ReceiveSpinErrorResult()
    {
        // Clears the spinning flag and forces the controls open, even with auto spins pending.
        _isSpining = false;
        SetIsBet(true, true);
    }

    // 获得返回
    public void EchoResult()
    {
        ui.goMultiWinEffect.SetActive(false);

        // EchoResult refreshes the guess button and the money, then picks the mode change or the
        // fans animation, and only then clears the spinning flag so no new spin starts first.
        ProcessBetAgainButtonEnabled();

        if (MaryGameDataPool.RollResultWinMoney > 0)
        {
            AppPool.GetController<LobbyController>().UpdateMoney(true, true, true);
        }
        else
        {
            AppPool.GetController<LobbyController>().UpdateMoney(false, false, false);
        }

        // heatFree equal to 3 enters crazy mode and updates the movie stage; a count of 0 while
        // still in crazy mode switches back; any other result only animates the fans.
        if (MaryGameDataPool.heatFree == 3)
        {
            changeMode();
            SetMovieStep();
        }
        else if (MaryGameDataPool.heatFree == 0 && MaryGameDataPool.isCrazyMode)
        {
            changeMode();
        }
        else
        {
            setHeadFansVal();
        }

        _isSpining = false;
    }

    // Fans信仰值
    private void setHeadFansVal(bool isImmediately = false, bool isChangeMovie = true)
    {
        if (ui == null) return;
        // During heat-free spins the bar is full at 190; otherwise it scales headVal out of 200,
        // for example a headVal of 100 gives 95.
        if (MaryGameDataPool.heatFree > 0)
        {
            _headHeight = 190;
        }
        else
        {
            _headHeight = Mathf.RoundToInt(190 * MaryGameDataPool.headVal / 200f);
        }

        if (isImmediately)
        {
            // An immediate update sets the height and the smoothed value together; otherwise
            // Update eases the bar toward the new target.
            ui.spHead.height = _headHeight;
            _headHeightF = ui.spHead.height;
        }
        else
        {
            _isUpdateHeadBar = true;
        }

        if (isImmediately)
        {
            ui.labFans.SetValue(MaryGameDataPool.Fans, ELabelMoneyType.Fans, 6);
            ui.labFans.label.color = Color.green;
        }
        else
        {
            // The count-up starts from the value on the label now. Outside crazy mode the label
            // turns red when the fans drop and green when they rise.
            var _oldFansVal = (long)ui.labFans.Value;
            var _currval = 0L;
            var _fansNum = (long)MaryGameDataPool.Fans;

            if (!MaryGameDataPool.isCrazyMode)
            {
                if (_oldFansVal > _fansNum)
                    ui.labFans.label.color = Color.red;
                else
                    ui.labFans.label.color = Color.green;
            }

            vp_Timer.In(0.1f, () =>
            {
                if (ui == null) return;

                // Each step adds k/IterationsTotal of the difference, with k as in the crazy
                // drain; for example, from 1000 to 2000 over 50 iterations the first step shows
                // 1020.
                _currval = _oldFansVal + (fansTimerHandle.IterationsTotal - fansTimerHandle.IterationsLeft + 1)*(_fansNum - _oldFansVal)/fansTimerHandle.IterationsTotal;
                ui.labFans.SetValue((ulong)_currval, ELabelMoneyType.Fans, 6);
            },
                                50, 0.01f, fansTimerHandle);
        }

        if (isChangeMovie)
        {
            SetMovieStep();
        }
    }

    public void SetMovieStep()
    {
        // Work is done only when the stage changes: it sets which sound object is active (stage 1
        // uses index 0), the music, and the movie.
        var _step = MaryGameDataPool.getMoveStep();
        if (_moveStep != _step)
        {
            _moveStep = _step;

            for (int i = 0; i < ui.audioEffectList.Length; i++)
            {
                ui.audioEffectList[i].SetActive(i == _moveStep - 1);
            }

            SetSetpAudio();

            assetname = "Mary_Movie" + _step;
            // A cached movie is switched to at once; otherwise it is loaded, parented under the
            // movie panel with a reset transform, kept hidden, cached under its asset name and
            // then switched to.
            if (_goMovies.ContainsKey(assetname))
            {
                changeMoveTween();
            }
            else
            {
                new AssetObject("ui/marymovie/movie" + _step, assetname, (assobj) =>
                {
                    if (ui == null) return;
                    var _go = Object.Instantiate(assobj.asset) as GameObject;

                    _go.layer = ui.moviePanel.layer;
                    _go.transform.parent = ui.moviePanel.transform;
                    _go.transform.localPosition = Vector3.zero;
                    _go.transform.localRotation = Quaternion.identity;
                    _go.transform.localScale = Vector3.one;
                    _go.SetActive(false);

                    _goMovies.Add(assobj.assetName, _go);
                    changeMoveTween();
                }, null, true);
            }
        }
    }

    private void changeMoveTween()
    {
        // When a movie is already showing, the two masks fade in and the one-shot callback shows
        // only the current assetname before they fade back out; with none showing, the switch
        // happens with no fade.
        foreach (var item in _goMovies.Values)
        {
            if (item.activeSelf)
            {
                ui.taChangeMovieMask0.PlayForward();
                ui.taChangeMovieMask1.PlayForward();
                EventDelegate.Add(ui.taChangeMovieMask0.onFinished, new EventDelegate(() =>
                {
                    foreach (var item2 in _goMovies.Keys)
                    {
                        _goMovies[item2].SetActive(item2 == assetname);
                    }

                    ui.taChangeMovieMask0.PlayReverse();
                    ui.taChangeMovieMask1.PlayReverse();
                }), true);
                return;
            }
        }

        foreach (var item in _goMovies.Keys)
        {
            _goMovies[item].SetActive(item == assetname);
        }
    }

    public void SetSetpAudio()
    {
        var _bgm = EAudioBGM.MaryTheme1;
        // Stages outside 1 to 4 keep the first theme.
        switch (_moveStep)
        {
            case 1:
                _bgm = EAudioBGM.MaryTheme1;
                break;
            case 2:
                _bgm = EAudioBGM.MaryTheme2;
                break;
            case 3:
                _bgm = EAudioBGM.MaryTheme3;
                break;
            case 4:
                _bgm = EAudioBGM.MaryTheme4;
                break;
        }

        AudioHelper.PlayBackgroundAudio(_bgm);
    }

    public void SetOutMoneyState()
    {
        if (ui != null) ui.goOutCoinsTip.SetActive(MaryGameDataPool.isFull);
    }

    public void AddWinMoney()
    {
        // Counts from the round's last total to its new total on the label of the current mode,
        // clamped so the label never goes past the new total.
        var lab = MaryGameDataPool.isCrazyMode ? ui.labWinMoneyCZ : ui.labWinMoney;
        lab.SetValue(MaryGameDataPool.RoundLastTotalWinMoney, ELabelMoneyType.Money, 6);

        vp_Timer.In(0.1f, () =>
        {
            if (ui == null) return;

            var _currval = MaryGameDataPool.RoundLastTotalWinMoney + (ulong)(winEffTimerHandle.IterationsTotal - winEffTimerHandle.IterationsLeft + 1)*(MaryGameDataPool.RoundTotalWinMoney - MaryGameDataPool.RoundLastTotalWinMoney)/
                           (ulong)winEffTimerHandle.IterationsTotal;
            if (_currval > MaryGameDataPool.RoundTotalWinMoney)
                _currval = MaryGameDataPool.RoundTotalWinMoney;
            lab.SetValue(_currval, ELabelMoneyType.Money, 6);

        }, 50, 0.01f, winEffTimerHandle);
    }

    public void ContinueAutoSpin()
    {
        // Starts the next spin only while auto spins or heat-free spins remain.
        if (MaryGameDataPool.AutoSpin > 0 || MaryGameDataPool.heatFree > 0)
        {
            SpinBet();
        }
    }

    public override void Update()
    {
        if (_isUpdateHeadBar)
        {
            // Within 2 pixels the bar snaps to the target and the easing stops; otherwise each
            // frame moves it deltaTime * 5 of the way, so at 60 fps about 8% of the gap is closed
            // per frame.
            if (Mathf.Abs(ui.spHead.height - _headHeight) < 2)
            {
                _headHeightF = _headHeight;
                _isUpdateHeadBar = false;
            }

            _headHeightF = Mathf.Lerp(_headHeightF, _headHeight, Time.deltaTime*5);
            ui.spHead.height = Mathf.RoundToInt(_headHeightF);
        }
    }
}
