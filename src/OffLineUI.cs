/*
 * Disconnect dialog widgets read by OffLineFrame: reason, countdown label, button.
 */
using UnityEngine;

public class OffLineUI : MonoBehaviour
{
    public UILabel labContent;      //断线原因
    public UILabel labLeftTime;     //自动返回倒计时
    public UIButton btnOk;          //返回登录/退出游戏
}
