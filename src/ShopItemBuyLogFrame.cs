/*
 * Purchase history window: Init asks the server for the role's buy log, and when ShopController
 * reports it, UpdateList adds one row per entry of ShopDataPool.goodsLogList to the grid and
 * resets the scroll view.
 */
using UnityEngine;

public class ShopItemBuyLogFrame : BaseFrame
{
    #region var

    #region private

    private ShopController _controller;

    private string goodsname = string.Empty;
    #endregion

    #endregion

    public ShopItemBuyLogFrame()
        : base(FrameID.ShopItemBuyLog, "Shop/ShopItemBuyLogUI")
    {

    }

    ShopItemBuyLogUI ui
    {
        get
        {
            return FrameObj ? FrameObj.GetComponent<ShopItemBuyLogUI>() : null;
        }
    }

    public override void Active()
    {
        // Init calls _controller, so it is fetched in Active first.
        _controller = AppPool.GetController<ShopController>();


        base.Active();
    }

    public override void DeActive()
    {
        base.DeActive();
    }

    public override void Init()
    {

        _controller.RequestGoodsByLog();

        base.Init();
    }

    public override void InitControl()
    {

        UIEventListener.Get(ui.btnClose.gameObject).onClick = delegate(GameObject go)
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            this.DeActive();
        };
    }

    public override void InitLang()
    {
        if (ui == null)
        {
            return;
        }
        SetLabelValue(ui.TitleYMD, AppPool.Lang.Shop_Title_YMD);
        SetLabelValue(ui.TitleHM, AppPool.Lang.Shop_Title_HM);
        SetLabelValue(ui.TitleUseMoney, AppPool.Lang.Shop_Title_UseMoney);
        SetLabelValue(ui.TitleConvent, AppPool.Lang.Shop_Title_Convent);
        SetLabelValue(ui.TitleNum, AppPool.Lang.Shop_Title_Num);
    }

    public void UpdateList()
    {
        // A null list leaves the grid as it is; rows are added without removing existing ones.
        if (ShopDataPool.goodsLogList != null)
        {
            foreach (var item in ShopDataPool.goodsLogList)
            {
                ShopItemBuyLogItem logItem = GameObject.Instantiate(ui.itemBuyLogItemPrefab);
                logItem.Initialize(ui.gridList.gameObject, item);
            }
            // Reposition lays out the new rows and ResetPosition returns the view to its start.
            ui.gridList.Reposition();
            ui.scrollView.ResetPosition();
        }

    }
}
