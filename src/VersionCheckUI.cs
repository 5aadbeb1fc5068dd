/*
 * Holds the info label and download progress slider that the version-check frame updates.
 */
using UnityEngine;

public class VersionCheckUI : MonoBehaviour {
	public UILabel InfoLabel;                   //提示标签
	public UISlider ProgressBar;                //下载进度条
}
