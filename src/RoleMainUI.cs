/*
 * Holds the role screen's inspector references: tabs with matching panels, tab colors, return
 * button and tip markers.
 */
using UnityEngine;
public class RoleMainUI : MonoBehaviour {
    public Color menuNormalColor, menuSelectColor;
    public UIToggle[] menuTabs;  //tabs
    //对应标签下的面板风格
    public BaseUIContent[] contents;

    public UIButton btnReturn; //退出

    public GameObject achievementTip;	//成就提示
    public GameObject mailTip;			//邮件提示
}
