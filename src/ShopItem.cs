/*
 * One goods card inside a shop page: Initialize places it under the page's grid, fills name,
 * description, stock badge, prices and icon, and makes a click store the goods as the shared
 * selection and open the item info frame.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour
{
    public UILabel labGoodsName;
    public UITexture imgGoods;
    public UISprite spLeftIcon;
    public UILabel labLeftNum;
    public UILabel labDescription;
    public UILabel labOffPre;
    public UILabel labPrice;
    public UILabel labOffPrice;
    public UISprite spPriceIcon;

    #region private

    private Goods _data;

    #endregion

    public void Initialize(ShopItemPage page, Goods data)
    {
        _data = data;
        // The local transform is reset after reparenting so the grid lays the card out from a
        // clean state.
        transform.parent = page.gridShop.transform;
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
        // The id is zero-padded to three digits, so id 7 gives ShopItem007.
        gameObject.name = "ShopItem" + _data.goods_id.ToString("000");
        gameObject.SetActive(true);

        this.labGoodsName.text = data.goods_name;

        this.labDescription.text = data.description;

        UIEventListener.Get(gameObject).onClick = delegate(GameObject go)
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            ShopDataPool.SelectGoods = data;

            ShopItemInfoFrame frame = UIFrameUtil.GetFrame<ShopItemInfoFrame>(FrameID.ShopItemInfo);
            frame.Active();
        };

        setLeftNum();

        setPrice();

        LoadAsset.LoadImg(data.goods_icon, this.imgGoods);
    }

    public int GoodsId
    {
        get
        {
            return _data.goods_id;
        }
    }

    private void setLeftNum()
    {
        spLeftIcon.gameObject.SetActive(true);
        // Stock is banded: 0 or less shows sold out, 1 the single-item text, 2–5, 6–10 and 11–20
        // the text with 5, 10 or 20, above 20 no badge; a count of 3 shows the text with 5.
        if (_data.count <= 0)
        {
            labLeftNum.text = AppPool.Lang.Shop_LeftNum_End;
            spLeftIcon.spriteName = "shop_NB03";
        }
        else if (_data.count <= 1)
        {
            labLeftNum.text = string.Format(AppPool.Lang.Shop_LeftOneNum);
            spLeftIcon.spriteName = "shop_NB02";
        }
        else if (_data.count <= 5)
        {
            labLeftNum.text = string.Format(AppPool.Lang.Shop_LeftNum, 5);
            spLeftIcon.spriteName = "shop_NB02";
        }
        else if (_data.count <= 10)
        {
            labLeftNum.text = string.Format(AppPool.Lang.Shop_LeftNum, 10);
            spLeftIcon.spriteName = "shop_NB01";
        }
        else if (_data.count <= 20)
        {
            labLeftNum.text = string.Format(AppPool.Lang.Shop_LeftNum, 20);
            spLeftIcon.spriteName = "shop_NB01";
        }
        else
        {
            spLeftIcon.gameObject.SetActive(false);
        }
    }

    private void setPrice()
    {
        if (_data.back > 0)
        {
            // A back of 0.25 gives 25%\nOFF above the price.
            labOffPre.text = (_data.back * 100f).ToString("###") + "%\nOFF";
            labOffPrice.gameObject.SetActive(true);
        }
        else
        {
            // Without a discount the discounted price label is hidden.
            labOffPrice.gameObject.SetActive(false);
        }

        EMoneyType type = (EMoneyType)_data.type;
        // Only discounted goods costing at least 10000 use the short GetMoneyK form for both
        // prices; all others use ToMoney.
        if (_data.back > 0 && _data.gold >= 10000)
        {
            labPrice.text = CommonFunc.GetMoneyK(_data.gold);
            labOffPrice.text = CommonFunc.GetMoneyK(_data.new_gold);
        }
        else
        {
            labPrice.text = _data.gold.ToMoney();
            labOffPrice.text = _data.new_gold.ToMoney();
        }

        spPriceIcon.spriteName = CommonFunc.GetMoneySpriteName(type);
    }
}
