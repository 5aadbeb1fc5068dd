/*
 * Holds inspector-assigned references for the rules screen: the page grid and centering helper,
 * the navigation buttons, the symbol pictures and the localized labels; it contains no logic.
 */
using UnityEngine;
public class RuleExplainUI : MonoBehaviour
{
    //--------------可拖拽控件--------------
    public UIScrollView scrollView;
    /// <summary>
    /// Its children are the pages; RuleExplainFrame counts them to wrap the page index and centers
    /// on them by position.
    /// </summary>
    public UIGrid pageGrild;
    public UICenterOnChild uiCenterOnChild;
    public UIButton btnReturn;
    public UIButton btnLeft;
    public UIButton btnRight;
    public GameObject[] page2SymbolList;
    public UITexture[] otherSymolList;

    #region 多语言变量

    public UILabel TitleRule;
    public UILabel TitleRuleInfo;
    public UILabel TitleRuleSC;
    public UILabel TitleRuleSCInfo1;
    public UILabel TitleRuleSCInfo2;
    public UILabel TitleRuleBN;
    public UILabel TitleRuleBNInfo;
    public UILabel TitleRuleWD;
    public UILabel TitleRuleWDInfo;

    #endregion
}
