/*
 * Holds inspector-assigned references for the slot-machine screen: the game area, template symbol
 * tile, spin button, free-spin title and notice labels, effect objects and diamond progress
 * widgets; it contains no logic of its own.
 */
using UnityEngine;

/// <summary>
/// One-主题界面
/// </summary>
public class OneThemeUI : MonoBehaviour
{
    public GameObject goGameArea;
    public SymbolIcon symbolIcon;
    public GameObject btnSpin;

    public GameObject autoRollEffect;

    public GameObject goFreeTitle;
    public UILabel lblFreeTitle;
    public GameObject goFreeNotice;
    public UILabel lblFreeNotice;

    public GameObject[] goExpectEffect;
    public GameObject addDiamondPoweEffect;
    public TweenScale tsLineBox;

    #region 2-1换主题&老虎机界面
    public UITexture Background;
    public UILabel TitleNoticeFreeNum;
    public UILabel TitleNoticeAddFree;
    public GameObject DiamondWheel;
    public GameObject diamondEffect;
    public UISprite diamondProgress;
    #endregion
}
