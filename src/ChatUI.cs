/*
 * Holds the chat window's NGUI widgets and colours as plain references, with no behaviour of its
 * own, so other code must read and drive them.
 */
using UnityEngine;

/// <summary>
/// Unity serializes these public fields, so they are set in the inspector.
/// </summary>
public class ChatUI : MonoBehaviour {

	public UIButton btnClose;

	//分页的选项
	public UIToggle[] menuTabs;

	//分页按钮的颜色
	public Color menuNormalColor;
	public Color menuSelectColor;

	//不同频道的文本颜色
	public Color[] chatTextColor;

	//输入聊天内容
	public UIInput input;

	//发送的按键，位于UIInput右侧
	public UIButton btnSend;

	//接收聊天的控件
	public ChatImageTextLable labContent;

	//表情视图
	public UIButton btnFace;
	public GameObject goFaceView;	//表情视图的display
	public UIGrid gridFaceList;
	public ChatFameItemAnimation faceAnimationPrefab;



	public UILabel TitleSay;
}
