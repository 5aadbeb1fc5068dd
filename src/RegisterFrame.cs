/*
 * Runs the registration form. It validates the typed account, password, repeated password and
 * email, then sends the game server a registration request carrying the MD5 digest of the
 * password. LoginFrame.RegisterSucceed closes this frame once its success dialog is confirmed.
 */
using UnityEngine;

public class RegisterFrame : BaseFrame
{
		public RegisterFrame () : base(FrameID.Register, "Login/RegisterUI")
		{
		}

		RegisterUI ui {
				get {
						return FrameObj ? FrameObj.GetComponent<RegisterUI> () : null;
				}
		}
	
		public override void Active ()
		{
				base.Active ();
		}
	
		public override void DeActive ()
		{
				base.DeActive ();
		}
	
		public override void InitControl ()
		{
				UIEventListener.Get (ui.btnConfirm.gameObject).onClick = delegate(GameObject go) {
						AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);

						createAccount ();
				};
				UIEventListener.Get (ui.btnClose.gameObject).onClick = delegate(GameObject go) {
						AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);

						DeActive();
				};
				EventDelegate.Add (ui.dataChecked.onChange, delegate	 {
						AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);

						// Confirm stays usable only while the data check toggle is on.
						ui.btnConfirm.isEnabled = ui.dataChecked.value;
				});
		}
		public override void InitLang ()
		{
				if (ui == null)return;
				SetLabelValue (ui.TitleAccount, AppPool.Lang.Login_Account);
				SetLabelValue (ui.TitlePwd, AppPool.Lang.Login_Password);
				SetLabelValue (ui.TitlePwdAgain, AppPool.Lang.Login_PasswordAffirm);
				SetLabelValue (ui.TitleEamil, AppPool.Lang.Shop_Title_Email);
				SetLabelValue (ui.TitleDataChecked, AppPool.Lang.Login_AffirmData);
				SetLabelValue (ui.btnConfirm.GetComponentInChildren<UILabel>(), AppPool.Lang.Comm_Button_Confirm);
				SetLabelValue (ui.btnClose.GetComponentInChildren<UILabel>(), AppPool.Lang.Comm_Button_Return);
		}

		private void createAccount ()
		{
				// Account and both password fields are trimmed and written back, while the email
				// is assigned unchanged.
				ui.inputAccount.value = ui.inputAccount.value.Trim ();
				ui.inputPwd.value = ui.inputPwd.value.Trim ();
				ui.inputPwdAgain.value = ui.inputPwdAgain.value.Trim ();
				ui.inputEmail.value=ui.inputEmail.value;
				// Checks run in order and stop at the first failure: empty account or password,
				// mismatched repeat, then invalid email. A password of only spaces counts as
				// empty.
				if(ui.inputAccount.value==string.Empty||ui.inputPwd.value==string.Empty)
				{
						MsgBox.Show(AppPool.Lang.Login_AccPwdNull);
						return;
				}
				if(ui.inputPwd.value!=ui.inputPwdAgain.value)
				{
						MsgBox.Show(AppPool.Lang.Login_Reg_PwdAgain);
						return;
				}
				if(!CommonFunc.EmailCheck(ui.inputEmail.value))
				{
						MsgBox.Show(AppPool.Lang.Shop_CheckEmail);
						return;
				}

				// The plain digest is sent with no "md5:" marker, the same form LoginController
				// sends for a newly typed password.
				RegisterRequest_5801 request = new RegisterRequest_5801 () {
						name = ui.inputAccount.value,
						passwd = CommonFunc.MD5Encrypt (ui.inputPwd.value),
						email = ui.inputEmail.value
				};
				AppPool.HttpGameAction.SendToGameServer<RegisterRequest_5801> (WebProtocol.AccRegister_5801, request, 0);
		}
}
