/*
 * Holds the editor-assigned references the award frame reads. activityRandItem is the row template
 * that ThemeActivityAwardFrame clones for each reward entry.
 */
using UnityEngine;

public class ThemeActivityAwardUI : MonoBehaviour
{
    #region property


    public UIButton btnClose;
    public UITexture imgFace;
    public UILabel labMyRank;
    public UILabel labLeftTime;
    public UILabel labAward;
    public UISprite labAwardIcon;
    public UIGrid listGrid;
    public ThemeActivityAwardItem activityRandItem;
    public UILabel TitleActivityAward;
    #endregion
}
