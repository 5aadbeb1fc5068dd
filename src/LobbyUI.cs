/*
 * Holds inspector references for the lobby: navigation, mail and VIP controls, online-award
 * widgets, theme-activity indicators, and the theme list grids with their item templates. The
 * class has no behavior of its own.
 */
using UnityEngine;

public class LobbyUI : MonoBehaviour
{
    public UIButton btnLeft;
    public UIButton btnRight;
    public UIButton btnMail;
    public GameObject btnMailEffect;
    public UISprite btnVIP;
    public UITexture bottonBillBar;

    //在线奖励
    public GameObject goOnlineAward;
    public GameObject goNormalState;
    public GameObject goCanGetlState;
    public GameObject effOnlineAwardGet;
    public UILabel labOnlineAwardTime;
    public UITable tableAward;
    public UILabel labMoney;
    public UILabel labDiamond;

    //主题活动
    public GameObject goThemeActivityHave;
    public GameObject goThemeActivityNo;
    public GameObject goThemeActivityTimeNormal;
    public GameObject goThemeActivityTimeRemind;
    public UILabel labThemeActivityTiem;

    //主题列表
    public UICenterOnChild uiCenterOnChild;
    public UIGrid gridthemePage;
    public UIGrid gridSwitchPage;
    public ThemePageItem themePageItem;
    public SwitchPageItem switchPageItem;
    public ThemeItem themeItem;

    /// <summary>
    /// The length and order of this array are set in the inspector.
    /// </summary>
    public GameObject[] lobbyEffectList;

    /// <summary>
    /// Title labels kept apart from the activity and award objects above.
    /// </summary>
    public UILabel TitleActivityHave;
    public UILabel TitleActivityNo;
    public UILabel TitleGetAward;
}
