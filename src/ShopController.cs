/*
 * Sends the shop's requests to the game server and passes responses on to the shop frames. Each
 * Request method builds a numbered request carrying the current role's name and id and sends it
 * through HttpGameAction. The Update methods redraw a frame only when it is active, and
 * ShowBuyMessage opens the purchase result frame.
 */
using System.Collections;

public class ShopController : AbsController
{
    #region vars

    #region private

    private ShopFrame shopFrame;

    private ShopItemBuyMessageFrame buyMessageFrame;

    private ShopItemBuyLogFrame buyLogFrame;

    #endregion

    #endregion

    public ShopController()
        : base()
    {
        // All three frames are fetched once here and reused by every response method.
        this.shopFrame = UIFrameUtil.GetFrame<ShopFrame>(FrameID.Shop);
        this.buyMessageFrame = UIFrameUtil.GetFrame<ShopItemBuyMessageFrame>(FrameID.ShopItemBuyMessage);
        this.buyLogFrame = UIFrameUtil.GetFrame<ShopItemBuyLogFrame>(FrameID.ShopItemBuyLog);
    }

    #region Send Request

    public void RequestGoodsTypeList()
    {
        GoodsBusinesssByLogRequest_5405 req = new GoodsBusinesssByLogRequest_5405()
        {
            roleName = AppPool.GData.RoleName,
            roleId = AppPool.GData.RoleId
        };

        AppPool.HttpGameAction.SendToGameServer<GoodsBusinesssByLogRequest_5405>(WebProtocol.GoodsBusinessByLog_5405, req);
    }

    public void RequestGoodsList(int typeid)
    {
        GoodsRequest_5401 req = new GoodsRequest_5401()
        {
            roleName = AppPool.GData.RoleName,
            roleId = AppPool.GData.RoleId,
            type = typeid
        };

        AppPool.HttpGameAction.SendToGameServer<GoodsRequest_5401>(WebProtocol.Goods_5401, req);
    }

    public void RequestBuyGoods(int goodsId, GoodsBuyerInfo buyerinfo)
    {
        GoodsBuyRequest_5402 req = new GoodsBuyRequest_5402()
        {
            roleId = AppPool.GData.RoleId,
            roleName = AppPool.GData.RoleName,
            goods_id = goodsId,
            info = buyerinfo
        };
        AppPool.HttpGameAction.SendToGameServer<GoodsBuyRequest_5402>(WebProtocol.GoodsBuy_5402, req);
    }

    public void RequestGoodsByLog()
    {
        GoodsByLogRequest_5404 req = new GoodsByLogRequest_5404()
        {
            roleId = AppPool.GData.RoleId,
            roleName = AppPool.GData.RoleName
        };
        AppPool.HttpGameAction.SendToGameServer<GoodsByLogRequest_5404>(WebProtocol.GoodsByLog_5404, req);
    }

    #endregion

    #region Response

    public void UpdateGoodsType()
    {
        // A response that arrives while the shop is closed is dropped; the shop requests the
        // categories again in its Init.
        if (shopFrame.Actived)
        {
            shopFrame.UpdateGoodsType();
        }
    }

    public void UpdateGoodsList()
    {
        if (shopFrame.Actived)
        {
            shopFrame.UpdateGoodsList();
        }
    }

    public void UpdataeGoodsBuyLogList()
    {
        if (buyLogFrame.Actived)
        {
            buyLogFrame.UpdateList();
        }
    }

    public void ShowBuyMessage(string goodsname, EShopGoodsBuyState state)
    {
        // Goods name and buy state go to the message frame in a Hashtable under the keys
        // "goodsname" and "state"; the table is assigned before Active is called.
        Hashtable h = new Hashtable();
        h.Add("goodsname", goodsname);
        h.Add("state", state);
        buyMessageFrame.HTData = h;
        buyMessageFrame.Active();
    }

    public void RefreshShop()
    {
        if (shopFrame.Actived)
        {
            // Refresh redraws the diamond balance, then the goods list is rebuilt from the current
            // selection.
            shopFrame.Refresh();
            shopFrame.UpdateGoodsList();
        }
    }

    #endregion


}
