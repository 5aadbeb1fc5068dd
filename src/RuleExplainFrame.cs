/*
 * Runs the paged rules screen. InitLang fills the title and text labels from the language table,
 * and InitControl loads the symbol pictures and wires the left, right and return buttons. The
 * pageIndex property keeps the current page inside the grid's children by wrapping around, and
 * closing the screen resets it to the first page.
 */
using UnityEngine;
public class RuleExplainFrame : BaseFrame
{
    private int _pageIndex;

    public RuleExplainFrame() : base(FrameID.RuleExplain, "Game/RuleExplainUI", false, true)
    {
    }

    private RuleExplainUI ui
    {
        // Returns null until the frame's object exists; InitLang checks for that, but InitControl
        // and the pageIndex setter use ui directly, so they need the object loaded.
        get { return FrameObj ? FrameObj.GetComponent<RuleExplainUI>() : null; }
    }

    private int pageIndex
    {
        set
        {
            _pageIndex = value;
            // Wraps in both directions: with 3 pages, stepping left from 0 gives -1, which becomes
            // 2, and stepping right from 2 gives 3, which becomes 0.
            if (_pageIndex < 0)
                _pageIndex = ui.pageGrild.GetChildList().Count - 1;
            if (_pageIndex > ui.pageGrild.GetChildList().Count - 1)
                _pageIndex = 0;
        }
        get { return _pageIndex; }
    }

    public override void Active()
    {
        base.Active();
    }

    public override void DeActive()
    {
        pageIndex = 0;
        base.DeActive();
    }

    public override void InitLang()
    {
        if (ui == null)
            return;
        SetLabelValue(ui.TitleRule, AppPool.Lang.Rule_Title_Rule);
        SetLabelValue(ui.TitleRuleInfo, AppPool.Lang.Rule_Title_RuleInfo1 + "\n" + AppPool.Lang.Rule_Title_RuleInfo2 + "\n" +
                                        AppPool.Lang.Rule_Title_RuleInfo3 + "\n" + AppPool.Lang.Rule_Title_RuleInfo4);
        SetLabelValue(ui.TitleRuleSC, AppPool.Lang.Rule_Title_RuleSC);
        SetLabelValue(ui.TitleRuleSCInfo1, AppPool.Lang.Rule_Title_RuleSCInfo1);
        SetLabelValue(ui.TitleRuleSCInfo2, AppPool.Lang.Rule_Title_RuleSCInfo2);
        SetLabelValue(ui.TitleRuleBN, AppPool.Lang.Rule_Title_RuleBN);
        SetLabelValue(ui.TitleRuleBNInfo, AppPool.Lang.Rule_Title_RuleBNInfo);
        SetLabelValue(ui.TitleRuleWD, AppPool.Lang.Rule_Title_RuleWD);
        SetLabelValue(ui.TitleRuleWDInfo, AppPool.Lang.Rule_Title_RuleWDInfo);
        SetLabelValue(ui.btnReturn.GetComponentInChildren<UILabel>(), AppPool.Lang.Comm_Button_Return);
    }

    public override void InitControl()
    {
        pageIndex = 0;
        //初始化图片
        foreach (var page2Symbol in ui.page2SymbolList)
        {
            // Textures are chosen by each object's name, so the scene object names must match
            // symbol names that ThemeResources knows.
            page2Symbol.GetComponentInChildren<UITexture>().mainTexture = ThemeResources.GetSymbol(page2Symbol.name);
        }
        foreach (var symbol in ui.otherSymolList)
        {
            symbol.mainTexture = ThemeResources.GetSymbol(symbol.name);
        }

        //事件
        UIEventListener.Get(ui.btnLeft.gameObject).onClick = delegate
              {
                  AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
                  pageIndex--;
                  // The setter has already wrapped the index, so GetChild receives a valid child
                  // position whenever the grid has pages.
                  ui.uiCenterOnChild.CenterOn(ui.pageGrild.GetChild(pageIndex));
              };
        UIEventListener.Get(ui.btnRight.gameObject).onClick = delegate
            {
                AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
                pageIndex++;
                ui.uiCenterOnChild.CenterOn(ui.pageGrild.GetChild(pageIndex));
            };
        UIEventListener.Get(ui.btnReturn.gameObject).onClick = delegate
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            DeActive();
        };
    }
}
