/*
 * Holds inspector-assigned widget references that TopBarFrame reaches through its ui property; it
 * has no logic of its own.
 */
using UnityEngine;

public class TopBarUI : MonoBehaviour
{
    public GameObject btnRoleRecord;
    public LabelMoney labMoney;
    public UIButton btnAddMoney;
    public UILabel labLevel;
    public UITexture imgFace;
    public UIProgressBar progressLevel;
    public GameObject progressEffect;
    public GameObject goDiamond;
    public LabelMoney labDiamond;
    public LabelMoney labMaxMoney;
    public LabelMoney labCurrMoney;
    public UIButton btnAddLineMoney;
    public GameObject spMaxTheme;
    public GameObject spCurrTheme;
    public UIButton btnReturn;
    public UIButton btnFacebook;
    /// <summary>
    /// Played forward or in reverse to show or hide the notice panel.
    /// </summary>
    public UITweener tpNotice;
    /// <summary>
    /// These two labels take turns as the scrolling and the waiting marquee label.
    /// </summary>
    public UILabel labCurrNotice;
    public UILabel labNextNotice;
    public GameObject goAddMoneyEffect;
    public GameObject goAddDiamondEffect;
    public GameObject imgTopBg;
    /// <summary>
    /// Collapsed by setting its x scale to 0.
    /// </summary>
    public GameObject goBoxContent;
    public GameObject goBoxBack;
    /// <summary>
    /// Points the other way when its y scale is flipped to -1.
    /// </summary>
    public GameObject goBackAw;
    public UIButton btnChat;
    public UIButton btnWheel;
    public UIButton btnRank;
    public UIButton btnSystem;
    public GameObject goBoxTip;
    public GameObject goChatTip;
    public UILabel labWheelNum;
    public GameObject goWorshipTip;
    public GameObject goBoxWorshipTip;
    public GameObject goHeardTip;
    public GameObject goAddCurrMoneyEff;
    public UITexture imgTopBill;

    public UILabel TitleMax;
    public UILabel TitleCurr;
}
