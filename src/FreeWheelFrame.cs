/*
 * Runs the free prize wheel window, whose slots can pay money, diamonds or a named item. Refresh
 * builds the slots from random ids looked up in freeAwardMoneyConfig. The spin button starts an
 * endless rotation and requests a free spin result 0.8 seconds in; ShowWheelAward then eases the
 * wheel onto the slot holding the returned id. wheelComplete refreshes the matching currency, and
 * showAddAward plays a scale tween of the gained item. The lobby effect is hidden while the window
 * is active and shown again when it closes.
 */
using System;
using Holoville.HOTween;
using UnityEngine;

public class FreeWheelFrame : BaseFrame
{
	public FreeWheelFrame() : base(FrameID.FreeWheel, "Lobby/FreeWheelUI", false, true) { }
	FreeWheelUI ui
	{
		get { return FrameObj == null ? null : FrameObj.GetComponent<FreeWheelUI>(); }
	}

	/// <summary>
	/// Shared by the spin button handler and ShowWheelAward; ShowWheelAward clears it, so a spin
	/// must have created it first.
	/// </summary>
	Sequence mySequence;

	private float speed = 1800f;

	public override void Active()
	{
		if (WheelDataPool.freeAwardMoneyConfig == null)
		{
			AppPool.GetController<LobbyController>().RequestWheelList(EWheelType.Free);
		}
		base.Active();
		// Hides the lobby effect after the base activation; DeActive turns it back on.
		AppPool.GetController<LobbyController>().IsShowLobbyEffect(false);
	}

	/// <summary>
	/// A running spin keeps the window open, except when wheelIsError is set, which lets a failed
	/// spin be closed mid-animation.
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
			WheelDataPool.CreateFreeRandAward();
			UpdateNum();
			// scale is declared outside the loop, so a slot that does not set it (a missing id or
			// a plain-name item) keeps the previous slot's scale.
			float scale = 1;
			for (int i = 0; i < WheelDataPool.freeRandonAward.Length; i++)
			{
                // A slot whose id is missing from the config, or any slot before the config has
                // arrived, is blanked.
                if (WheelDataPool.freeAwardMoneyConfig != null && WheelDataPool.freeAwardMoneyConfig.ContainsKey(WheelDataPool.freeRandonAward[i]))
				{
					var data = WheelDataPool.freeAwardMoneyConfig[WheelDataPool.freeRandonAward[i]];
					// Reactivates the icon because an earlier refresh may have hidden it for this
					// slot.
					ui.spAwardImgList[i].gameObject.SetActive(true);//防止复用了
					switch (data.rotary_type)
					{
						case 1:
							ui.spAwardImgList[i].spriteName = CommonFunc.GetMoneySpriteName(EMoneyType.Money);
							ui.labAwardList[i].text = data.rotary_prize.ToMoney();
							scale = .9f;
							break;
						case 2:
							ui.spAwardImgList[i].spriteName = CommonFunc.GetMoneySpriteName(EMoneyType.Diamond);
							// The diamond icon is tilted 35 degrees and its amount is padded with
							// a leading space.
							ui.spAwardImgList[i].transform.localRotation = Quaternion.Euler(Vector3.forward * 35);
							ui.labAwardList[i].text = " " + data.rotary_prize.ToMoney();
							scale = .9f;
							break;
                        case 3:
                            // Item names are split on '_'. With at least two parts and a first
                            // part equal to 711, the second part is parsed as a money type for the
                            // icon, and Convert.ToInt32 throws if that part is not numeric. Other
                            // names hide the icon and show the raw name.
                            var param = data.rotary_name.Split(new char[] { '_' });
                            if (param.Length > 1 && param[0] == "711")
                            {
                                ui.labAwardList[i].text = AppPool.Lang.Goods_711;
                                ui.spAwardImgList[i].spriteName = CommonFunc.GetMoneySpriteName((EMoneyType)Convert.ToInt32(param[1]));
                                scale = .48f;
                            }
                            else
                            {
                                ui.spAwardImgList[i].gameObject.SetActive(false);
                                ui.labAwardList[i].text = data.rotary_name;
                            }
                            break;
					}
				}
				else
				{
					ui.spAwardImgList[i].gameObject.SetActive(false);
					ui.labAwardList[i].text=string.Empty;
				}
				// Resets the icon to the sprite's native size before scaling, and flags the parent
				// table to lay out again around the new label text.
				ui.spAwardImgList[i].MakePixelPerfect();
				ui.spAwardImgList[i].transform.localScale = Vector3.one * scale;
				ui.labAwardList[i].GetComponentInParent<UITable>().repositionNow = true;
			}
		}
	}

	public void UpdateNum()
	{
		if (ui)
		{
			ui.labLeftNum.text = WheelDataPool.FreeNum.ToString();
		}
	}

	public override void InitControl()
	{
		ui.bcWheelCursor.isTrigger = true;
		UIEventListener.Get(ui.btnClose.gameObject).onClick = delegate(GameObject go)
		{
			AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);	
			DeActive();
		};
		UIEventListener.Get(ui.btnSpin.gameObject).onClick = delegate(GameObject go)
		{
			AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
			// A spin needs at least one free spin left; otherwise only the message is shown.
			if (WheelDataPool.FreeNum > 0)
			{
				AudioHelper.PlayEffectAudio(EAudioEffect.Dspinsound);
				// 飞到中间
				SetSpinEnabled(false);
				mySequence = new Sequence(new SequenceParms());
				ui.bcWheelCursor.isTrigger = false;
				// Two-stage spin: 0.3 seconds to 45 degrees, then an effectively endless rotation
				// at speed degrees per second until ShowWheelAward clears it.
				mySequence.Append(HOTween.To(ui.goWhele.transform, 0.3f, new TweenParms().Prop("localRotation", Vector3.forward * 45).Ease(EaseType.Linear)));
				mySequence.Append(HOTween.To(ui.goWhele.transform, 100000, new TweenParms().Prop("localRotation", -Vector3.forward * speed * 100000).Ease(EaseType.Linear)));
				// The result request goes out 0.8 seconds in, while the wheel is already turning.
				mySequence.InsertCallback(0.8f, delegate
				{
					AppPool.GetController<LobbyController>().RequestWheel(EWheelType.Free);
				});
				mySequence.Play();
			}
			else
			{
				MsgBox.Show(AppPool.Lang.Wheel_Error_NotNum, UIWidget.Pivot.Center);
			}
		};

	}

	public override void InitLang()
	{
		if (ui == null)
			return;
		SetLabelValue(ui.TitleLeftNum, AppPool.Lang.Wheel_Title_SurplusNum);
	}


	public void ShowWheelAward(int id)
	{
		if (ui == null)
		{
			wheelComplete(id);
			return;
		}
		int index = -1;
		for (int i = 0; i < WheelDataPool.freeRandonAward.Length; i++)
		{
			// Matches the returned id against the slot ids; the last matching slot wins.
			if (id == WheelDataPool.freeRandonAward[i])
			{
				index = i;
			}
		}
		// An id that is not on the wheel completes at once.
		if (index == -1) // 没找到对应的值
		{
			wheelComplete(id);
			return;
		}
		mySequence.Clear();// 清理上次的动画信息
		// Stop angle is 1800 degrees of turns plus 45 per slot, a random jitter of -18 to 17, and
		// 22.5 to reach the slot centre, eased out over four seconds.
		mySequence.Append(HOTween.To(ui.goWhele.transform, 4, new TweenParms().Prop("localRotation", -Vector3.forward * (speed + index * 45 + UnityEngine.Random.Range(-18, 18) + 22.5f)).Ease(EaseType.EaseOutCirc)));
		mySequence.AppendCallback(delegate
		{
			wheelComplete(id);
		});
		mySequence.Play();

	}
	private void wheelComplete(int id)
	{
		if (ui != null)
		{
			// Rewrites the spin count from WheelDataPool rather than decrementing it locally.
			ui.labLeftNum.text = WheelDataPool.FreeNum.ToString();
			ui.bcWheelCursor.isTrigger = true;
			SetSpinEnabled(true);
		}
		// The config lookup by id runs even without a window; type 1 refreshes money, type 2
		// diamonds, and type 3 items trigger no currency refresh.
		FreeWheelData data = WheelDataPool.freeAwardMoneyConfig[id];
		if (data.rotary_type == 1) AppPool.GetController<LobbyController>().UpdateMoney(true, true, false);
		else if (data.rotary_type == 2) AppPool.GetController<LobbyController>().UpdateDiamond(true, true);
		
		showAddAward(data);
	}

	public void SetSpinEnabled(bool value)
	{
		if (ui != null)
		{
			ui.btnSpin.isEnabled = value;
		}
	}

	void showAddAward(FreeWheelData data)
	{
		if (data == null || ui == null)
			return;
		ui.tabAddAward.gameObject.SetActive(true);
		ui.spAddAwardIcon.gameObject.SetActive(true);

		// Item icons from a 711-prefixed name are drawn at 0.55 scale; every other case keeps 1.
		float scal = 1;
		switch (data.rotary_type)
		{
			case 1:
				ui.spAddAwardIcon.spriteName = CommonFunc.GetMoneySpriteName(EMoneyType.Money);
				ui.labAddAward.text = "+" + data.rotary_prize.ToMoney();
				break;
			case 2:
				ui.spAddAwardIcon.spriteName = CommonFunc.GetMoneySpriteName(EMoneyType.Diamond);
				ui.labAddAward.text = "+" + data.rotary_prize.ToMoney();
				break;
			case 3:
                var param = data.rotary_name.Split(new char[] { '_' });
                if (param.Length > 1 && param[0] == "711")
                {
                    ui.labAddAward.text = AppPool.Lang.Goods_711;
                    ui.spAddAwardIcon.spriteName = CommonFunc.GetMoneySpriteName((EMoneyType)Convert.ToInt32(param[1]));
                    scal = .55f;
                }
                else
                {
                    ui.spAddAwardIcon.gameObject.SetActive(false);
                    ui.labAddAward.text = data.rotary_name;
                }
				break;
		}
		ui.spAddAwardIcon.MakePixelPerfect();
		ui.spAddAwardIcon.transform.localScale = Vector3.one * scal;
		ui.tabAddAward.repositionNow = true;
		// Restarts the scale tween from its beginning each time; the one-shot handler hides the
		// table when the tween finishes and is removed after it fires.
		TweenScale tween = ui.tabAddAward.GetComponent<TweenScale>();
		tween.ResetToBeginning();
		tween.PlayForward();
		EventDelegate.Add(tween.onFinished, delegate()
		{
			ui.tabAddAward.gameObject.SetActive(false);
		}, true);
	}
}
