/*
 * Holds the UI references for the rules screen, which MaryGameExplainFrame fills in and wires.
 */
using UnityEngine;

public class MaryGameExplainUI : MonoBehaviour
{
    public UIScrollView scrollView;
    /// <summary>
    /// Its children are the pages the left and right buttons step through.
    /// </summary>
    public UIGrid pageGrild;
    public UICenterOnChild uiCenterOnChild;

    public UIButton btnReturn;
    public UIButton btnLeft;
    public UIButton btnRight;
    public UILabel TitleOdds;
    public GameObject[] oddsCZSymbolList;
    /// <summary>
    /// Each entry needs a UILabel and at least two UISprites among its children.
    /// </summary>
    public GameObject[] oddsSymbolList;

    public UILabel TitleRule;
    public UILabel TitleRuleInfo;
    public UILabel TitleRuleJS;
    public UILabel TitleRuleJSInfo;

    public UILabel TitleCrazy;
    public UILabel TitleCrazyInfo;
    public UILabel TitleHeat;
    public UILabel TitleHeatInfo;
    public UILabel TitleCrowdfunding;
    public UILabel TitleCrowdfundingInfo;
    public UILabel TitleRefund;
    public UILabel TitleRefundInfo;
}
