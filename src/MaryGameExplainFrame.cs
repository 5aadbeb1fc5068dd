/*
 * Shows the Mary game rules screen. When the UI is built, it fills in localized titles and texts,
 * shows each symbol's normal and CZ odds from MaryGameDataPool, and wires the left, right and
 * return buttons. Left and right move a wrapping page index and center the grid on that page.
 * Leaving the screen resets the page to the first one.
 */
using UnityEngine;

public class MaryGameExplainFrame : BaseFrame
{
    public MaryGameExplainFrame() :
        base(FrameID.MaryGameExplain, "MaryGame/MaryGameExplainUI", false, true)
    {

    }

    #region properties
    private MaryGameExplainUI ui
    {
        // Looked up on each access and null until the frame object exists, which InitLang checks
        // before touching labels.
        get { return FrameObj ? FrameObj.GetComponent<MaryGameExplainUI>() : null; }
    }

    private int _pageIndex = 0;

    private int pageIndex
    {
        get { return _pageIndex; }
        // Wraps around the children of pageGrild: with 3 pages, going left from 0 gives 2 and
        // going right from 2 gives 0. The setter reads ui, so the UI must be loaded whenever it is
        // assigned.
        set
        {
            _pageIndex = value;

            if (_pageIndex < 0)
                _pageIndex = ui.pageGrild.GetChildList().Count - 1;
            if (_pageIndex > ui.pageGrild.GetChildList().Count - 1)
                _pageIndex = 0;
        }
    }
    #endregion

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
        {
            return;
        }

        SetLabelValue(ui.TitleOdds, AppPool.Lang.MaryRule_Title_Odds);
        SetLabelValue(ui.TitleRule, AppPool.Lang.MaryRule_Title_Rule);
        // Parts 1 and 2 are joined directly, and part 3 follows after a blank line.
        SetLabelValue(ui.TitleRuleInfo, AppPool.Lang.MaryRule_Title_RuleInfo1 + AppPool.Lang.MaryRule_Title_RuleInfo2 + "\n\n" + AppPool.Lang.MaryRule_Title_RuleInfo3);
        SetLabelValue(ui.TitleRuleJS, AppPool.Lang.MaryRule_Title_JS);
        SetLabelValue(ui.TitleRuleJSInfo, AppPool.Lang.MaryRule_Title_JSInfo);
        SetLabelValue(ui.btnReturn.GetComponentInChildren<UILabel>(), AppPool.Lang.Comm_Button_Return);

        SetLabelValue(ui.TitleCrazy, AppPool.Lang.MaryRule_Title_Crazy);
        SetLabelValue(ui.TitleCrazyInfo, AppPool.Lang.MaryRule_Title_CrazyInfo);
        SetLabelValue(ui.TitleHeat, AppPool.Lang.MaryRule_Title_Heat);
        SetLabelValue(ui.TitleHeatInfo, AppPool.Lang.MaryRule_Title_HeatInfo);
        SetLabelValue(ui.TitleCrowdfunding, AppPool.Lang.MaryRule_Title_Crowdfunding);
        SetLabelValue(ui.TitleCrowdfundingInfo, AppPool.Lang.MaryRule_Title_CrowdfundingInfo);
        SetLabelValue(ui.TitleRefund, AppPool.Lang.MaryRule_Title_Refund);
        SetLabelValue(ui.TitleRefundInfo, AppPool.Lang.MaryRule_Title_RefundInfo);
    }

    public override void InitControl()
    {
        pageIndex = 0;

        for (int index = 0; index < ui.oddsSymbolList.Length; index++)
        {
            // Entry i shows symbol i+1 of EMarySymbolType in lower case on the second UISprite
            // found, with odds BetOdds[i], so BetOdds needs at least as many entries as this list.
            ui.oddsSymbolList[index].GetComponentsInChildren<UISprite>()[1].spriteName = ((EMarySymbolType)(index + 1)).ToString().ToLower();
            ui.oddsSymbolList[index].GetComponentInChildren<UILabel>().text = MaryGameDataPool.BetOdds[index].ToString();
        }

        for (int index = 0; index < ui.oddsCZSymbolList.Length; index++)
        {
            // The CZ list uses the same sprite names with a "g" suffix and takes its odds from
            // BetOddsCZ.
            ui.oddsCZSymbolList[index].GetComponentsInChildren<UISprite>()[1].spriteName = ((EMarySymbolType)(index + 1)).ToString().ToLower() + "g";
            ui.oddsCZSymbolList[index].GetComponentInChildren<UILabel>().text = MaryGameDataPool.BetOddsCZ[index].ToString();
        }

        UIEventListener.Get(ui.btnLeft.gameObject).onClick = go =>
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            pageIndex--;
            ui.uiCenterOnChild.CenterOn(ui.pageGrild.GetChild(pageIndex));
        };

        UIEventListener.Get(ui.btnRight.gameObject).onClick = go =>
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            pageIndex++;
            ui.uiCenterOnChild.CenterOn(ui.pageGrild.GetChild(pageIndex));
        };

        UIEventListener.Get(ui.btnReturn.gameObject).onClick = go =>
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            // Closing through DeActive also sets the page back to 0.
            DeActive();
        };
    }
}
