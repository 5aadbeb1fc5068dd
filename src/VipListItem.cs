/*
 * One row of the VIP benefit table. Initialize parents it under the grid, hooks the help button
 * and calls UpdateItem. UpdateItem writes five consecutive level values of one VIP type for the
 * given page, formats them by value type and highlights values that differ from the previous
 * level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class VipListItem : MonoBehaviour
{
    public GameObject btnHelp;
    public LabelIcon labName;
    public UILabel[] labValue;

    VipTypeConfig _vipType;

    public void Initialize(GameObject parent, VipTypeConfig vipType, int page)
    {
        transform.parent = parent.transform;
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
        gameObject.name = "VipListItem";
        gameObject.SetActive(true);
        _vipType = vipType;

        // Press and hover both call showExplain; a type with an empty explain text shows nothing.
        UIEventListener.Get(btnHelp).onPress = showExplain;
        UIEventListener.Get(btnHelp).onHover = showExplain;

        UpdateItem(vipType, page);
    }

    private void showExplain(GameObject go, bool isPress)
    {
        if (_vipType.explain == string.Empty)
            return;
        if (isPress)
        {
            TipText.Show(_vipType.explain, NGUIText.Alignment.Left, 35, 0, 280);
        }
        else
        {
            TipText.Hide();
        }
    }

    public void UpdateItem(VipTypeConfig vipType, int page)
    {
        // Unity's overloaded equality reports a destroyed component as null, so a destroyed row
        // still in the cache returns without touching its labels.
        if (this == null)
            return;

        _vipType = vipType;
        labName.Text = vipType.name;
        List<VipConfig> configs = ConfigDataPool.SelectWheel<VipConfig>(q => q.type == vipType.id);

        int i, j;
        // Page 0 covers indices 0–4 and page 1 covers 5–9; j maps each index to label slot 0–4.
        for (i = page * 5; i <= (page + 1) * 5 - 1; i++)
        {
            j = i % 5;
            if (i < configs.Count)
            {
                // valType 1 shows the bonus over 100%, so award 1.25 gives "+25%". valType 2 shows
                // award as a percentage, so 0.3 gives "30%". Other types print the raw value.
                if (vipType.valType == 1)
                    labValue[j].text = "+" + Convert.ToInt32(configs[i].award * 100 - 100) + "%";
                else if (vipType.valType == 2)
                    labValue[j].text = (configs[i].award * 100) + "%";
                else
                    labValue[j].text = configs[i].award.ToString();

                // The first level and any level equal to the one before stay plain; a changed
                // value turns yellow with an outline.
                if (i == 0 || configs[i - 1].award == configs[i].award)
                {
                    labValue[j].color = Color.white;
                    labValue[j].effectStyle = UILabel.Effect.None;
                }
                else
                {
                    labValue[j].color = Color.yellow;
                    labValue[j].effectStyle = UILabel.Effect.Outline8;
                }
            }
            else
            {
                // Slots beyond the defined levels are blanked.
                labValue[j].text = string.Empty;
            }
        }

    }
}
