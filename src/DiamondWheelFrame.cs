/*
 * Drives the diamond prize wheel window: it lays out random prize slots, spins once or a hundred
 * times against the diamond spin count, and settles the wheel on the returned prize. A spin starts
 * an endless linear rotation and, 0.8 seconds in, asks the lobby controller for a result.
 * ShowWheelAward or ShowMoreAwardLis then replaces that rotation with a four-second ease-out onto
 * the matching slot. wheelComplete re-enables the buttons, plays the money effect and refreshes
 * diamonds. The mySequence field is shared by all of these, and DeActive refuses to close while it
 * is still running.
 */
using System;
using System.Linq;
using Holoville.HOTween;
using UnityEngine;

public class DiamondWheelFrame : BaseFrame
{
	public DiamondWheelFrame() : base(FrameID.DiamondWheel, "Lobby/DiamondWheelUI", false, true) { }

	DiamondWheelUI ui
	{
		get { return FrameObj == null ? null : FrameObj.GetComponent<DiamondWheelUI>(); }
	}

	/// <summary>
	/// Current wheel animation, created by spin and cleared and refilled by ShowWheelAward;
	/// ShowWheelAward calls Clear on it, so a spin must have created it first.
	/// </summary>
	Sequence mySequence;

	/// <summary>
	/// Degrees per second of the free spin and the base settle distance: 1800 is five full turns,
	/// added before the slot offset so the final stop always turns at least five times.
	/// </summary>
	private float speed = 1800f;

	public override void Active()
	{
		// The prize config is requested only while it is still null; later activations reuse the
		// cached list.
		if (WheelDataPool.diamondawardMoneyConfig == null)
		{
			AppPool.GetController<LobbyController>().RequestWheelList(EWheelType.Diamond);
		}
		// Keeps the remaining-spin label in step while the window is open; DeActive removes the
		// listener again.
		AppPool.AddListener("Event_DiamondWheelNum_Change", UpdateNum, false);
		base.Active();
	}

	/// <summary>
	/// Closing is refused while a spin animation is unfinished, so the listener stays attached and
	/// the window stays open until the sequence completes.
	/// </summary>
	public override void DeActive()
	{
		//   滚轮转动动画
		if (mySequence != null && !mySequence.isComplete)
			return;
		AppPool.RemoveListener("Event_DiamondWheelNum_Change", UpdateNum);
		base.DeActive();
	}
	public override void Refresh()
	{
		if (ui)
		{
			// Each refresh draws a new slot layout; labAwardList[i] is paired with
			// diamondRandonAward[i], and a zero prize shows the consolation text instead of an
			// amount.
			WheelDataPool.CreateDiamondRandonAward();
			UpdateNum(null);
			for (int i = 0; i < ui.labAwardList.Length; i++)
			{
				if (WheelDataPool.diamondRandonAward[i] == 0)
				{					
					ui.labAwardList[i].text = AppPool.Lang.WheelDiamon_Title_Pity;
				}
				else
				{
					ui.labAwardList[i].text = WheelDataPool.diamondRandonAward[i].ToMoney();
				}
			}
		}
	}

	public void UpdateNum(TriggerEventArgs args = null)
	{
		if (ui)
		{
			ui.labLeftNum.text = WheelDataPool.zslNum.ToString();

			// Fixed at 100 to match the spin(100) call bound to btnSpinMore.
			int spinNum = 100;
			SetLabelValue(ui.btnSpinMore.GetComponentInChildren<UILabel>(), string.Format(AppPool.Lang.WheelDiamond_SpinNum, spinNum));
		}
	}

	public override void InitControl()
	{
		// The cursor collider is a trigger while idle and is made solid for the duration of a
		// spin.
		ui.bcWheelCursor.isTrigger = true;
		UIEventListener.Get(ui.btnClose.gameObject).onClick = delegate(GameObject go)
		{
			AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);	
			DeActive();
		};
		UIEventListener.Get(ui.btnCloseMoreList).onClick = delegate(GameObject go)
		{
			AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);	
			ui.goMoreSpinList.SetActive(false);
		};
		UIEventListener.Get(ui.btnSpin.gameObject).onClick = delegate(GameObject go)
		{
			AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
			spin(1);
		};
		UIEventListener.Get(ui.btnSpinMore.gameObject).onClick = delegate(GameObject go)
		{
			AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
			spin(100);
		};
	}

	private void spin(int num)
	{
		// Both the single and the multi spin need at least that many spins left; with 99 left, the
		// 100-spin button only shows the not-enough message.
		if (WheelDataPool.zslNum >= num)
		{
			AudioHelper.PlayEffectAudio(EAudioEffect.Dspinsound);
			// 飞到中间
			ui.btnSpin.isEnabled = false;
			ui.btnSpinMore.isEnabled = false;
			mySequence = new Sequence(new SequenceParms());
			ui.bcWheelCursor.isTrigger = false;
			// First a 0.3-second turn to 45 degrees, then a linear rotation lasting 100000 seconds
			// at 1800 degrees per second, which keeps the wheel turning until ShowWheelAward
			// clears the sequence.
			mySequence.Append(HOTween.To(ui.goWhele.transform, 0.3f, new TweenParms().Prop("localRotation", Vector3.forward * 45).Ease(EaseType.Linear)));
			mySequence.Append(HOTween.To(ui.goWhele.transform, 100000, new TweenParms().Prop("localRotation", -Vector3.forward * speed * 100000).Ease(EaseType.Linear)));
			// At 0.8 seconds, half a second into the free spin, the result is requested: a single
			// spin uses the normal wheel request, larger counts use the multi-spin request.
			mySequence.InsertCallback(0.8f, delegate
			{
				if(num == 1)
					AppPool.GetController<LobbyController>().RequestWheel(EWheelType.Diamond);
				else
					AppPool.GetController<LobbyController>().RequestWheelMore(num);
			});
			mySequence.Play();
		}
		else
		{
			MsgBox.Show(AppPool.Lang.Wheel_Error_NotNum, UIWidget.Pivot.Center);
		}
	}

	public override void InitLang()
	{
		if (ui == null)
			return;
		SetLabelValue(ui.TitleLeftNum, AppPool.Lang.Wheel_Title_SurplusNum);
		SetLabelValue(ui.labMoreTitle, AppPool.Lang.WheelDiamon_Title_ListAward);
	}

	
	public void ShowMoreAwardLis()
	{   
		if (WheelDataPool.moreDiamondWheel != null)
		{
			// Totals the spin counts of every returned prize and keeps the largest prize actually
			// won, so the wheel lands on the best result; counts 60 and 40 on prizes 0 and 500
			// give 100 spins and a stop on 500.
			int totalCount = 0;
			int maxPrize = 0;//临时
			for (int i = 0; i < WheelDataPool.moreDiamondWheel.list.Count; i++)
			{
				totalCount += WheelDataPool.moreDiamondWheel.list[i].count;
				if(WheelDataPool.moreDiamondWheel.list[i].count>0)
				    maxPrize = (int)Mathf.Max(WheelDataPool.moreDiamondWheel.list[i].prize ,maxPrize);
			}
			if (totalCount > 0)
			{
				ShowWheelAward((ulong)maxPrize, totalCount);
			}
		}
	}

	public void ShowWheelAward(ulong money,int wheelNum)
	{
		// Without a window the animation is skipped and the reward is applied directly.
		if (ui == null)
		{
			wheelComplete(money, wheelNum);
			return;
		}
		int index = -1;
		// The search keeps the last matching slot, so when a value appears twice the wheel stops
		// on the later one.
		for (int i = 0; i < WheelDataPool.diamondRandonAward.Length; i++)
		{
			if (money == WheelDataPool.diamondRandonAward[i])
			{
				index = i;
			}
		}
		
          if (index == -1) // 没找到对应的值
          {
          	// A prize that is not on the wheel stops the spin where it is and completes
          	// immediately.
          	mySequence.Clear();// 停下转动
          	wheelComplete(money, wheelNum);
          	return;
          }
	  
		mySequence.Clear();// 清理上次的动画信息
		// Final stop angle is five turns, 45 degrees per slot, a random jitter of -18 to 17
		// degrees, and 22.5 to aim at the slot centre; slot 2 ends between 1894.5 and 1929.5
		// degrees.
		mySequence.Append(HOTween.To(ui.goWhele.transform, 4, new TweenParms().Prop("localRotation", -Vector3.forward * (speed + index * 45 + UnityEngine.Random.Range(-18, 18) + 22.5f)).Ease(EaseType.EaseOutCirc)));
		mySequence.AppendCallback(delegate
		{
			wheelComplete(money,wheelNum);
		});
		mySequence.Play();
	}
		
	private void wheelComplete(ulong money,int wheelNum)
	{
		int awardNum = (int)money;
		// More than nine spins counts as a multi-spin result: the effect shows the batch total
		// instead of the single prize, and the per-prize list opens half a second later.
		if (wheelNum > 9 && WheelDataPool.moreDiamondWheel != null)//说明购买
		{
			awardNum = WheelDataPool.moreDiamondWheel.total;
			setMoreList();
		}

		if (ui != null)
		{
			ui.bcWheelCursor.isTrigger = true;
			ui.btnSpin.isEnabled = true;
			ui.btnSpinMore.isEnabled = true;
			// Restores the idle trigger and both spin buttons before showing the gained amount.
			ui.addMoneyEff.Show(0, awardNum );
		}

		// A zero prize skips the diamond refresh.
		if (money > 0)
		{
            AppPool.GetController<LobbyController>().UpdateDiamond(true,true);
		}
	}

	//设置列表奖励
	void setMoreList()
	{
		// Opens the result list 0.5 seconds after the wheel settles.
		vp_Timer.In(0.5f, showMoreList);
	}

	void showMoreList()
	{
		if (ui == null)
			return;
		ui.goMoreSpinList.SetActive(true);
		// Child i of the list is matched to diamondawardMoneyConfig[i], so the child order must
		// follow the config order; its count comes from the first returned entry with the same
		// prize, or stays 0.
		for (int i = 0; i < ui.listMoreAward.transform.childCount; i++)
		{
			var widget = ui.listMoreAward.transform.GetChild(i);
			var uilabels = widget.GetComponentsInChildren<UILabel>();
			var count = 0;
			foreach(var data in WheelDataPool.moreDiamondWheel.list)
			{
				if (data.prize == WheelDataPool.diamondawardMoneyConfig[i])
				{
					count = data.count;
					break;
				}
			}
			// Labels are told apart by name; for a 500 prize won 3 times, the total label shows
			// 1500.
			foreach(var label in uilabels)
			{
				if(label.name=="labValue")
				{
					if (WheelDataPool.diamondawardMoneyConfig[i] == 0)
						label.text = string.Format(AppPool.Lang.WheelDiamon_Title_Pity);
					else
					    label.text = string.Format(AppPool.Lang.WheelDiamon_Title_Diamond, WheelDataPool.diamondawardMoneyConfig[i].ToMoney());
				}
				else if(label.name=="labCount")
					label.text = count.ToString();
				else if(label.name=="labTotal")
					label.text = (WheelDataPool.diamondawardMoneyConfig[i] * (ulong)count).ToMoney();
			}
		}
		// The grand total comes from moreDiamondWheel.total rather than from summing the rows.
		SetLabelValue(ui.labMoreAllTotal, string.Format(AppPool.Lang.WheelDiamon_Title_TotalAward, WheelDataPool.moreDiamondWheel.total));
	}
}
