/*
 * Holds the retry and quit listeners and message label for the download message box.
 */
using UnityEngine;

public class DownloadMsgBoxUI : MonoBehaviour {
	public UIEventListener btnTryListener;      //重试按钮事件
	public UIEventListener btnQuitListener;     //退出按钮事件
	public UILabel lblInfoLabel;                //信息标签
}
