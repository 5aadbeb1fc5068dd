/*
 * Runs a pick-a-card bonus round. Refresh takes the multipliers from HTData["Multiple"] and lays
 * out nine face-down GuessIcons. Each pick reveals the next multiplier in array order, whichever
 * card is clicked, and adds it to totalMultiple. Once all are revealed the rest flip to random
 * decoys, and the award is claimed by button or countdown by sending request 5016; OpenEndInfo
 * then shows the bet times the total multiplier. _autoState drives Update: 0 counts down to an
 * auto-pick, 1 waits for the reveal, 2 counts down to an auto-claim, 3 counts down to exit.
 */
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System;
using UnityEngine;

public class SmallGameFrame : BaseFrame {

    /// <summary>
    /// Multipliers in the order they are revealed; the array's length is how many cards the player
    /// may open.
    /// </summary>
    private int[] arrMultiple;
    private int totalMultiple = 0;
    private int openedCount = 0;

    List<GuessIcon> lstGuessIcon = new List<GuessIcon>();
    /// <summary>
    /// Set to 2 by the reveal timer in OpenOne and to 3 once the award request is sent; a value of
    /// 3 also blocks further GetAward calls.
    /// </summary>
    int _autoState = 0;
    int _autoOpenTime = 30;
    int _autoExitTime = 5;
    int _autoGetTime = 5;
    float _timeCount = 0.0f;

    public SmallGameFrame() : base(FrameID.SmallGame, "Game/SmallGameUI") { }

    SmallGameUI ui {
        get { return FrameObj ? FrameObj.GetComponent<SmallGameUI>() : null; }
    }

    public override void Refresh()
    {
        arrMultiple = (int[])HTData["Multiple"];
        InitData();
    }

    public override void DeActive()
    {
        UIFrameUtil.GetFrame<TopBarFrame>(FrameID.TopBar).PrentFrameID = FrameID.OneTheme;
        openedCount = 0;
        totalMultiple = 0;
        // Only the list is cleared here; the next Refresh builds nine new icons.
        lstGuessIcon.Clear();
        if(ThemeDataPool.AutoSpin > 0 || AppPool.GData.Free > 0) {
            if(AppPool.GData.Free > 0) {
                AppPool.GetController<OneThemeController>().AutoFreeBet(true);

            } else {
                AppPool.GetController<OneThemeController>().SpinBet();

            }
        } else {
            AppPool.GetController<OneThemeController>().SetIsBet(true);
        }
        base.DeActive();
    }

    public override void Init()
    {
        UIFrameUtil.DeActive(FrameID.RoleMain);
        _autoOpenTime = 30;
        _autoExitTime = 5;
        _autoGetTime = 5;
        _autoState = 0;
        UIFrameUtil.GetFrame<TopBarFrame>(FrameID.TopBar).PrentFrameID = FrameID.SmallGame;
        ui.goEndInfo.SetActive(false);

        // btnGetMoney is itself a UIEventListener, so its onClick is set directly.
        ui.btnGetMoney.onClick = delegate(GameObject go) {
            AudioHelper.PlayButtonAudio();
            GetAward();
        };

        UIEventListener.Get(ui.btnReturn.gameObject).onClick = delegate(GameObject go) {
            AudioHelper.PlayButtonAudio();
            DeActive();
        };
        base.Init();
    }

    public override void InitControl()
    {
        ui.Background.mainTexture = ThemeResources.GetBackground();
    }

	public override void InitLang() 
    {
        if(ui == null) {
            return;
        }
        SetLabelValue(ui.Title,AppPool.Lang.SmallGame_Title);
        SetLabelValue(ui.labAutoOpen,String.Format (AppPool.Lang.SmallGame_AutoOpen_Countdown,_autoOpenTime));
        SetLabelValue(ui.labAutoGet,String.Format (AppPool.Lang.Comm_Button_GetMoneyTime,_autoGetTime));
        SetLabelValue(ui.labAutoExit,String.Format (AppPool.Lang.Comm_Button_ExitTime,_autoExitTime));

        SetLabelValue(ui.TitleResult,AppPool.Lang.SmallGame_Title_Result);
        SetLabelValue(ui.TitleBetMoney,AppPool.Lang.SmallGame_Title_BetMoney);
        SetLabelValue(ui.TitleMult,AppPool.Lang.SmallGame_Title_Mult);

        SetLabelValue(ui.TitleResult,AppPool.Lang.SmallGame_Title_Result);
        SetLabelValue(ui.TitleTotal,AppPool.Lang.SmallGame_Title_Total);
        SetLabelValue(ui.labAutoExit,String.Format (AppPool.Lang.Comm_Button_ExitTime,_autoExitTime));

	}

    private void InitData()
    {
        CreateGuessIcon();
        EchoMoneyData();
    }

    private void EchoMoneyData()
    {
    }

    private void CreateGuessIcon()
    {
        for(int i = 0; i < 9; i++) {

            GuessIcon tempIcon = GameObject.Instantiate(ui.guessIcon);

            tempIcon.Initialize(ui.gridList.gameObject);

            InitGuessIconData(tempIcon);

            lstGuessIcon.Add(tempIcon);
        }

    }

    private void InitGuessIconData(GuessIcon guessIcon)
    {
        UIEventListener.Get(guessIcon.CloseState).onClick = delegate(GameObject go) {
            // Clicks on cards already open, or after every multiplier has been used, are ignored.
            if(!guessIcon.isOpen && openedCount < arrMultiple.Length) {
                OpenOne(guessIcon);
                AudioHelper.PlayEffectAudio(EAudioEffect.Correct);
            }
        };
    }

    private void OpenOne(GuessIcon ico)
    {
        if(openedCount < arrMultiple.Length) {
            totalMultiple += arrMultiple[openedCount];

            // The card shows the value at openedCount, so the result is fixed by the array order,
            // not by which card was picked.
            ico.OpenIcon(arrMultiple[openedCount]);
  
            openedCount++;
         
            if(openedCount == arrMultiple.Length) {
                // After a 1.5 s pause the unpicked cards flip, then the claim countdown starts
                // unless the award was already claimed.
                vp_Timer.In(1.5f,delegate {
                    OpenOther();
                    if(_autoState != 3) {
                        _autoState = 2;
                    }
                });
            }
        }
    }

    public void OpenEndInfo()
    {
        ui.gameBody.SetActive(false);
        ui.goEndInfo.SetActive(true);
        ui.labBetMoney.text = ThemeDataPool.TotalAmount.ToMoney();
        // For example, a bet of 100 with multipliers {2, 3} shows X5 and a win of 500.
        ui.labGetMoney.text = (ThemeDataPool.TotalAmount * (ulong)totalMultiple).ToMoney();
        ui.labMutl.text = "X" + totalMultiple.ToString();
    }

    public void OpenOther()
    {
        for(int i = 0; i < lstGuessIcon.Count; i++) {
            GuessIcon icon = lstGuessIcon[i];
            if(!icon.isOpen) {
                // Decoys draw 1 to 4, since the int Random.Range excludes its upper bound.
                int _rmd = UnityEngine.Random.Range(1,5);
                icon.OpenIcon(_rmd);
            }
        }
    }

    public void RandomOpen()
    {
        if(openedCount < arrMultiple.Length) {
            List<int> lstClosedIndex = new List<int>();
            for(int i = 0; i < lstGuessIcon.Count; i++) {
                if(!lstGuessIcon[i].isOpen) {
                    lstClosedIndex.Add(i);
                }
            }

            // Picks random closed cards until every multiplier is used or no closed card is left;
            // each chosen index is removed so none is picked twice.
            while(openedCount < arrMultiple.Length) {
                if(lstClosedIndex.Count == 0) {
                    break;
                }
                int _rmd = lstClosedIndex[UnityEngine.Random.Range(0,lstClosedIndex.Count)];
                OpenOne(lstGuessIcon[_rmd]);
                lstClosedIndex.Remove(_rmd);
            }
            // One sound plays for the whole batch, where a manual pick plays one per click.
            AudioHelper.PlayEffectAudio(EAudioEffect.Correct);
        } 
    }

    private void GetAward()
    {
        if(_autoState == 3) {
            return;
        }
        // Claiming needs every multiplier revealed; otherwise a message reports how many picks
        // remain, so 3 of 5 opened reports 2.
        if(openedCount == arrMultiple.Length) {
            SmallGameRequest_5016 request = new SmallGameRequest_5016() {
                roleName = AppPool.GData.RoleName,
                roleId = AppPool.GData.RoleId
            };
            AppPool.HttpGameAction.SendToGameServer<SmallGameRequest_5016>(WebProtocol.SmallGame_5016,request);//请求获得该次游戏结算以及用户获得的游戏金币

            _autoState = 3;

        } else {
            MsgBox.Show(String.Format(AppPool.Lang.SmallGame_Error_HasNum,arrMultiple.Length-openedCount),UIWidget.Pivot.Center);

        }
    }

    public override void Update()
    {
        if(ui == null) {
            return;
        }

        // About one tick per second: adding deltaTime makes _timeCount positive and each tick
        // subtracts 1, so the first tick comes on the first frame and later ones about a second
        // apart.
        _timeCount += Time.deltaTime;
        if(_timeCount > 0) {
            _timeCount--;
            if(_autoState == 0) {
                // With the default of 30 the label counts 29 down to 0, and the next tick
                // auto-picks.
                if(_autoOpenTime == 0) {
                    _autoState = 1;
                    RandomOpen();
                } else {
                    _autoOpenTime--;
                    ui.labAutoOpen.text = String.Format(AppPool.Lang.SmallGame_AutoOpen_Countdown,_autoOpenTime);
                }
            } else if(_autoState == 2) {
                // State 2 is set only after every multiplier is revealed, so GetAward here sends
                // the claim rather than the remaining-picks message.
                if(_autoGetTime == 0) {
                    GetAward();
                } else {
                    _autoGetTime--;
                    ui.labAutoGet.text = String.Format(AppPool.Lang.Comm_Button_GetMoneyTime,_autoGetTime);
                }
            } else if(_autoState == 3) {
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
