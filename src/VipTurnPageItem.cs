/*
 * One carousel page for a single VIP level. Initialize records the level index, places the page
 * under the grid, and sets its name and icon. It then adds a VipTypeItem for every VIP type that
 * has a config at that level.
 */
using System;
using UnityEngine;

public class VipTurnPageItem : MonoBehaviour
{
    public UISprite vipLevel;
    public UILabel vipLabel;
    public UIGrid gird;

    private int _index;
    public int Index { get { return _index; } }

    public void Initialize(GameObject parent,int index,VipTypeItem vipitem)
    {
        _index = index;
        transform.parent = parent.transform;
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
        gameObject.name = "VipTurnItem";
        gameObject.SetActive(true);

        vipLabel.text = VipDataPool.GetLevelName(index);
        // Level index 0 uses "vip_icon_01".
        vipLevel.spriteName = "vip_icon_" + (index + 1).ToString("00");

        foreach (var item in VipDataPool.vipTypeConfig)
        {
            VipTypeConfig type = item;
            VipConfig config = ConfigDataPool.SelectWheelOne<VipConfig>(q => q.type == type.id && q.lev == index);
            // Types with no entry at this level are left off the page.
            if (config == null)
                continue;

            VipTypeItem typeitem = GameObject.Instantiate(vipitem);
            typeitem.Initialize(gird.gameObject, type, config);
        }
    }    
}
