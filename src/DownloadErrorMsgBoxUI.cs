/*
 * Holds the quit listener and message label for the download error box.
 */
using UnityEngine;

public class DownloadErrorMsgBoxUI : MonoBehaviour {
	public UIEventListener btnQuitListener;     //退出按钮事件
	public UILabel lblInfoLabel;                //错误信息标签
}
