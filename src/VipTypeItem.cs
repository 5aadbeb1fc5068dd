/*
 * One benefit line showing a VIP type's name and its value at one level, formatted the same way as
 * VipListItem. The optional previous-level config decides whether the plain style is applied.
 */
using System;
using UnityEngine;

public class VipTypeItem : MonoBehaviour
{
    public LabelIcon labName;
    public UILabel labValue;

    public void Initialize(GameObject parent, VipTypeConfig vipType, VipConfig currConfig, VipConfig lastConfig = null)
    {
        // A null config returns before the instance is parented or filled.
        if (currConfig == null)
            return;
        transform.parent = parent.transform;
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
        gameObject.name = "VipTypeItem";
        gameObject.SetActive(true);
        labName.Text = vipType.name;
        // valType 1: award 1.1 gives "+10%"; valType 2: award 0.05 gives "5%".
        if (vipType.valType == 1)
            labValue.text = "+" + Convert.ToInt32(currConfig.award * 100 - 100) + "%";
        else if (vipType.valType == 2)
            labValue.text = (currConfig.award * 100) + "%";
        else
            labValue.text = currConfig.award.ToString();

        //和上一等级相同或无上一等级时，恢复普通样式
        if (lastConfig == null || lastConfig.award == currConfig.award)
        {
            labValue.color = Color.white;
            labValue.effectStyle = UILabel.Effect.None;
        }
    }
}
