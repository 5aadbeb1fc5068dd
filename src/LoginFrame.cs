/*
 * Drives the login screen: it wires the buttons, restores a remembered account and starts either
 * an account login or a Facebook login. Both paths end the same way. Once the websocket is open,
 * ConnentSucessLogin asks LoginController to send the request. If the socket is not open, it is
 * connected first, and its success event comes back here through LoginController.
 * GameSettings.LoginPlatform is set just before each path and decides which credentials the
 * request carries. The Facebook path is a chain of callbacks (init, permission login, user id
 * lookup) that ends when an FBEvent_UpdateUserInfo event arrives; that listener is removed when
 * the frame is deactivated.
 */
using UnityEngine;
using Facebook;
using UnityEngine.SceneManagement;
using System;

public class LoginFrame:BaseFrame
{
	public LoginFrame ():base(FrameID.Login, "Login/LoginUI")
	{
	}

	// the saved digest shown at the start; the login sends it even when "remember" is turned off
	public string RememberedPwd { get; private set; }

	/// <summary>
	/// Null until FrameObj exists; InitLang tests for that before touching any label.
	/// </summary>
	LoginUI ui {
		get {
			return FrameObj ? FrameObj.GetComponent<LoginUI> () : null;
		}
	}

	public override void Init ()
	{
		LangChoose.Initilize();

		AudioHelper.PlayBackgroundAudio (EAudioBGM.None);
		AudioHelper.PlayEffectAudio (EAudioEffect.None);
		AudioHelper.PlaySpecialAudio (EAudioSpecial.None);

		// Both panels start hidden: the account form opens only through btnOpenLogin, and the
		// logining overlay only once a login starts.
		ui.goLoginView.SetActive (false);
		ui.goLogining.SetActive (false);
		AppPool.HttpGameAction.SendToGameServer<object> (WebProtocol.GetTimeStamp_5005, null, 0);

		UIEventListener.Get (ui.btnFBLogin.gameObject).onClick = delegate(GameObject go) {
			AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);

			FaceBookLogin ();
		};
		
		UIEventListener.Get (ui.btnOpenReg.gameObject).onClick = delegate(GameObject go) {
			AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);

			UIFrameUtil.Active (FrameID.Register);
		};
		
		UIEventListener.Get (ui.btnOpenLogin.gameObject).onClick = delegate(GameObject go) {
			AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);

			ui.goLoginView.SetActive (true);
		};

		UIEventListener.Get (ui.btnLogin.gameObject).onClick = delegate(GameObject go) {
			AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);

			AccountLogin ();
		};

		UIEventListener.Get (ui.btnCloseLogin.gameObject).onClick = delegate(GameObject go) {
			AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);

			ui.goLoginView.SetActive (false);
		};

		UIFrameUtil.DeActive (FrameID.SceneResLoad);


		// RequestLogin compares the typed password with this value to tell the untouched stored
		// digest from a newly typed password.
		RememberedPwd = CacheData.Data.LoginPwd;
		// A saved name means remember was on at the last account login, because AccountLogin
		// clears both fields otherwise. The password box is then filled with the stored "md5:"
		// digest, not the plain password.
		if (CacheData.Data.LoginName != string.Empty) {
			ui.rememberAccount.value=true;
			ui.inputAccount.value = CacheData.Data.LoginName;
			ui.inputPwd.value = CacheData.Data.LoginPwd;
		}

		// Both buttons show for the TW version type, or for any version while IsCloseLogin is
		// false.
		ui.btnOpenLogin.SetActive(GameSettings.GameVersionType == EGameVersionType.TW || !GameSettings.IsCloseLogin);
		ui.btnOpenReg.SetActive(GameSettings.GameVersionType == EGameVersionType.TW || !GameSettings.IsCloseLogin);
		base.Init ();
	}

	#region LogIn
	public void FaceBookLogin ()
	{
		Debuger.Log ("Platform:" + GameSettings.PlatformVerifyURL + "    GeameServer:" + GameSettings.GeameWebServerURL + "   Socket:" + GameSettings.WebScocketURL);
		ui.goLogining.SetActive (true);
		// Set before the Facebook chain starts, so ConnentSucessLogin later sends the Facebook
		// user id and access token.
		GameSettings.LoginPlatform = ELoginPlatform.FaceBook;
		AppPool.AddListener ("FBEvent_UpdateUserInfo", updateUserInfoEvent);
		FBInit ();
	}

	public void AccountLogin ()
	{
		Debuger.Log ("Platform:" + GameSettings.PlatformVerifyURL + "    GeameServer:" + GameSettings.GeameWebServerURL + "   Socket:" + GameSettings.WebScocketURL);
		// The trimmed text is written back into the fields, so the check below and the cached
		// values use it; a field of only spaces counts as empty.
		ui.inputAccount.value=ui.inputAccount.value.Trim();
		ui.inputPwd.value=ui.inputPwd.value.Trim();
		if(ui.inputAccount.value==string.Empty||ui.inputPwd.value==string.Empty)
		{
			MsgBox.Show(AppPool.Lang.Login_AccPwdNull);
			return;
		}
		ui.goLogining.SetActive (true);
		GameSettings.LoginPlatform = ELoginPlatform.cy;
		// Example: with remember on and the box still holding the cached "md5:..." value, the
		// cache keeps it unchanged; a newly typed password is hashed and stored as "md5:" plus its
		// digest.
		if (ui.rememberAccount.value) {
			CacheData.Data.LoginName = ui.inputAccount.value;
			// only the digest that the login sends is kept, marked "md5:", not the password itself
			CacheData.Data.LoginPwd = ui.inputPwd.value == CacheData.Data.LoginPwd && ui.inputPwd.value.StartsWith("md5:") ? ui.inputPwd.value : "md5:" + CommonFunc.MD5Encrypt(ui.inputPwd.value);
		} else {
			CacheData.Data.LoginName = string.Empty;
			CacheData.Data.LoginPwd = string.Empty;
		}
		// Saved on every attempt, before any request, so the remember choice persists even if this
		// login then fails.
		CacheData.Save ();
		// With the socket already open no connect event will come, so the request goes out at
		// once; otherwise the connect success event leads back to ConnentSucessLogin through
		// LoginController.
		if (AppPool.WSGameAction.IsOpen) {
			ConnentSucessLogin ();
		} else {
			AppPool.WSGameAction.Connect (GameSettings.WebScocketURL);
		}
	}

	public override void DeActive ()
	{
		AppPool.RemoveListener ("FBEvent_UpdateUserInfo", updateUserInfoEvent);
		base.DeActive ();
	}

	#endregion

	public override void InitLang ()
	{
		if (ui == null)return;
		SetLabelValue (ui.btnFBLogin.GetComponentInChildren<UILabel>(), AppPool.Lang.Login_FB_EnterGame);
		SetLabelValue (ui.btnOpenReg.GetComponentInChildren<UILabel>(), AppPool.Lang.Login_Button_Register);
		SetLabelValue (ui.btnOpenLogin.GetComponentInChildren<UILabel>(), AppPool.Lang.Login_Enter);
		SetLabelValue (ui.TitleAccount, AppPool.Lang.Login_Account);
		SetLabelValue (ui.TitlePwd, AppPool.Lang.Login_Password);
		SetLabelValue (ui.TitleBtnLogin, AppPool.Lang.Login_Login);
		SetLabelValue (ui.TitleBtnCloseLogin, AppPool.Lang.Comm_Button_Return);
		SetLabelValue (ui.TitleRememberAccount, AppPool.Lang.Login_RememberAccountPwd);
		SetLabelValue (ui.TitleLogining, AppPool.Lang.Login_Logining);
		SetLabelValue(ui.LoginUITitle,AppPool.Lang.Login_UITitle);
	}

	public void ConnentSucessLogin ()
	{
		GoogleAnalyticsHelper.LogScreen ("帳號登入");
        // On the Facebook path the name is FacebookHelper.UserId and the token is FB.AccessToken.
        // With isDebugFacebook set, or on the account path, the typed account and password are
        // sent instead.
        if (GameSettings.LoginPlatform == ELoginPlatform.FaceBook && !isDebugFacebook)
        {
            AppPool.GetController<LoginController>().RequestLogin(FacebookHelper.UserId, ui.inputPwd.value, FB.AccessToken);
        }
        else AppPool.GetController<LoginController>().RequestLogin(ui.inputAccount.value, ui.inputPwd.value);
	}

	/// <summary>
	/// Only hides the overlay; the typed fields stay so the user can try again.
	/// </summary>
	public void LoginFailure ()
	{
		ui.goLogining.SetActive (false);
	}

	public void RegisterSucceed ()
	{
		// The fields are cleared and the register frame is closed only once the user confirms this
		// dialog.
		Confirm.Show (AppPool.Lang.Login_Reg_RegisterSucceed, new EventDelegate (delegate() {
			ui.goLogining.SetActive (false);
			ui.goLoginView.SetActive (true);
			ui.inputPwd.value = string.Empty;
			ui.inputAccount.value = string.Empty;
			UIFrameUtil.DeActive (FrameID.Register);
		}));
	}

    #region FB 处理
    /// <summary>
    /// When true, ConnentSucessLogin sends the typed account fields even after a Facebook login.
    /// </summary>
    private bool isDebugFacebook = false;
	private void FBInit ()
	{
		Debuger.Log ("FB.IsLoggedIn:" + FB.IsLoggedIn);
        // An uninitialized SDK is initialized first, and OnInitComplete then continues through
        // FacebookLogined.
        if (!FB.IsInitialized)
            FacebookHelper.Init(OnInitComplete);
        else
        {
            // An already logged-in session still goes through FBLogin, so its callback runs before
            // the user id lookup; a logged-out one reaches FBLogin through FacebookLogined.
            if (FB.IsLoggedIn)
                FBLogin();
            else
                FacebookLogined();
        }
	}

	private void OnInitComplete ()
	{
		Debuger.Log ("初始化完成!");
		FacebookLogined ();
	}

	private void FBLogin ()
	{
		// Skips the permission request if the frame is no longer active, for example when it
		// closed while the SDK was initializing.
		if (!Actived)return;
		FB.LogInWithReadPermissions ("public_profile,email,user_friends", LoginCallback);
	}

	private void AgainLogin ()
	{
		MsgBox.Show(AppPool.Lang.Login_Failure);
		LoginFailure ();
	}

	private void LoginCallback (FBResult result)
	{
		// An error and a cancelled dialog both show the failure message and hide the overlay; only
		// a logged-in result goes on to the user id lookup.
		if (result.Error != null) {
			AgainLogin ();
			Debuger.Log ("Error Response:\n" + result.Error);
		} else if (!FB.IsLoggedIn) {
			AgainLogin ();
			Debuger.Log ("Error Login cancelled by Player");
		} else {
			Debuger.Log ("登錄成功!");
			FacebookLogined ();
		}
	}

	private void FacebookLogined ()
	{
		if (FB.IsLoggedIn) {
			FacebookHelper.GetUserId ();
		} else {
			FBLogin ();
		}
	}

	/// <summary>
	/// Handles FBEvent_UpdateUserInfo with the same connect-or-send step as the end of
	/// AccountLogin.
	/// </summary>
	private void updateUserInfoEvent (TriggerEventArgs args)
	{
		if (AppPool.WSGameAction.IsOpen) {
			ConnentSucessLogin ();
		} else {
			AppPool.WSGameAction.Connect (GameSettings.WebScocketURL);
		}
	}
    #endregion
}
