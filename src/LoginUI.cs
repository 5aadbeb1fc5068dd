/*
 * Holds the login screen's widget references for LoginFrame and adds a hidden display. Three
 * clicks on btnMc show the MAC address in a text field at the bottom left, and enabling the object
 * again resets the count and hides it.
 */
using UnityEngine;

public class LoginUI : MonoBehaviour {

	public GameObject btnFBLogin;
	public GameObject btnOpenReg;
	public GameObject btnOpenLogin;
	public GameObject goLogining;
	public UILabel TitleLogining;
	public UILabel LoginUITitle;

	public GameObject goLoginView;
	public UILabel TitleAccount;
	public UILabel TitlePwd;
	public UILabel TitleBtnLogin;
	public UILabel TitleBtnCloseLogin;
	public UIInput inputAccount;
	public UIInput inputPwd;
	public UIButton btnCloseLogin;
	public UIButton btnLogin;
	public UIToggle rememberAccount;
	public UILabel TitleRememberAccount;
	public GameObject btnMc;
	private int clicknum=0;
	private string unid=string.Empty;
	// Use this for initialization
	void Start () {
		if(btnMc!=null)
			UIEventListener.Get(btnMc.gameObject).onClick=delegate	(GameObject go) {
			clicknum++;
			// Uses >= so every click after the third reads the address again.
			if(clicknum>=3){
				unid=CommonFunc.GetMacAddress();
			}
		};
	}

	void OnGUI(){
		if(unid!=string.Empty){
			GUI.TextField(new Rect(0f,Screen.height-30,200f,30f),unid);
		}
	}
	void OnEnable(){
		clicknum=0;
		unid=string.Empty;
	}
}
