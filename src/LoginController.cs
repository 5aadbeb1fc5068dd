
/// <summary>
/// Turns the login frame's input into a login request for the platform and passes connection,
/// failure and registration results back to that frame. The frame is fetched once in the
/// constructor, and each entry point does nothing while it is not active.
/// </summary>
public sealed class LoginController : AbsController
{
    LoginFrame loginFrame;
	public LoginController():base()
	{
		loginFrame=UIFrameUtil.GetFrame<LoginFrame>(FrameID.Login);
		AppPool.AddListener("WEBSOCKET_CONNENT_SUCESS",ConnentSucess,true);
	}
	
	private void ConnentSucess(TriggerEventArgs args)
	{
		if(loginFrame.Actived){
			loginFrame.ConnentSucessLogin();
		}
	}

	public void RequestLogin(string name,string pwd,string token="")
	{
		AppPool.GetController<SystemController> ().isGogoLogin = false;
		if(loginFrame.Actived){
			LoginRequest_1002 request=new LoginRequest_1002(){
				userName=name.Trim(),
				// a remembered password is kept as its digest, marked "md5:"
				pwd=pwd.Trim()==loginFrame.RememberedPwd&&pwd.StartsWith("md5:")?pwd.Substring(4):CommonFunc.MD5Encrypt(pwd.Trim()),
				mac=CommonFunc.GetMacAddress(),
				os=CommonFunc.GetOSType(),
				type=CommonFunc.GetLoginType(),
				platform=GameSettings.LoginPlatform.ToString()
			};
			// Account logins call this without a token, so the default empty string leaves other
			// unset; the Facebook path passes the access token here.
			if(token!=string.Empty){
				request.other=new LoginOther(){input_token=token};
			}
			AppPool.HttpGameAction.SendToPlatform<LoginRequest_1002>(WebProtocol.Login_1002,request,0);
		}
	}

	public void LoginFailure ()
	{
		if(loginFrame.Actived)loginFrame.LoginFailure ();
	}
		
	public void RegisterSucceed ()
	{
		if(loginFrame.Actived)loginFrame.RegisterSucceed ();
	}
}
