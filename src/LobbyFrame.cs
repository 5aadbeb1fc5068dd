/*
 * Runs the lobby screen: a paged grid of theme items, an online-award countdown and claim button,
 * a theme-activity countdown, a bottom banner, and mail and VIP buttons. Init wires the click
 * handlers and creates the heartbeat object once. Refresh builds the theme pages through InitData,
 * and DeActive clears them along with the timers. Active and DeActive add and remove the mail and
 * VIP event listeners as a pair. Update ticks about once a second while either countdown flag is
 * set; UpdateThemeActivity and UpdateOnlineAward set and clear those flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LobbyFrame : BaseFrame {
	/// <summary>
	/// Per-instance guard, so CreatHeartBeat creates the heartbeat object at most once per
	/// LobbyFrame.
	/// </summary>
	private bool isCreatHeartBeat;

	public LobbyFrame () : base (FrameID.Lobby, "Lobby/LobbyUI", true, true) {

	}

	/// <summary>
	/// Null when the frame object does not exist; timer callbacks and several public methods test
	/// for this before touching widgets.
	/// </summary>
	private LobbyUI ui {
		get {
			return FrameObj ? FrameObj.GetComponent<LobbyUI> () : null;
		}
	}

	/// <summary>
	/// Filled by InitData and emptied by ClearData. The two page lists stay index-aligned, with one
	/// entry per page of three themes.
	/// </summary>
	private List<ThemePageItem> listThemePageItem = new List<ThemePageItem> ();
	private List<SwitchPageItem> listSwitchPageItem = new List<SwitchPageItem> ();
	/// <summary>
	/// Keyed by ThemeId, so two configs with the same ThemeId make Dictionary.Add throw.
	/// </summary>
	private Dictionary<int, ThemeItem> themeItemList = new Dictionary<int, ThemeItem> ();
	private int _pageIndex;
	/// <summary>
	/// Setting the page hides the left arrow on page 0 and the right arrow on the last page. With 7
	/// themes there are 3 pages, so pageIndex 2 hides the right arrow. DeActive writes _pageIndex
	/// directly, which skips the arrow updates.
	/// </summary>
	private int pageIndex {
		get {
			return _pageIndex;
		}
		set {
			_pageIndex = value;
			ui.btnLeft.gameObject.SetActive (_pageIndex != 0);
			ui.btnRight.gameObject.SetActive (_pageIndex != listThemePageItem.Count - 1);
		}
	}

	public override void Refresh () {
		InitData ();
		// Hidden here; InitData's delayed callback sets the arrows again by reassigning pageIndex.
		ui.btnLeft.gameObject.SetActive (false);
		AppPool.GetController<SystemController>().ShowHelp (4);
		// Wheel popups open only while the helper frame is closed.
		if(!UIFrameUtil.GetFrame<HelperFrame>(FrameID.Helper).Actived){
			if(WheelDataPool.LeftNum > 0) UIFrameUtil.GetFrame<WheelFrame>(FrameID.Wheel).Active();
			if(WheelDataPool.FreeNum > 0) UIFrameUtil.GetFrame<FreeWheelFrame>(FrameID.FreeWheel).Active();
		}
		GoogleAnalyticsHelper.LogScreen("大廳");
		setEmailState (null);
		setVIPLevel (null);
		UpdateBottonBill ();
	}

	public override void Init () {
		// Clears any challenge area left from an earlier theme entry each time the lobby
		// initializes.
		ThemeActivityDataPool.challengeType = EThemeChallengeType.None;
		CreatHeartBeat ();
		UpdateThemeActivity ();
		UIFrameUtil.GetFrame<TopBarFrame> (FrameID.TopBar).PrentFrameID = FrameID.Lobby;
		AudioHelper.PlayBackgroundAudio (EAudioBGM.Lobby);
		base.Init ();
		UIFrameUtil.DeActive(FrameID.SceneResLoad);
		AppPool.GetController<LobbyController> ().RequestOnlineAward ();
		UIEventListener.Get (ui.bottonBillBar.gameObject).onClick = (GameObject obj) => {
			BottonBillData billDate = BillDataPool.GetBillLocationData (EBillLocation.LobbyBotton);
			if (billDate != null) {
				CommonFunc.OpenURL (billDate.url, FrameID.Begin);
			}
			AudioHelper.PlayButtonAudio (EAudioButton.ButtonClick);
		};
		UIEventListener.Get (ui.goCanGetlState).onClick = (GameObject obj) => {
			// The collider is disabled on click so the claim cannot be sent twice, and
			// UpdateOnlineAward turns it back on when the claim state is shown again. The request
			// is sent only while the time state is the empty string.
			ui.goCanGetlState.GetComponent<BoxCollider> ().enabled = false;
			AudioHelper.PlayButtonAudio (EAudioButton.ButtonClick);
			string timeState = OnlineAwardDataPool.GetTimeState ();
			if (timeState == string.Empty) {
				AppPool.GetController<LobbyController> ().RequestOnlineAwardGet ();
			}
		};
		UIEventListener.Get (ui.btnMail.gameObject).onClick = (GameObject obj) => {
			AudioHelper.PlayButtonAudio (EAudioButton.ButtonClick);
			RoleMainFrame frame = UIFrameUtil.GetFrame<RoleMainFrame> (FrameID.RoleMain);
			frame.defaultSelectIndex = 3;
			frame.Active ();
		};
		UIEventListener.Get (ui.btnVIP.gameObject).onClick = (GameObject obj) => {
			AudioHelper.PlayButtonAudio (EAudioButton.ButtonClick);
			UIFrameUtil.Active (FrameID.Vip);
		};
		UpdateOnlineAward ();
		setEmailState (null);
	}

	public override void Active () {
		// Removed again in DeActive, so each Active needs a matching DeActive to keep the
		// listeners balanced.
		AppPool.AddListener ("Event_EmailState_Change", setEmailState);
		AppPool.AddListener ("Event_VIPLevel_Change", setVIPLevel);
		base.Active ();
	}

	public override void DeActive () {
		AppPool.RemoveListener ("Event_EmailState_Change", setEmailState);
		AppPool.RemoveListener ("Event_VIPLevel_Change", setVIPLevel);
		// The saved page survives reopening unless help step 1 is current; in that case the lobby
		// reopens on page 0.
		if (SystemDataPool.HelpStepIsCurr (1)) {
			_pageIndex = 0;
		}
		// Resets the tick accumulator and the theme-activity countdown flag.
		_timeCount = 0;
		_isUpdateTime = false;
		ClearData ();
		base.DeActive ();
	}

	public override void InitLang () {
		if (ui == null) {
			return;
		}
		SetLabelValue (ui.TitleActivityHave, AppPool.Lang.Activity_Theme_ActivityTxt);
		SetLabelValue (ui.TitleActivityNo, AppPool.Lang.Activity_Theme_NoActivity);
		SetLabelValue (ui.TitleGetAward, AppPool.Lang.Lobby_Title_GetAward);
	}

	// 刷新在线奖励显示
	public void UpdateOnlineAward () {
		if (ui == null) {
			return;
		}
		// GetTimeState has three outcomes. An empty string means the award can be claimed, so the
		// claim button is shown with its collider enabled. Null hides the whole widget. Any other
		// text is a countdown, shown in the normal state and ticked by Update. The online flag is
		// cleared first and set again only in the countdown case.
		string timeState = OnlineAwardDataPool.GetTimeState ();
		ui.labOnlineAwardTime.text = timeState;
		ui.goOnlineAward.SetActive (true);
		_isUpdateOnlineTime = false;
		if (timeState == string.Empty) {
			ui.goNormalState.SetActive (false);
			ui.goCanGetlState.SetActive (true);
			ui.goCanGetlState.GetComponent<BoxCollider> ().enabled = true;
		} else if (timeState == null) {
			ui.goOnlineAward.SetActive (false);
		} else {
			ui.goNormalState.SetActive (true);
			ui.goCanGetlState.SetActive (false);
			ui.labOnlineAwardTime.text = timeState;
			_isUpdateOnlineTime = true;
		}
	}

	public void GetOnlineAwardSucceed () {
		// Shows the +gold and +diamond labels only for positive amounts, and refreshes the
		// matching top-bar value with audio.
		if (OnlineAwardDataPool.lastAward.gold > 0) {
			ui.labMoney.gameObject.SetActive (true);
			ui.labMoney.text = "+" + OnlineAwardDataPool.lastAward.gold.ToMoney ();
			AppPool.GetController<LobbyController> ().UpdateMoney (true);
			ui.effOnlineAwardGet.SetActive (true);
		} else {
			ui.labMoney.gameObject.SetActive (false);
		}
		if (OnlineAwardDataPool.lastAward.diamond > 0) {
			ui.labDiamond.gameObject.SetActive (true);
			ui.labDiamond.text = "+" + OnlineAwardDataPool.lastAward.diamond.ToMoney ();
			AppPool.GetController<LobbyController> ().UpdateDiamond (true);
		} else {
			ui.labDiamond.gameObject.SetActive (false);
		}

		ui.tableAward.gameObject.SetActive (true);
		ui.tableAward.Reposition ();
		TweenScale tween = ui.tableAward.GetComponent<TweenScale> ();
		tween.ResetToBeginning ();
		tween.PlayForward ();
		// The one-shot finish handler hides the table and calls UpdateOnlineAward to show the next
		// state; the 2.1 s timer hides the effect only if the UI still exists.
		EventDelegate.Add (tween.onFinished, new EventDelegate (delegate () {
			ui.tableAward.gameObject.SetActive (false);
			UpdateOnlineAward ();
		}), true);
		vp_Timer.In (2.1f, delegate {
			if (ui != null) {
				ui.effOnlineAwardGet.SetActive (false);
			}
		});
	}

	public void UpdateBottonBill () {	// 显示底部banner
		if (ui == null) {
			return;
		}
		// The banner stays hidden until the image has loaded, and stays hidden when there is no
		// bill for the lobby bottom location.
		ui.bottonBillBar.gameObject.SetActive (false);
		BottonBillData billDate = BillDataPool.GetBillLocationData (EBillLocation.LobbyBotton);
		if (billDate != null) {
			new ImageObject (billDate.billing_logo, (ImageObject obj) => {
				if (ui != null) {
					ui.bottonBillBar.gameObject.SetActive (true);
					ui.bottonBillBar.mainTexture = obj.texture;
					// Caps the banner at 350×145: a 500×100 texture is shown at 350×100.
					ui.bottonBillBar.width = Mathf.Clamp (obj.texture.width, 0, 350);
					ui.bottonBillBar.height = Mathf.Clamp (obj.texture.height, 0, 145);
				}
			}, null);
		}
	}

	/// <summary>
	/// The optional argument lets one method act as an event listener and also be called directly
	/// with null.
	/// </summary>
	private void setEmailState (TriggerEventArgs arge = null) {
		if (ui != null) {
			if (AppPool.GData.isEmail == true) {
				ui.btnMail.normalSprite = "lobby_mailbox_on";
			} else {
				ui.btnMail.normalSprite = "lobby_mailbox_off";
			}
			ui.btnMailEffect.SetActive (AppPool.GData.isEmail);
		}
	}

	private void setVIPLevel (TriggerEventArgs arge = null) {
		if (ui != null) {
			// The level is shifted by one and padded to two digits: VIP level 0 uses vip_icon_01
			// and level 9 uses vip_icon_10.
			ui.btnVIP.spriteName = "vip_icon_" + (VipDataPool.VipLevel + 1).ToString ("00");
		}
	}

	private void ClearData () {
		listThemePageItem.Clear ();
		listSwitchPageItem.Clear ();
		themeItemList.Clear ();
	}

	public override void InitControl () {
		// Arrows move one page only while within bounds, then recentre the grid on that page and
		// highlight its indicator.
		UIEventListener.Get (ui.btnLeft.gameObject).onClick = delegate (GameObject go) {
			if (pageIndex > 0) {
				AudioHelper.PlayButtonAudio (EAudioButton.ButtonClick);
				pageIndex--;
				ui.uiCenterOnChild.CenterOn (listThemePageItem [pageIndex].transform);
				HighlingSwitchPage (pageIndex);
			}
		};

		UIEventListener.Get (ui.btnRight.gameObject).onClick = delegate (GameObject go) {
			if (pageIndex < listThemePageItem.Count - 1) {
				AudioHelper.PlayButtonAudio (EAudioButton.ButtonClick);
				pageIndex++;
				ui.uiCenterOnChild.CenterOn (listThemePageItem [pageIndex].transform);
				HighlingSwitchPage (pageIndex);
			}
		};

		// Opens the activity frame only when a first theme activity exists; otherwise shows the
		// no-activity message.
		UIEventListener.Get (ui.goThemeActivityHave.transform.parent.gameObject).onClick = delegate(GameObject go) {
			AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
			if(ThemeActivityDataPool.FirstThemeData == null){
				MsgBox.Show(AppPool.Lang.Activity_Theme_NoActivity, UIWidget.Pivot.Center);
			}else{
				UIFrameUtil.Active(FrameID.ThemeActivity);
			}
		};
	}

	private void InitData () {
		List<ThemeConfig> dataList = ConfigDataPool.Select<ThemeConfig> ();
		// Sorts by Sort descending, then ThemeId ascending: (Sort 9, id 2), (Sort 5, id 1), (Sort
		// 5, id 3).
		dataList.Sort ((ThemeConfig a, ThemeConfig b) => {
			if (a.Sort > b.Sort) {
				return -1;
			}
			else if (a.Sort == b.Sort && a.ThemeId < b.ThemeId) {
				return -1;
			}
			else if (a.Sort == b.Sort && a.ThemeId == b.ThemeId) {
				return 0;
			}
			return 1;
		});
		ThemePageItem themePageItem = null;
		for (int i = 0; i < dataList.Count; i++) {
			// A new page and page indicator are created at i = 0, 3, 6 and so on, and each theme
			// item goes onto the latest page.
			if (i % 3 == 0) {
				int page = i / 3;
				themePageItem = GameObject.Instantiate (ui.themePageItem);
				themePageItem.Initialize (ui.gridthemePage.gameObject, page);

				SwitchPageItem switchPageItem = GameObject.Instantiate (ui.switchPageItem);
				switchPageItem.Initialize (ui.gridSwitchPage.gameObject, page);

				listThemePageItem.Add (themePageItem);
				listSwitchPageItem.Add (switchPageItem);
			}
			ThemeItem themeItem = GameObject.Instantiate (ui.themeItem);
			themeItem.Initialize (themePageItem, dataList [i]);
			themeItemList.Add (themeItem.ThemeId, themeItem);
		}

		ui.gridthemePage.Reposition ();
		ui.gridSwitchPage.Reposition ();
		// After 0.05 s, and only if the UI still exists, this reassigns pageIndex to set the
		// arrows and centres on the saved page. The onCenter handler then keeps pageIndex and the
		// highlight in step with manual swipes.
		vp_Timer.In (0.05f, delegate {
			if (ui == null) {
				return;
			}
			pageIndex = _pageIndex;
			ui.uiCenterOnChild.CenterOn (listThemePageItem [pageIndex].transform);
			HighlingSwitchPage (pageIndex);
			ui.uiCenterOnChild.onCenter = delegate(GameObject goThemePageItem) {
				ThemePageItem themePage = goThemePageItem.GetComponent<ThemePageItem> ();
				pageIndex = themePage.PageIndex;
				HighlingSwitchPage (pageIndex);
			};
		});

		AppPool.GetController<SystemController>().ShowHelp (1);
	}
	
	public void RefreshThemeList () {
		// Nothing happens if InitData has not filled the dictionary.
		foreach (var item in themeItemList.Values) {
			item.setIsEnabled (null);
		}
	}

	private void HighlingSwitchPage (int pageIndex) {
		for (int i = 0; i < listSwitchPageItem.Count; i++) {
			listSwitchPageItem [i].Selected = (i == pageIndex);
		}
	}

	private void CreatHeartBeat () {
		if (!isCreatHeartBeat) {
			GameObject go = new GameObject ("goHeartBeat");
			go.AddComponent<HeartBeatMgr> ();
			// The heartbeat object survives scene loads once this frame has created it.
			GameObject.DontDestroyOnLoad (go);
			isCreatHeartBeat = true;
		}
	}

	public void IsShowEffect (bool isShow) {	// lobbyseffect 是否显示
		// Shows effects by moving them onto the lobby UI's layer and hides them by moving them to
		// layer 0; nothing is enabled or disabled.
		foreach (GameObject effect in ui.lobbyEffectList) {
			if (isShow) {
				NGUITools.SetLayer (effect, ui.gameObject.layer);
			} else {
				NGUITools.SetLayer (effect, 0);
			}
		}
	}

	#region theme activity
	private bool _isUpdateTime;
	private bool _isUpdateOnlineTime;
	private float _timeCount;
	public void UpdateThemeActivity () {
		if (ui == null) {
			return;
		}
		// Chooses the has-activity or no-activity panel from FirstThemeData, and turns the
		// activity countdown on only when that data exists.
		if (ThemeActivityDataPool.FirstThemeData == null) {
			ui.goThemeActivityHave.SetActive (false);
			ui.goThemeActivityNo.SetActive (true);
			_isUpdateTime = false;
		} else {
			ui.goThemeActivityHave.SetActive (true);
			ui.goThemeActivityNo.SetActive (false);
			_isUpdateTime = true;
		}
	}

	public override void Update () {
		if (_isUpdateTime || _isUpdateOnlineTime) {
			// The elapsed frame time is added, and once the total is above zero, 1 is taken off
			// before refreshing. Starting from 0, the first frame ticks at once and leaves about
			// −0.98, so later ticks come roughly once per second. Both countdowns share this tick.
			_timeCount += Time.deltaTime;
			if (_timeCount > 0) {
				_timeCount -= 1;

				if (ui.goThemeActivityHave.activeSelf) {
					ui.labThemeActivityTiem.text = ThemeActivityDataPool.GetActivityTimeState (ThemeActivityDataPool.FirstThemeData, false);
					bool isPrepare = ThemeActivityDataPool.GetState (ThemeActivityDataPool.FirstThemeData) == EThemeActivityState.Prepare;
					ui.goThemeActivityTimeNormal.SetActive (!isPrepare);
					ui.goThemeActivityTimeRemind.SetActive (isPrepare);
				}
				if (_isUpdateOnlineTime) {
					string labOnlineAwardTime = OnlineAwardDataPool.GetTimeState ();
					// An empty or null state hands over to UpdateOnlineAward, which switches to
					// the claim button or hides the widget and clears the online flag.
					if (string.IsNullOrEmpty (labOnlineAwardTime)) {
						UpdateOnlineAward ();
					} else {
						ui.labOnlineAwardTime.text = labOnlineAwardTime;
					}
				}
			}
		}
	}

	#endregion
}
