/*
 * Runs the money wheel window with two ways to spin: a counted spin that requests its result from
 * the lobby controller, and a worship spin whose amount is known when it starts. Both build the
 * same endless rotation in mySequence. ShowWheelAward replaces it with a four-second ease-out onto
 * the slot holding the amount, then wheelComplete restores the buttons, plays the coin sound and
 * refreshes money. With no spins left, the buy panel opens instead. The worship button is enabled
 * and disabled together with the spin button.
 */
using System;
using Holoville.HOTween;
using UnityEngine;

public class WheelFrame : BaseFrame
{
	public WheelFrame() : base(FrameID.Wheel, "Lobby/WheelUI", false,true) { }
	WheelUI ui
	{
		get { return FrameObj == null ? null : FrameObj.GetComponent<WheelUI>(); }
	}

	Sequence mySequence;

	private float speed = 1800f;
	
	public override void Active()
	{
		if (WheelDataPool.awardMoneyConfig == null)
		{
			AppPool.GetController<LobbyController>().RequestWheelList(EWheelType.Money);
		}
        // The worship rank is requested on every activation, unlike the prize list, which is
        // fetched only while null.
        AppPool.GetController<LobbyController>().RequestWheelWorshipRank();
		base.Active();
		AppPool.GetController<LobbyController>().IsShowLobbyEffect(false);
	}

	/// <summary>
	/// Closing waits for a running spin unless wheelIsError is set; the lobby effect returns only
	/// when the window actually closes.
	/// </summary>
	public override void DeActive()
	{
		//   滚轮转动动画
		if (mySequence != null && !mySequence.isComplete && !WheelDataPool.wheelIsError)
			return;
		AppPool.GetController<LobbyController>().IsShowLobbyEffect(true);
		base.DeActive();
	}
	public override void Refresh()
	{
		if (ui)
		{
			WheelDataPool.CreateRandAward();
			UpdateNum();
			for (int i = 0; i < ui.labAwardList.Length; i++)
			{
				// Slot labels are filled from RandonAward by index, so labAwardList must not be
				// longer than RandonAward.
				ui.labAwardList[i].text = WheelDataPool.RandonAward[i].ToMoney();
			}
		}
	}

	public void UpdateNum()
	{
		if (ui)
		{
			ui.labLeftNum.text = WheelDataPool.LeftNum.ToString();
		}
	}

	public override void InitControl()
    {
		// The buy panel starts hidden and opens only from a spin attempt with no spins left.
		ui.goBuy.SetActive(false);
        ui.bcWheelCursor.isTrigger = true;
		UIEventListener.Get(ui.btnClose.gameObject).onClick = delegate(GameObject go)
		{
			AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);	
			DeActive();
		};
		UIEventListener.Get(ui.btnSpin.gameObject).onClick = delegate(GameObject go)
		{
			AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
			if (WheelDataPool.LeftNum > 0)
			{
				AudioHelper.PlayEffectAudio(EAudioEffect.Dspinsound);
				// 飞到中间
				SetSpinEnabled(false);
				mySequence = new Sequence(new SequenceParms());
				ui.bcWheelCursor.isTrigger = false;
				// 0.3 seconds to 45 degrees, then 100000 seconds of linear rotation at 1800
				// degrees per second, running until ShowWheelAward clears it.
				mySequence.Append(HOTween.To(ui.goWhele.transform, 0.3f, new TweenParms().Prop("localRotation", Vector3.forward * 45).Ease(EaseType.Linear)));
				mySequence.Append(HOTween.To(ui.goWhele.transform, 100000, new TweenParms().Prop("localRotation", -Vector3.forward * speed * 100000).Ease(EaseType.Linear)));
				mySequence.InsertCallback(0.8f, delegate
				{
					AppPool.GetController<LobbyController>().RequestWheel(EWheelType.Money);
				});
				mySequence.Play();
			}
			else
			{
				ui.goBuy.SetActive(true);
			}
		};
		UIEventListener.Get(ui.btnCloleBuy.gameObject).onClick = delegate(GameObject go)
		{
			AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);	
			ui.goBuy.SetActive(false);
		};
		UIEventListener.Get(ui.btnBuy.gameObject).onClick = delegate(GameObject go)
		{
			AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            // The charged amount must stay equal to the 0.99 that InitLang writes into the cost
            // label.
            FacebookHelper.Pay(0.99f);
		};
    }
    public override void InitLang()
    {
        if (ui == null)
            return;
		SetLabelValue(ui.TitleLeftNum, AppPool.Lang.Wheel_Title_SurplusNum);
		SetLabelValue(ui.TitleBuyTitle, AppPool.Lang.Wheel_Title_BuyTitle);
		SetLabelValue(ui.TitleBuyCost, string.Format(AppPool.Lang.Wheel_Title_BuyCost,"0.99"));
        SetLabelValue(ui.TitleBtnBuy, AppPool.Lang.Comm_Button_Buy);
    }

    public void ShowWheelAward(ulong money,bool isWorship=false)
    {
        if (ui == null)
        {
			wheelComplete(money,isWorship);
            return;
        }
        int index = -1;
        // When values repeat, the last slot equal to the amount is chosen.
        for(int i=0;i< WheelDataPool.RandonAward.Length;i++)
        {
            if (money == WheelDataPool.RandonAward[i])
            {
                index = i;
            }
        }
        if (index == -1) // 没找到对应的值
        {
            // An amount that is not on the wheel stops the spin in place and completes at once.
            mySequence.Clear();// 停下转动
            wheelComplete(money,isWorship);
            return;
        }
        mySequence.Clear();// 清理上次的动画信息
        // For slot 3: 1800 + 135 + 22.5, plus a jitter of -18 to 17, gives a stop between 1939.5
        // and 1974.5 degrees.
        mySequence.Append(HOTween.To(ui.goWhele.transform, 4, new TweenParms().Prop("localRotation", -Vector3.forward * (speed+index*45+UnityEngine.Random.Range(-18,18) + 22.5f)).Ease(EaseType.EaseOutCirc)));
        mySequence.AppendCallback(delegate
        {
			wheelComplete(money,isWorship);
        });
        mySequence.Play();
        
    }
	private void wheelComplete(ulong money,bool isWorship)
    {
        if (ui != null)
        {
			ui.labLeftNum.text = WheelDataPool.LeftNum.ToString();
			ui.bcWheelCursor.isTrigger = true;
            SetSpinEnabled(true);
        }
		AudioHelper.PlaySpecialAudio(EAudioSpecial.Coinsmove);
		// Money is refreshed whatever the amount, including for worship results.
		AppPool.GetController<LobbyController>().UpdateMoney(true, true, false);
    }

	public void SetSpinEnabled(bool value)
	{
		if (ui != null)
		{
			ui.btnSpin.isEnabled = value;
			// The worship button follows the spin button, so neither can start while a spin is
			// running.
			ui.worship.WorshipBuootnEnable = value;
		}
	}
    public void UpdateWorshipInfo()
    {
        if (ui != null)
        {
            ui.worship.UpdateWorshipInfo();
        }
    }

    public void Worship()
    {
        // Buttons are disabled before the request, so a second worship cannot be sent while
        // waiting.
        SetSpinEnabled(false);
        AppPool.GetController<LobbyController>().RequestWheelWorship();
    }

    public void WorshipWheel(ulong money)
    {
		// 飞到中间
		AudioHelper.PlayEffectAudio(EAudioEffect.Dspinsound);
		SetSpinEnabled(false);
		mySequence = new Sequence(new SequenceParms());
		ui.bcWheelCursor.isTrigger = false;
		mySequence.Append(HOTween.To(ui.goWhele.transform, 0.3f, new TweenParms().Prop("localRotation", Vector3.forward * 45).Ease(EaseType.Linear)));
		mySequence.Append(HOTween.To(ui.goWhele.transform, 100000, new TweenParms().Prop("localRotation", -Vector3.forward * speed * 100000).Ease(EaseType.Linear)));
		mySequence.InsertCallback(0.8f, delegate
		{
			// No request is sent here because the amount is already known; the result is shown 0.2
			// seconds after the 0.8-second mark, about one second into the spin.
			vp_Timer.In(0.2f, delegate { ShowWheelAward(money, true); });
		});
		mySequence.Play();
    }
}
