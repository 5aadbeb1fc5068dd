/*
 * Popup that reports the outcome of a shop purchase. The opener passes the goods name and an
 * EShopGoodsBuyState through HTData. Refresh maps the state to a localized message and formats the
 * goods name into it; on success it also shows the continue title and closes the ShopItemBuy
 * frame. The only control is a confirm button that closes the popup.
 */
using UnityEngine;

public class ShopItemBuyMessageFrame : BaseFrame 
{

    private ShopController _controller;
    private EShopGoodsBuyState state;
    string goodsname = string.Empty;
    public ShopItemBuyMessageFrame() : base(FrameID.ShopItemBuyMessage, "Shop/ShopItemBuyMessageUI") { }

    private ShopItemBuyMessageUI ui {
        get {
            return FrameObj?FrameObj.GetComponent<ShopItemBuyMessageUI>():null;
        }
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

    public override void InitControl()
    {
        UIEventListener.Get(ui.btnClose.gameObject).onClick = 
            delegate (GameObject go) {
                AudioHelper.PlayButtonAudio();
                DeActive();
            };
    }

    public override void InitLang()
    {
        if(ui == null) {
            return;
        }
        SetLabelValue(ui.labContinueTitle,AppPool.Lang.Shop_Title_ContinueGame);
        SetLabelValue(ui.btnClose.GetComponentInChildren<UILabel>(),AppPool.Lang.Comm_Button_Confirm);
    }

    public override void Refresh()
    {
        if(ui) {
            // Both HTData keys must be set by the opener; state is unboxed straight to the enum.
            goodsname = HTData["goodsname"].ToString();
            state = (EShopGoodsBuyState)HTData["state"];
            string msg = string.Empty;
            // Hidden by default so that only the Succeed branch shows it.
            ui.labContinueTitle.gameObject.SetActive(false);
            switch(state) {
                case EShopGoodsBuyState.Succeed:
                msg = AppPool.Lang.Shop_BuyState_Suceed;
                ui.labContinueTitle.gameObject.SetActive(true);
                UIFrameUtil.DeActive(FrameID.ShopItemBuy);
                break;
                case EShopGoodsBuyState.Failure:
                msg = AppPool.Lang.Shop_BuyState_Failure;
                break;
                case EShopGoodsBuyState.NoInventory:
                msg = AppPool.Lang.Shop_BuyState_NoInventory;
                break;
                case EShopGoodsBuyState.NoMoney:
                // NoMoney prefixes the currency name taken from the currently selected goods'
                // type.
                msg = CommonFunc.GetMoneyName((EMoneyType)(ShopDataPool.SelectGoods.type)) + AppPool.Lang.Shop_BuyState_NoMoney;
                break;
                case EShopGoodsBuyState.Nonentity:
                msg = AppPool.Lang.Shop_BuyState_Nonentity;
                break;
                case EShopGoodsBuyState.SendEmailFailure:
                msg = AppPool.Lang.Shop_BuyState_SendEmailFailure;
                break;
                case EShopGoodsBuyState.RestrictionBuy:
                msg = AppPool.Lang.Shop_BuyState_RestrictionBuy;
                break;
                case EShopGoodsBuyState.NoInvalid:
                msg = AppPool.Lang.Shop_BuyState_NoInvalid;
                break;
            }
            // Each message is a format string taking the goods name as {0}; a state with no case
            // leaves msg empty, which blanks the label.
            ui.labContent.text = string.Format(msg,goodsname);
        }
    }
}
