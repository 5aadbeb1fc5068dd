/*
 * Registration form widgets: account, password, repeated password and email inputs, a data
 * checkbox, confirm and close buttons, and their title labels.
 */
using UnityEngine;

public class RegisterUI : MonoBehaviour
{
    public UIButton btnConfirm;
    public UIButton btnClose;
    public UIToggle dataChecked;
    public UIInput inputAccount;
    public UIInput inputPwd;
    public UIInput inputPwdAgain;
    public UIInput inputEmail;

    public UILabel TitleAccount;
    public UILabel TitlePwd;
    public UILabel TitlePwdAgain;
    public UILabel TitleEamil;
    public UILabel TitleDataChecked;
}
