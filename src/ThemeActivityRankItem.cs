/*
 * One row of the rank list. Initialize attaches it under the grid, and UpdateDate refreshes its
 * rank, score and face picture in place.
 */
using UnityEngine;

public class ThemeActivityRankItem : MonoBehaviour
{
    #region property

    public UILabel labRank;
    public LabelMoney labScore;
    public UITexture imgFace;
    public ThemeActivityRankItemData _data;
    #endregion

    public void Initialize(GameObject paretn, ThemeActivityRankItemData data)
    {
        transform.parent = paretn.transform;
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
        gameObject.SetActive(true);

        UpdateDate(data);
    }

    public void UpdateDate(ThemeActivityRankItemData data)
    {
        // The face is looked up only on the first fill or when the row now shows a different user.
        // In-place updates for the same user skip the lookup.
        if (_data == null || _data.userId != data.userId)
        {
            FacebookHelper.GetUserFace(data.userId, imgFace);
        }

        _data = data;

        labRank.text = data.rank.ToString();

        labScore.SetValue(data.integral, ELabelMoneyType.Score, 6);
    }
}
