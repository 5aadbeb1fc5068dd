/*
 * Inspector-wired NGUI references for the theme activity window: a main page and a second page,
 * the current theme's name, icon and times, and a scroll grid with the activityItem prefab for its
 * entries.
 */
using UnityEngine;

/// <summary>
/// 主题活动UI
/// </summary>
public class ThemeActivityUI : MonoBehaviour
{
    public GameObject goMain;//1级分页
    public GameObject goMore;//2级分页

    public UIButton btnClose;

    public UITexture imgTheme;//主题图

    public UILabel labCurrTheme;//当前主题名
    public UITexture spCurrThemeIcon;
    public UIButton btnChallenge;//立即挑战

    public UILabel labCurrTime;//当前主题时间
    public UILabel labNextTime;//下一主题时间

    public UIButton btnMore;

    public UIButton btnReturn;//返回
    public UILabel btnReturnTitle;

    public UIScrollView scrollView;//滚动视图

    public UIGrid listGrid;//视图对象列表
    public ThemeActivityItem activityItem;//视图对象预制
    
    public UILabel TitleCurrTheme;
    public UILabel TitleNext;
    public UILabel TitlePreparations;
}
