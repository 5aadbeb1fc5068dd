/*
 * Holds the confirm and quit listeners and prompt label for the download prompt box.
 */
using UnityEngine;

public class DownloadPromptUI : MonoBehaviour {    
    public UIEventListener btnOkListener;       //确认按钮事件
	public UIEventListener btnQuitListener;     //退出按钮事件
	public UILabel lblInfoLabel;                //提示标签
}
