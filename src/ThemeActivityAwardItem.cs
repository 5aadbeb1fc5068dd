/*
 * One row of the reward table. Initialize attaches the cloned row under the grid, resets its
 * transform and labels the zone from the area value. It then fills seven reward cells, one per
 * rank band from first place through 501–999.
 */
using UnityEngine;

public class ThemeActivityAwardItem : MonoBehaviour
{
    #region property

    public UISprite spBackground;
    public UILabel labZoneName;
    public UILabel[] labCell;
    public UISprite[] iconCell;
    #endregion

    public void Initialize(GameObject paretn, ThemeActivityAwardItemData data)
    {
        transform.parent = paretn.transform;
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
        gameObject.SetActive(true);

        // An area other than Primary, Middle or Advanced leaves the zone label and background as
        // they were on the template.
        switch ((EThemeChallengeType)data.area)
        {
            case EThemeChallengeType.Primary:
                labZoneName.text = AppPool.Lang.Activity_Theme_Primary;
                spBackground.spriteName = "activity_rank_win_b";
                break;
            case EThemeChallengeType.Middle:
                labZoneName.text = AppPool.Lang.Activity_Theme_Middle;
                spBackground.spriteName = "activity_rank_win_b2";
                break;
            case EThemeChallengeType.Advanced:
                labZoneName.text = AppPool.Lang.Activity_Theme_Advanced;
                spBackground.spriteName = "activity_rank_win_b3";
                break;
        }
        // iconCell and labCell need at least seven entries, indexed 0 to 6 in this rank-band
        // order.
        setAward(0, data.R1, data.type1);
        setAward(1, data.R2_3, data.type2);
        setAward(2, data.R4_10, data.type3);
        setAward(3, data.R11_50, data.type4);
        setAward(4, data.R51_100, data.type5);
        setAward(5, data.R101_500, data.type6);
        setAward(6, data.R501_999, data.type7);
    }

    void setAward(int index, int val, int type)
    {
        // Type 1 shows M_01, and every other type shows M_03.
        if (type == 1)
        {
            iconCell[index].spriteName = "M_01";
        }
        else
        {
            iconCell[index].spriteName = "M_03";
        }
        // Values of 1000 or more are shown in whole thousands by integer division: 2500 gives
        // "x2K" and 999 gives "x999".
        labCell[index].text = "x" + (val >= 1000 ? val / 1000 + "K" : val.ToString());
    }
}
