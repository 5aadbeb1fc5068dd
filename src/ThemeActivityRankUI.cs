/*
 * Editor-assigned references for the rank window. leftContent is the panel that
 * ThemeActivityRankFrame collapses, expands and resizes.
 */
using UnityEngine;

public class ThemeActivityRankUI : MonoBehaviour
{
    #region property


    public UIButton btnLookRank;
    public UIButton btnLookAward;
    public UISprite iconDown;
    public UIGrid listGrid;
    public UIWidget leftContent;
    public ThemeActivityRankItem activityRandItem;
    #endregion
}
