/*
 * Sends lobby requests to the game server and pushes refreshed data into the lobby's UI frames.
 * The constructor looks up each frame once. The Update, Refresh and Show methods then forward to
 * those cached frames, most of them only while the frame reports Actived, so a call made while a
 * frame is closed is dropped rather than queued. Each Request method builds a request carrying the
 * role name and/or id from AppPool.GData and sends it through HttpGameAction under a protocol
 * constant. Entering a theme runs EnterTheme, then GotoTheme, then sendSelectTheme, sometimes
 * after theme resources finish loading.
 */
using UnityEngine;
using System;

public class LobbyController : AbsController {
	private LobbyFrame lobbyFrame;
	private TopBarFrame topBar;
	private WheelFrame wheelFrame;
	private DiamondWheelFrame wheelDiamFrame;
	private FreeWheelFrame wheelFreeFrame;
	private BuyMoneyFrame buyMoneyFrame;
	private FBFriendFrame friendFrame;
	private ChatFrame chatFrame;

	public LobbyController () {
		lobbyFrame = UIFrameUtil.GetFrame<LobbyFrame> (FrameID.Lobby);
		topBar = UIFrameUtil.GetFrame<TopBarFrame> (FrameID.TopBar);
		wheelFrame = UIFrameUtil.GetFrame<WheelFrame> (FrameID.Wheel);
		wheelDiamFrame = UIFrameUtil.GetFrame<DiamondWheelFrame> (FrameID.DiamondWheel);
		wheelFreeFrame = UIFrameUtil.GetFrame<FreeWheelFrame> (FrameID.FreeWheel);
		buyMoneyFrame = UIFrameUtil.GetFrame<BuyMoneyFrame> (FrameID.BuyMoney);
		friendFrame = UIFrameUtil.GetFrame<FBFriendFrame> (FrameID.FBFriend);
		chatFrame = UIFrameUtil.GetFrame<ChatFrame> (FrameID.Chat);
	}

	/// <summary>
	/// Wheel popups open only when the lobby is both active and not disabled, and each wheel opens
	/// only if its counter is positive: LeftNum 2 opens the money wheel, while FreeNum 0 leaves the
	/// free wheel closed. Money and diamond are then refreshed with no audio or effect, and the
	/// theme list and helper state refresh only in frames that are active.
	/// </summary>
	public void LoginUpdate () {
		if (lobbyFrame.Actived && !lobbyFrame.IsDisabled) {
			if (WheelDataPool.LeftNum > 0) wheelFrame.Active ();
			if (WheelDataPool.FreeNum > 0) wheelFreeFrame.Active ();
		}
		UpdateMoney ();
		UpdateDiamond ();
		if (lobbyFrame.Actived) {
			lobbyFrame.RefreshThemeList ();
		}
		if (topBar.Actived) {
			topBar.UpdateHelperState ();
		}
	}

	/// <summary>
	/// Forwards to LobbyFrame.IsShowEffect, which moves the lobby effects between layers; ignored
	/// while the lobby is closed.
	/// </summary>
	public void IsShowLobbyEffect (bool isshow) {
		if (lobbyFrame.Actived) {
			lobbyFrame.IsShowEffect (isshow);
		}
	}

	/// <summary>
	/// The defaults make the update silent; LobbyFrame.GetOnlineAwardSucceed passes true for
	/// isPlayAudio.
	/// </summary>
	public void UpdateMoney (bool isPlayAudio = false, bool isPlayEffect = false, bool isUILayerShow = false) {
		if (topBar.Actived) {
			topBar.UpdateMoney (isPlayAudio, isPlayEffect, isUILayerShow);
		}
	}

	public void UpdateDiamond (bool isPlayAudio = false, bool isPlayEffect = false) {
		if (topBar.Actived) {
			topBar.UpdateDiamond (isPlayAudio, isPlayEffect);
		}
	}

	public void UpdateNotice () {
		if (topBar.Actived) {
			topBar.UpdateNotice ();
		}
	}

	/// <summary>
	/// Compares the loaded scene name, so a call from any scene other than "Lobby" does nothing.
	/// </summary>
	public void ShowNoticeTip () {
		if (Application.loadedLevelName == "Lobby") {
			UIFrameUtil.Active (FrameID.NoticeTip);
		}
	}

	public void UpdateExpBar (float val, bool isLevelUp, bool isImmediately = false) {
		if (topBar.Actived) {
			topBar.UpdateExpBar (val, isLevelUp, isImmediately);
		}
	}

	public void UpdateLineMoney () {
		if (topBar.Actived) {
			topBar.UpdateLineMoney ();
		}
	}

	public void UpdateThemeActivity () {
		if (lobbyFrame.Actived) {
			lobbyFrame.UpdateThemeActivity ();
		}
	}

	public void UpdateChateContent () {
		if (chatFrame.Actived) {
			chatFrame.UpdateChateContent ();
		}
	}

	#region theme action
	/// <summary>
	/// When the first theme activity is open and its point equals themeId, the activity state picks
	/// the action: NotStarted enters the theme, Prepare opens the activity frame, Started opens the
	/// challenge frame, and any other state does nothing. Every other theme goes straight to
	/// GotoTheme.
	/// </summary>
	public void EnterTheme (int themeId) {
		if (ThemeActivityDataPool.IsOpen (ThemeActivityDataPool.FirstThemeData) && ThemeActivityDataPool.FirstThemeData.point == themeId) {
			switch (ThemeActivityDataPool.GetState (ThemeActivityDataPool.FirstThemeData)) {
			case EThemeActivityState.NotStarted:
				GotoTheme (themeId);
				break;
			case EThemeActivityState.Prepare:
				UIFrameUtil.Active (FrameID.ThemeActivity);
				break;
			case EThemeActivityState.Started:
				UIFrameUtil.Active (FrameID.ThemeActivityChallenge);
				break;
			}
		} else {
			GotoTheme (themeId);
		}
	}

	public void GotoTheme (int themeId, EThemeChallengeType areaType = EThemeChallengeType.None) {
		// While a theme frame is open the call only shows a message, which depends on whether
		// themeId is already the current theme.
		if (UIFrameUtil.GetFrame<OneThemeFrame> (FrameID.OneTheme).Actived) {
			if (ThemeDataPool.CurrentThemeId == themeId) {
				MsgBox.Show (AppPool.Lang.RoleInfo_Ranking_InTheme, UIWidget.Pivot.Center);
			} else {
				MsgBox.Show (AppPool.Lang.RoleInfo_Ranking_ExitTheme, UIWidget.Pivot.Center);
			}
			return;
		}

		ThemeConfig themeConfig = ConfigDataPool.Select<ThemeConfig> (themeId);

		// A closed theme is refused unless isTestStatus and isOpenStatus are both true; with
		// isTestStatus true and isOpenStatus false, Theme_NotOpen is still shown.
		if (themeConfig.IsOpen == false) {
			if (AppPool.GData.isTestStatus == false || AppPool.GData.isOpenStatus == false) {
				MsgBox.Show (AppPool.Lang.Theme_NotOpen, UIWidget.Pivot.Center);
				return;
			}
		}
		// The activity theme keeps the caller's challenge area and skips the level check. Any
		// other theme must meet OpenMinLevel (level 9 against a minimum of 10 is refused) and
		// always sends area None.
		if (ThemeActivityDataPool.IsOpen (ThemeActivityDataPool.FirstThemeData) && ThemeActivityDataPool.FirstThemeData.point == themeId) {
			ThemeActivityDataPool.challengeType = areaType;
		} else {
			if (AppPool.GData.Level < themeConfig.OpenMinLevel) {
				MsgBox.Show (string.Format (AppPool.Lang.Theme_MinLeveLimite, themeConfig.OpenMinLevel), UIWidget.Pivot.Center);
				return;
			}
			areaType = EThemeChallengeType.None;
		}

		// Type 0 themes load resources first and send the selection from the LoadThemeComplete
		// callback, so the request leaves only after loading; other types send at once. The
		// assignment replaces any earlier callback.
		if (themeConfig.Type == 0) {
			ThemeResources.LoadThemeComplete = delegate{ sendSelectTheme (themeId, (int)areaType); };
			ThemeResources.Initialize (themeId);  // 加载主题资源		
		} else {
			sendSelectTheme (themeId, (int)areaType);
		}
	}

	private void sendSelectTheme (int point, int area) {
		//CMD_5002: client to server 
		SelectThemeRequest_5002 request = new SelectThemeRequest_5002 ();
		request.roleName = AppPool.GData.RoleName;
		request.roleId = AppPool.GData.RoleId;
		request.point = point;
		request.area = area;

		// CurrentThemeId is set before sending, without waiting for a reply; GotoTheme compares
		// against this value.
		ThemeDataPool.CurrentThemeId = request.point;
		AppPool.HttpGameAction.SendToGameServer<SelectThemeRequest_5002> (WebProtocol.SelectTheme_5002, request);
	}
	#endregion

	#region wheel action
	/// <summary>
	/// All three wheel kinds share the WheelListRequest_5019 payload and differ only in protocol; a
	/// type other than Money, Diamond or Free sends nothing.
	/// </summary>
	public void RequestWheelList (EWheelType type) {
		WheelListRequest_5019 request = new WheelListRequest_5019 ();
		request.roleName = AppPool.GData.RoleName;
		request.roleId = AppPool.GData.RoleId;
		if (type == EWheelType.Money) {
			AppPool.HttpGameAction.SendToGameServer<WheelListRequest_5019> (WebProtocol.Wheel_List_5019, request);
		} else if (type == EWheelType.Diamond) {
			AppPool.HttpGameAction.SendToGameServer<WheelListRequest_5019> (WebProtocol.WheelDiamond_List_5028, request);
		} else if (type == EWheelType.Free) {
			AppPool.HttpGameAction.SendToGameServer<WheelListRequest_5019> (WebProtocol.WheelFree_List_5034, request);
		}
	}

	public void RequestWheel (EWheelType type) {
		WheelRequest_5018 request = new WheelRequest_5018 ();
		request.roleName = AppPool.GData.RoleName;
		request.roleId = AppPool.GData.RoleId;
		if (type == EWheelType.Money) {
			AppPool.HttpGameAction.SendToGameServer<WheelRequest_5018> (WebProtocol.Wheel_5018, request);
		} else if (type == EWheelType.Diamond) {
			AppPool.HttpGameAction.SendToGameServer<WheelRequest_5018> (WebProtocol.WheelDiamond_5029, request);
		} else if (type == EWheelType.Free) {
			AppPool.HttpGameAction.SendToGameServer<WheelRequest_5018> (WebProtocol.WheelFree_5035, request);
		}
		// Cleared after the send step for every type, including one that sent nothing.
		WheelDataPool.wheelIsError = false;
	}

	public void RequestWheelMore (int num) {
		WheelDiamondRequest_5030 request = new WheelDiamondRequest_5030 ();
		request.roleName = AppPool.GData.RoleName;
		request.roleId = AppPool.GData.RoleId;
		request.count = num;
		AppPool.HttpGameAction.SendToGameServer<WheelDiamondRequest_5030> (WebProtocol.WheelDiamond_More_5030, request);
	}

	/// <summary>
	/// Refreshes only the frame matching type, and only if that frame is active.
	/// </summary>
	public void RefreshWheel (EWheelType type) {
		if (type == EWheelType.Money && wheelFrame.Actived) {
			wheelFrame.Refresh ();
		} else if (type == EWheelType.Diamond && wheelDiamFrame.Actived) {
			wheelDiamFrame.Refresh ();
		} else if (type == EWheelType.Free && wheelFreeFrame.Actived) {
			wheelFreeFrame.Refresh ();
		}
	}

	public void UpdateWheelNum () {
		if (wheelFrame.Actived) {
			wheelFrame.UpdateNum ();
		}
	}

	/// <summary>
	/// Unlike the refresh methods, these calls skip the Actived check. The money wheel gets false
	/// and the diamond wheel 1 as a second argument, and the free wheel gets the value cast to int.
	/// </summary>
	public void ShowWheelAward (ulong val, EWheelType type) {
		if (type == EWheelType.Money) {
			wheelFrame.ShowWheelAward (val, false);
		} else if (type == EWheelType.Diamond) {
			wheelDiamFrame.ShowWheelAward (val, 1);
		} else if (type == EWheelType.Free) {
			wheelFreeFrame.ShowWheelAward ((int)val);
		}
	}

	public void ShowMoreAwardLis () {
		if (wheelDiamFrame.Actived) {
			wheelDiamFrame.ShowMoreAwardLis ();
		}
	}
	#endregion

	#region (专属币)活动
	public void RequestBuyMoneyList () {
		//CMD_5020: client to server
		BuyMoneyRequest_5020 request = new BuyMoneyRequest_5020 ();
		request.roleName = AppPool.GData.RoleName;
		request.roleId = AppPool.GData.RoleId;
		AppPool.HttpGameAction.SendToGameServer<BuyMoneyRequest_5020> (WebProtocol.BuyMoney_List_5020, request);
	}

	public void UpdateBuyMoneyList () {
		if (buyMoneyFrame.Actived) {
			buyMoneyFrame.Refresh ();
		}
	}

	public void UpdateBuyMoneyActivity () {
		if (buyMoneyFrame.Actived) {
			buyMoneyFrame.RefreshActivity ();
		}
	}
	#endregion

	#region 脸书好友金幣
	public void RequestFBFriendMoney () {
		//CMD_5022: client to server
		FBFriendMoneyRequest_5022 request = new FBFriendMoneyRequest_5022 ();
		request.roleName = AppPool.GData.RoleName;
		request.roleId = AppPool.GData.RoleId;
		request.FBFriendUid = FBFriendDataPool.GetFriendIds ();
		// An empty friend id array produces no request.
		if (request.FBFriendUid.Length > 0) {
			AppPool.HttpGameAction.SendToGameServer<FBFriendMoneyRequest_5022> (WebProtocol.FBFriendMoney_5022, request);
		}
	}

	public void UpdateFBFriendMoney () {
		// The only forwarder here that also null-checks its cached frame.
		if (friendFrame != null && friendFrame.Actived) {
			friendFrame.UpdateFBFriendMoney ();
		}
	}

	public void RequestFBInvite (string frienduid) {
		// Uids shorter than five characters are dropped without sending. This request carries the
		// role id but no role name.
		if (frienduid.Length < 5) {
			return;
		}
		//CMD_5023: client to server
		FBFriendInviteRequest_5023 request = new FBFriendInviteRequest_5023 ();
		request.roleId = AppPool.GData.RoleId;
		request.uid = frienduid;
		AppPool.HttpGameAction.SendToGameServer<FBFriendInviteRequest_5023> (WebProtocol.FBFrinedInvite_5023, request);
	}
	#endregion

	#region 玩家在线奖励
	public void RequestOnlineAward () {
		//CMD_5013: client to server 
		OnlineAwardRequest_5013 request = new OnlineAwardRequest_5013 ();
		request.roleName = AppPool.GData.RoleName;
		request.roleId = AppPool.GData.RoleId;
		AppPool.HttpGameAction.SendToGameServer<OnlineAwardRequest_5013> (WebProtocol.OnlineAward_5013, request);
	}

	public void RequestOnlineAwardGet () {
		//CMD_5014: client to server 
		OnlineAwardGetRequest_5014 request = new OnlineAwardGetRequest_5014 ();
		request.roleName = AppPool.GData.RoleName;
		request.roleId = AppPool.GData.RoleId;
		AppPool.HttpGameAction.SendToGameServer<OnlineAwardGetRequest_5014> (WebProtocol.OnlineAwardGet_5014, request);
	}

	/// <summary>
	/// Both online-award forwarders call the lobby frame without an Actived check.
	/// </summary>
	public void UpdateOnlineAward () {
		lobbyFrame.UpdateOnlineAward ();
	}

	public void GetOnlineAwardSucceed () {
		lobbyFrame.GetOnlineAwardSucceed ();
	}
	#endregion

	#region bill
	public void SetChatTip (bool isTip) {
		if (topBar.Actived) {
			topBar.SetChatTip (isTip);
		}
	}

	public void SetHeadTip (bool isTip) {
		if (topBar.Actived) {
			topBar.SetHeadTip (isTip);
		}
	}

	public void RequestLoginBill () {
		//CMD_5026: client to server 
		LoginBillRequest_5026 request = new LoginBillRequest_5026 ();
		request.roleName = AppPool.GData.RoleName;
		request.roleId = AppPool.GData.RoleId;
		AppPool.HttpGameAction.SendToGameServer<LoginBillRequest_5026> (WebProtocol.LoginBill_5026, request);
	}

	public void RequestShowBill () {
		//CMD_5027: client to server 
		BottonBillRequest_5027 request = new BottonBillRequest_5027 ();
		request.roleName = AppPool.GData.RoleName;
		request.roleId = AppPool.GData.RoleId;
		AppPool.HttpGameAction.SendToGameServer<BottonBillRequest_5027> (WebProtocol.ShowBill_5027, request);
	}

	/// <summary>
	/// A single call updates the lobby's bottom banner and the top bar's banner, each only if its
	/// frame is active.
	/// </summary>
	public void UpdateBottonBill () {
		if (lobbyFrame.Actived) {
			lobbyFrame.UpdateBottonBill ();
		}
		if (topBar.Actived) {
			topBar.UpdateTopBill ();
		}
	}
	#endregion

	#region worship
	public void RequestWheelWorshipRank () {
		//CMD_5031: client to server 
		WheelWorshipRankRequest_5031 request = new WheelWorshipRankRequest_5031 ();
		request.roleName = AppPool.GData.RoleName;
		request.roleId = AppPool.GData.RoleId;

		AppPool.HttpGameAction.SendToGameServer<WheelWorshipRankRequest_5031> (WebProtocol.WheelWorshipRank_5031, request);
	}

	public void UpdateWorshipInfo () {
		wheelFrame.UpdateWorshipInfo ();
	}

	public void RequestWheelWorship () {
		//CMD_5032: client to server 
		WheelWorshipRequest_5032 request = new WheelWorshipRequest_5032 ();
		request.roleName = AppPool.GData.RoleName;
		request.roleId = AppPool.GData.RoleId;

		AppPool.HttpGameAction.SendToGameServer<WheelWorshipRequest_5032> (WebProtocol.WheelWorship_5032, request);
		// Resets the wheel error flag after sending, as RequestWheel does.
		WheelDataPool.wheelIsError = false;
	}

	public void ShowWheelWorshipAward(ulong money) {
		// Plays the worship result first, then refreshes the worship info on the same frame.
		wheelFrame.WorshipWheel (money);
		UpdateWorshipInfo ();
	}

    public void WheelWorshipFailure() {
        // Re-enables spinning on the money wheel after a failed worship.
        wheelFrame.SetSpinEnabled(true);
    }

	#endregion
}
