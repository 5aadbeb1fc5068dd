/*
 * Purchase form for the goods held in ShopDataPool.SelectGoods. Refresh shows its name, icon and
 * currency and pre-fills first name, last name and email from CacheData. buyItem validates the
 * form, stores or clears the remembered details, saves the cache, sends the buy request through
 * ShopController and closes the form.
 */
using UnityEngine;

public class ShopItemBuyFrame : BaseFrame
{
    #region var

    #region private

    private ShopController _controller;

    #endregion

    #endregion

    public ShopItemBuyFrame()
        : base(FrameID.ShopItemBuy, "Shop/ShopItemBuyUI")
    {

    }

    ShopItemBuyUI ui
    {
        get
        {
            return FrameObj ? FrameObj.GetComponent<ShopItemBuyUI>() : null;
        }
    }

    public override void Active()
    {
        // buyItem calls _controller, so it is fetched when the frame opens.
        _controller = AppPool.GetController<ShopController>();

        base.Active();

    }

    public override void DeActive()
    {
        base.DeActive();
    }

    public override void Init()
    {
        base.Init();
    }

    public override void InitControl()
    {

        UIEventListener.Get(ui.btnClose.gameObject).onClick = delegate(GameObject go)
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            this.DeActive();
        };

        EventDelegate.Add(ui.toggleRemember.onChange, delegate()
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
        });

        UIEventListener.Get(ui.btnClose.gameObject).onClick = delegate(GameObject go)
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            this.DeActive();
        };

        UIEventListener.Get(ui.btnBuy.gameObject).onClick = delegate(GameObject go)
        {
            buyItem();
        };
    }

    public override void Refresh()
    {
        // With nothing selected the form keeps its previous contents.
        if (ShopDataPool.SelectGoods == null)
        {
            return;
        }

        Goods g = ShopDataPool.SelectGoods;
        ui.labGoodsName.text = g.goods_name;

        LoadAsset.LoadImg(g.goods_icon, ui.imgGoods);

        // The button text names the goods' currency, taken from its type cast to EMoneyType.
        ui.labBtnBuy.text = string.Format(AppPool.Lang.Shop_Buy_Confirm, CommonFunc.GetMoneyName((EMoneyType)g.type));

        ui.inputFirstName.value = CacheData.ShopData.FirstName;
        ui.inputLastName.value = CacheData.ShopData.LastName;
        ui.inputEmail.value = CacheData.ShopData.Email;
        // Remember is ticked whenever a first name is cached, which buyItem stores only when the
        // toggle was ticked.
        ui.toggleRemember.value = CacheData.ShopData.FirstName != string.Empty;
    }

    public override void InitLang()
    {
        if (ui == null)
        {
            return;
        }
        if (ShopDataPool.SelectGoods != null)
        {
            // Repeated here so a language change also updates the button text while goods are
            // selected.
            SetLabelValue(ui.labBtnBuy, string.Format(AppPool.Lang.Shop_Buy_Confirm, CommonFunc.GetMoneyName((EMoneyType)ShopDataPool.SelectGoods.type)));
        }

        SetLabelValue(ui.TitleFirstName, AppPool.Lang.Shop_Title_FirstName);
        SetLabelValue(ui.TitleLastName, AppPool.Lang.Shop_Title_LastName);
        SetLabelValue(ui.TitleEmail, AppPool.Lang.Shop_Title_Email);
        SetLabelValue(ui.TitleToggleRemember, AppPool.Lang.Shop_Title_Remember);
        SetLabelValue(ui.TitleNote, AppPool.Lang.Shop_Title_Note1 + "\n" + AppPool.Lang.Shop_Title_Note2 + "\n" + AppPool.Lang.Shop_Title_Note3);
    }


    #region Event

    private void buyItem()
    {
        // Names count as blank after trimming, so a name of only spaces is rejected.
        if (ui.inputFirstName.value.Trim() == string.Empty || ui.inputLastName.value.Trim() == string.Empty)
        {
            MsgBox.Show(AppPool.Lang.Shop_CheckName_Null);
            return;
        }
        if (!CommonFunc.EmailCheck(ui.inputEmail.value.Trim()))
        {
            MsgBox.Show(AppPool.Lang.Shop_CheckEmail);
            return;
        }
        // Unticking clears earlier saved details instead of keeping them.
        if (ui.toggleRemember.value)
        {
            CacheData.ShopData.FirstName = ui.inputFirstName.value.Trim();
            CacheData.ShopData.LastName = ui.inputLastName.value.Trim();
            CacheData.ShopData.Email = ui.inputEmail.value.Trim();
        }
        else
        {
            CacheData.ShopData.FirstName = string.Empty;
            CacheData.ShopData.LastName = string.Empty;
            CacheData.ShopData.Email = string.Empty;
        }

        // Saved in both branches, so clearing is persisted too.
        CacheData.Save();


        // Trimmed values are sent even when they are not remembered.
        GoodsBuyerInfo buyerinfo = new GoodsBuyerInfo()
        {
            first_name = ui.inputFirstName.value.Trim(),
            last_name = ui.inputLastName.value.Trim(),
            email = ui.inputEmail.value.Trim()
        };
        _controller.RequestBuyGoods(ShopDataPool.SelectGoods.goods_id, buyerinfo);
        // The form closes as soon as the request is sent, without waiting for a reply.
        this.DeActive();
    }
    #endregion
}
