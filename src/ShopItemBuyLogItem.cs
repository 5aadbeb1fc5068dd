/*
 * One row of the purchase history: Initialize places it under the list grid and shows the
 * converted date and time, amount paid with its currency icon, goods name and amount.
 */
using UnityEngine;

public class ShopItemBuyLogItem : MonoBehaviour
{
    public UILabel labDay;
    public UILabel labTime;
    public UILabel labUseMoney;
    public UISprite spMoneyIcon;
    public UILabel labGoodsName;
    public UILabel labBonusNum;

    #region private

    private GoodsByLog _data;
    #endregion

    public void Initialize(GameObject parent, GoodsByLog data)
    {
        _data = data;
        transform.parent = parent.transform;
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
        gameObject.name = "ShopItemBuyLogItem" + data.goods_id;
        gameObject.SetActive(true);

        System.DateTime time = data.time.Utc2DateTime();
        // The date separator is the full-width slash, not '/'.
        labDay.text = time.ToString("yyyy／MM／dd");
        labTime.text = time.ToString("HH:mm");
        labUseMoney.text = AppPool.Lang.Shop_Log_Use + data.prize.ToMoney();
        // The label's text is updated first so the icon anchors to the label's new size.
        labUseMoney.UpdateNGUIText();
        spMoneyIcon.SetAnchor(labUseMoney.transform);
        spMoneyIcon.spriteName = CommonFunc.GetMoneySpriteName((EMoneyType)data.pay_type);

        labGoodsName.text = string.Format(AppPool.Lang.Shop_Log_Convert, data.goods_name);
        labBonusNum.text = data.amount.ToString();
    }
}
