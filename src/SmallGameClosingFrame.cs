/*
 * Result screen for a bonus round scored as a percentage. Init resets a five-tick exit countdown
 * and at once sends the 5016 request with the score. Refresh shows the bet, the win and the
 * percentage, and Update counts down and closes the frame, as the return button does. DeActive
 * hands the top bar back to the theme screen and resumes automatic or free spins after 0.5 s, or
 * else re-enables manual betting.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System;
using UnityEngine;

public class SmallGameClosingFrame : BaseFrame {


    public SmallGameClosingFrame() : base(FrameID.SmallGameClosing, "Game/SmallGameClosingUI") { }

    private bool isUpdateTime = false;
    float _autoExitTime = 5;
    float _timeCount = 0.0f;

    SmallGameClosingUI ui {
        get { return FrameObj ? FrameObj.GetComponent<SmallGameClosingUI>() : null; }
    }

    public override void Refresh()
    {
        EchoMoneyData();
    }

    public override void Init()
    {
        isUpdateTime = true;
        _autoExitTime = 5;
        _timeCount = 0;

        GetAward();
        base.Init();
    }
    
    public override void DeActive()
    {
        UIFrameUtil.GetFrame<TopBarFrame>(FrameID.TopBar).PrentFrameID = FrameID.OneTheme;
        // When free spins remain they take priority over auto-spin.
        if(ThemeDataPool.AutoSpin > 0 || AppPool.GData.Free > 0) {
            vp_Timer.In(0.5f,delegate {
                if(AppPool.GData.Free > 0) {
                    AppPool.GetController<OneThemeController>().AutoFreeBet(true);
                    
                } else {
                    AppPool.GetController<OneThemeController>().SpinBet();
                    
                }
            });
        } else {
            AppPool.GetController<OneThemeController>().SetIsBet(true);
        }
        isUpdateTime = false;
        base.DeActive();
    }

    public override void InitControl()
    {
        UIEventListener.Get(ui.btnReturn.gameObject).onClick = delegate(GameObject go) {
            AudioHelper.PlayButtonAudio(EAudioButton.Spin);
            DeActive();
        };
    }

	public override void InitLang() 
    {
        if(ui == null) {
            return;
        }
        SetLabelValue(ui.TitleResult,AppPool.Lang.SmallGame_Title_Result);
        SetLabelValue(ui.TitleBetMoney,AppPool.Lang.SmallGame_Title_BetMoney);
        SetLabelValue(ui.TitleMult,AppPool.Lang.SmallGame_Title_Mult);

        SetLabelValue(ui.TitleResult,AppPool.Lang.SmallGame_Title_Result);
        SetLabelValue(ui.TitleTotal,AppPool.Lang.SmallGame_Title_Total);
        SetLabelValue(ui.labAutoExit,String.Format (AppPool.Lang.Comm_Button_ExitTime,_autoExitTime));

	}

    private void EchoMoneyData()
    {
        ui.labBetMoney.text = ThemeDataPool.TotalAmount.ToMoney();
        // The score is a percentage applied with integer math: a bet of 2000 with score 150 gives
        // 2000*150/100 = 3000, and the next label reads 150%.
        ui.labGetMoney.text = (ThemeDataPool.TotalAmount * (ulong)ThemeDataPool.SmallGameScore / 100).ToMoney();
        ui.labMutl.text = ThemeDataPool.SmallGameScore + "%";
    }

    private void GetAward()
    {
        ThemeDataPool.SmallGameType = 1;
        SmallGameRequest_5016 request = new SmallGameRequest_5016() {
            roleName = AppPool.GData.RoleName,
            roleId = AppPool.GData.RoleId,
            score = (float)ThemeDataPool.SmallGameScore/100
        };
        AppPool.HttpGameAction.SendToGameServer<SmallGameRequest_5016>(WebProtocol.SmallGame_5016,request);
    }

    public override void Update()
    {
        if(isUpdateTime) {
            // About one tick per second: the first frame makes _timeCount positive, each tick
            // subtracts 1, and the next tick comes once about a second of deltaTime brings it
            // above 0 again. From 5 the label counts 4 down to 0, and the tick after that closes
            // the frame.
            _timeCount += Time.deltaTime;
            if(_timeCount > 0) {
                _timeCount--;
                if(_autoExitTime == 0) {
                    DeActive();
                } else {
                    _autoExitTime--;
                    ui.labAutoExit.text = String.Format(AppPool.Lang.Comm_Button_ExitTime,_autoExitTime);
                }
            }
        }
    }
}
