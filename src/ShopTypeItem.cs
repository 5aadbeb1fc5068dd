/*
 * A goods-category tab in the shop. Initialize parents it, names it after the category id, loads
 * its logo and wires its click to Select, which makes this category current and shows its goods.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopTypeItem : MonoBehaviour 
{
    public UIToggle togBackground;
    public UITexture imgTexture;
    GoodsType _data;
    Dictionary<int, ShopItem> _shopItemList = new Dictionary<int, ShopItem>();

    public void Initialize(GameObject parent, GoodsType data)
    {
        _data = data;

        this.transform.parent = parent.transform;
        this.transform.localPosition = Vector3.zero;
        this.transform.localRotation = Quaternion.identity;
        this.transform.localScale = Vector3.one;

        // The id is zero-padded to three digits, so 7 gives GoodsTypeItem_007.
        this.name = "GoodsTypeItem_" + data.id.ToString("000");
        this.gameObject.SetActive(true);

        UIEventListener.Get(togBackground.gameObject).onClick = delegate(GameObject go) {
            AudioHelper.PlayButtonAudio();
            Select();
        };

        LoadAsset.LoadImg(data.logo,imgTexture);


    }

    public void Select()
    {
        ShopDataPool.SelectType = _data.id;

        // A category already in infoList is redrawn from that cache; otherwise its list is
        // requested by id.
        if(ShopDataPool.infoList.ContainsKey(_data.id)) {
            AppPool.GetController<ShopController>().UpdateGoodsList();
        } else {
            AppPool.GetController<ShopController>().RequestGoodsList(_data.id);
        }
    }

}
