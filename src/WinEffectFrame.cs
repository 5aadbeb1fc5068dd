/*
 * Shows the win effect chosen by CommUIController. NoticeWinEffect stores the type, the game frame
 * and an optional callback, then activates the frame; Init wires the buttons and calls show. show
 * reads the stake and the win from the pool of the calling game, then either counts a small label
 * up to the win or counts the big panel from the stake up to the win. Both counts use 50 ticks on
 * the shared winEffTimerHandle. CloseWinEffect and CloseNormalWinEffect animate the effect out,
 * deactivate it, and hand betting back to the game frame.
 */
using UnityEngine;
using System;

/// <summary>
/// 赢钱特效显示 frame
/// </summary>
public class WinEffectFrame : BaseFrame
{
    /// <summary>
    /// These three are set by NoticeWinEffect and read later by show and by the button handlers.
    /// </summary>
    private FrameID _gameFrameId;
    private EWinEffectType _wintype;
    private Action _showEvent;

    public WinEffectFrame()
        : base(FrameID.WinEffect, "CommUI/WinEffectUI", false, true)
    {
    }

    /// <summary>
    /// Shared by both count-up timers; its iteration counters give the progress of each tick.
    /// </summary>
    private vp_Timer.Handle winEffTimerHandle = new vp_Timer.Handle();

    private WinEffectUI ui { get { return this.FrameObj ? this.FrameObj.GetComponent<WinEffectUI>() : null; } }

    /// <summary>
    /// 显示赢钱特效
    /// </summary>
    public void NoticeWinEffect(EWinEffectType type, FrameID gameFrame, Action showEvent)
    {
        this._gameFrameId = gameFrame;
        this._wintype = type;
        this._showEvent = showEvent;
        this.Active();
    }




    private void show()
    {
        if (this.ui == null)
        {
            return;
        }

        // The callback runs before any widget changes, including for types that show nothing.
        if (this._showEvent != null)
        {
            this._showEvent();
        }
        ulong totalAmount = 0;
        ulong winMoney = 0;
        // For frames other than OneTheme and MaryGame, both amounts stay 0.
        switch (this._gameFrameId)
        {
        case FrameID.OneTheme:
            this.SetUILayer(UIFrameUtil.GetFrame<OneThemeFrame>(FrameID.OneTheme).IsUILayer);
            totalAmount = ThemeDataPool.TotalAmount;
            winMoney = ThemeDataPool.betOtherInfo.prizeTotal;
            break;
        case FrameID.MaryGame:
            this.SetUILayer(UIFrameUtil.GetFrame<MaryGameFrame>(FrameID.MaryGame).IsUILayer);
            totalAmount = MaryGameDataPool.TotalAmount;
            winMoney = MaryGameDataPool.RollResultWinMoney;
            break;
        }
        switch (this._wintype)
        {
            case EWinEffectType.BigWin:
                this.ui.spWinEffLogo.spriteName = "bigwin";
                break;
            case EWinEffectType.SuperWin:
                this.ui.spWinEffLogo.spriteName = "superwin-";
                break;
            case EWinEffectType.JackpotWin:
                this.ui.spWinEffLogo.spriteName = "jc";
                // Jackpot hides the guess-again button; the other big types leave it as it was.
                this.ui.btnWinEffectAgain.gameObject.SetActive(false);
                break;
            case EWinEffectType.None:
                this.ui.goNormalWinEff.SetActive(true);
                this.ui.twNormalWin.ResetToBeginning();
                this.ui.labNormalWinEff.text = "0";
                this.ui.labNormalWinEff.gameObject.SetActive(true);
                vp_Timer.In(0.1f, () =>
                {
                    if (this.ui == null)
                    {
                        return;
                    }
                    // The label reaches the win in 50 equal steps, capped at the win. With a win
                    // of 1000, the first tick shows 20 and the 50th shows 1000.
                    ulong _winMoney = (ulong)((winEffTimerHandle.IterationsTotal - winEffTimerHandle.IterationsLeft + 1) * (long)winMoney) / (ulong)winEffTimerHandle.IterationsTotal;
                    if (_winMoney > winMoney)
                    {
                        _winMoney = winMoney;
                    }
                    this.ui.labNormalWinEff.text = _winMoney.ToMoney();
                }, 50, 0.01f, winEffTimerHandle);
                return;
            case EWinEffectType.Crazy:
                this.ui.goWinCrazy.SetActive(true);
                // Crazy shows its own object and closes itself after 3 seconds, without any
                // count-up.
                vp_Timer.In(3, () =>
                {
                    this.DeActive();
                });
                return;
            default:
                return;
        }
        this.ui.goWinEff.SetActive(true);
        this.ui.labWinEffMoney.text = totalAmount.ToMoney();
        this.ui.btnGrid.Reposition();
        vp_Timer.In(0.1f, () =>
        {
            if (this.ui == null)
            {
                return;
            }
            // The panel counts from the stake up to the win. With stake 100 and win 600, the first
            // tick shows 110 and the 50th shows 600.
            ulong _totalAmount = totalAmount + (ulong)((winEffTimerHandle.IterationsTotal - winEffTimerHandle.IterationsLeft + 1) * (long)(winMoney - totalAmount)) / (ulong)winEffTimerHandle.IterationsTotal;
            if (_totalAmount > winMoney)
            {
                _totalAmount = winMoney;
            }
            this.ui.labWinEffMoney.text = _totalAmount.ToMoney();
        }, 50, 0.01f, winEffTimerHandle);
    }

    public override void Init()
    {
        // Close allows auto spin to continue; guess-again and share pass false, so no next spin is
        // started.
        UIEventListener.Get(this.ui.btnWinEffClose.gameObject).onClick = (go) =>
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            this.CloseWinEffect(true);
        };
        UIEventListener.Get(this.ui.btnWinEffectAgain.gameObject).onClick = (go) =>
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            UIFrameUtil.Active(FrameID.PatBigSmall);
            this.CloseWinEffect(false);
        };
        UIEventListener.Get(this.ui.btnWinEffectShare.gameObject).onClick = (go) =>
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            if (this._gameFrameId == FrameID.MaryGame)
                FacebookHelper.WimMoneyShare(MaryGameDataPool.TotalAmount, MaryGameDataPool.RollResultWinMoney);
            else
                FacebookHelper.WimMoneyShare(ThemeDataPool.TotalAmount, ThemeDataPool.betOtherInfo.prizeTotal);
            this.CloseWinEffect(false);
        };
        this.show();
        base.Init();
    }

    public override void InitLang()
    {
        if (this.ui == null)
        {
            return;
        }
        SetLabelValue(this.ui.btnWinEffectShareTitle, AppPool.Lang.Comm_Button_Share);
        SetLabelValue(this.ui.btnWinEffectAgainTitle, AppPool.Lang.Theme_Button_Guess);
    }

    public void CloseNormalWinEffect()
    {
        if (this.Actived && this.ui != null)
        {
            this.ui.twNormalWin.PlayReverse();
            try
            {
                // Deactivates once the reverse tween ends, as a one-shot handler. If adding it
                // throws, the frame deactivates at once.
                EventDelegate.Add(this.ui.twNormalWin.onFinished, new EventDelegate(() =>
                {
                    this.DeActive();
                }), true);
            }
            catch (Exception)
            {
                this.DeActive();
            }
        }
    }

    public void CloseWinEffect(bool isAutoSpin)
    {
        // Does nothing unless the big panel is visible, so it does not close the small effect.
        if (this.ui == null || !this.ui.goWinEff.gameObject.activeSelf)
        {
            return;
        }
        Animator anm = this.ui.goWinEff.GetComponentInChildren<Animator>();
        // State 1 plays the exit animation. After 0.5 seconds State goes back to 0 and the panel
        // is hidden, ready for the next show.
        anm.SetInteger("State", 1);
        vp_Timer.In(0.5f, () =>
        {
            if (this.ui != null)
            {
                anm.SetInteger("State", 0);
                this.ui.goWinEff.SetActive(false);
                switch (this._gameFrameId)
                {
                case FrameID.OneTheme:
                    // The next spin is started only when the close button was used and auto spin
                    // is still on; betting is unlocked in either case.
                    if (isAutoSpin && ThemeDataPool.AutoSpin > 0)
                    {
                        UIFrameUtil.GetFrame<ThemeFrame>(FrameID.Theme).SpinBet();
                    }
                    UIFrameUtil.GetFrame<ThemeFrame>(FrameID.Theme).SetIsBet(true, false);
                    break;
                case FrameID.MaryGame:
                    // For MaryGame, remaining free heat spins also continue the spinning, not only
                    // auto spin.
                    if (isAutoSpin)
                    {
                        if (MaryGameDataPool.AutoSpin > 0 || MaryGameDataPool.heatFree > 0)
                        {
                            UIFrameUtil.GetFrame<MaryGameFrame>(FrameID.MaryGame).SpinBet();
                        }
                    }
                    UIFrameUtil.GetFrame<MaryGameFrame>(FrameID.MaryGame).SetIsBet(true, false);
                    break;
                }
                this.DeActive();
            }
        });
    }
}
