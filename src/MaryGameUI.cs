/*
 * Inspector-assigned references for the Mary game screen, with no logic of their own: the ring and
 * bet panels with their item prefabs, the normal and crazy mode roots, money labels, control
 * buttons and title labels.
 */
using UnityEngine;

public class MaryGameUI : MonoBehaviour
{
    public GameObject goNormal;
    public GameObject goCrazy;
    public GameObject SpinSymbolList;     //转动条面板
    /// <summary>
    /// Cell view prefab; MarySymbolItem.Initialize parents each instance under a cell sprite and
    /// resets its local transform.
    /// </summary>
    public MarySymbolItem symbolItemPrefab;
    public GameObject BetSymbolList;      //下注条面板
    /// <summary>
    /// Bet button view prefab; MarySymbolBetItem.Initialize parents each instance under its button
    /// and wires that button's click and press.
    /// </summary>
    public MarySymbolBetItem symbolBetItemPrefab;
    public UISprite spHead;
    public UISprite spHeadCZ;
    public LabelMoney labFans;            //狂欢人数
    public GameObject moviePanel;
    public TweenPosition taChangeMovieMask0;
    public TweenPosition taChangeMovieMask1;
    public GameObject goMultiWinEffect;
    public UIToggle toogelAudio;
    public UIToggle toogetMovie;
    public LabelMoney labTotalBetMoney;
    public LabelMoney labWinMoney;
    public LabelMoney labBetMoney;
    public UILabel labAutoNum;
    public UIButton btnBetAgain;
    public GameObject goOutCoins;
    public GameObject goOutCoinsTip;
    public UIButton btnBetAdd;
    public UIButton btnBetSub;
    public UIButton btnMaxBet;
    public UIButton btnAuto;
    public UIButton btnExplain;
    public TweenAlpha taChangeModMask;
    public UILabel btnAutoTitle;
    public UILabel btnStopTitle;
    public UILabel TitleBtnMaxGo;
    public UILabel TitleTotalBetMoney;
    public UILabel TitleWinMoney;
    public UILabel TitleBetMoney;
    public UILabel TitleAutoNum;
    public UILabel TitleAgain;
    public GameObject[] audioEffectList;
    /// <summary>
    /// A second set of total, win and bet labels with a CZ suffix, parallel to the labels above.
    /// </summary>
    public LabelMoney labTotalBetMoneyCZ;
    public LabelMoney labWinMoneyCZ;
    public LabelMoney labBetMoneyCZ;
    public UIButton[] btnCZList;
    public UILabel TitleTotalBetMoneyCZ;
    public UILabel TitleWinMoneyCZ;
    public UILabel TitleBetMoneyCZ;
    public GameObject goInsetMoneyEff;
    public GameObject goOutMoneeyEff;
    public UILabel labOutMoney;
}
