/*
 * Detail popup for the goods in ShopDataPool.SelectGoods. Refresh fills the name, description,
 * notice and icon, and shows the explanation and terms links only when their URLs are present. The
 * Get button follows the accept-terms toggle. buyGoods reports no stock, or opens the ShopItemBuy
 * frame for serial-number and physical goods, or asks ShopController to buy directly; it closes
 * this popup in the last two cases.
 */
using UnityEngine;

public class ShopItemInfoFrame : BaseFrame {

    private ShopController _controller;

    public ShopItemInfoFrame() :base(FrameID.ShopItemInfo,"Shop/ShopItemInfoUI") { }

    private ShopItemInfoUI ui {
        get { return FrameObj ? FrameObj.GetComponent<ShopItemInfoUI>() : null; }
    }

    public override void Active()
    {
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

	public override void InitLang() 
    {
        if(ui == null) {
            return;
        }
        SetLabelValue(ui.TitleAccept,AppPool.Lang.Shop_Title_AccetpClause);
        SetLabelValue(ui.btnGet.GetComponentInChildren<UILabel>(),AppPool.Lang.Shop_Title_Get);
        SetLabelValue(ui.labClauseLink,AppPool.Lang.Shop_BuyClause);
	}

    public override void InitControl()
    {
        UIEventListener.Get(ui.btnClose.gameObject).onClick = delegate(GameObject go) {
            AudioHelper.PlayButtonAudio();
            DeActive();
        };
        EventDelegate.Add(ui.toggleAcceptClause.onChange,
                          delegate {
                              AudioHelper.PlayButtonAudio();

                              // Get can be pressed only while the terms toggle is checked.
                              ui.btnGet.isEnabled = ui.toggleAcceptClause.value;
                          }
                         );

        UIEventListener.Get(ui.btnGet.gameObject).onClick = delegate(GameObject go) {
            AudioHelper.PlayButtonAudio();

            buyGoods();
        };
    }

    public override void Refresh()
    {
        // With nothing selected, the previous contents stay on screen.
        if(ShopDataPool.SelectGoods == null) {
            return;
        }

        Goods data = ShopDataPool.SelectGoods;
        
        ui.labGoodsName.text = data.goods_name;
        ui.labDescription.text = data.description;
        ui.labNotice.text = AppPool.Lang.Shop_Notice+data.notice;

        LoadAsset.LoadImg(data.goods_icon, ui.imgGoods);
        
        if(!string.IsNullOrEmpty(data.directions)) {
            ui.labExplainLink.gameObject.SetActive(true);
            ui.labExplainLink.text = ui.labGoodsName.text + AppPool.Lang.Shop_exchangeExplain;
            // Assigning onClick replaces the handler from an earlier Refresh, so the link always
            // opens the current goods' URL.
            UIEventListener.Get(ui.labExplainLink.gameObject).onClick = delegate(GameObject go) {
                CommonFunc.OpenURL (data.directions,FrameID.Begin);
            };
        } else {
            ui.labExplainLink.gameObject.SetActive(false);
        }

        if(!string.IsNullOrEmpty(data.provision)) {
            ui.labClauseLink.gameObject.SetActive(true);
            UIEventListener.Get(ui.labClauseLink.gameObject).onClick = delegate(GameObject go) {
                CommonFunc.OpenURL (data.provision,FrameID.Begin);
            };
        } else {
            ui.labClauseLink.gameObject.SetActive(false);
        }
    }
    public void  buyGoods()
    {
        if(ShopDataPool.SelectGoods == null) {
            return;
        }

        Goods data = ShopDataPool.SelectGoods;

        // A count of exactly 0 means sold out; this popup stays open and the result popup shows
        // NoInventory.
        if(data.count == 0) {
            _controller.ShowBuyMessage(data.goods_name,EShopGoodsBuyState.NoInventory);
            return;
        }

        EShopGoodsType goods_type = (EShopGoodsType)ShopDataPool.SelectGoods.goods_type;
        // These two types open the ShopItemBuy frame instead of buying at once; every other type
        // is requested straight away with no extra data.
        if(goods_type == EShopGoodsType.SerialNum  || goods_type == EShopGoodsType.RealGoods) {
            UIFrameUtil.Active(FrameID.ShopItemBuy,null);
        } else {
            _controller.RequestBuyGoods(ShopDataPool.SelectGoods.goods_id,null);
        }
        DeActive();
    }
}
