/*
 * Shop window: on Init it requests the goods categories and shows an advertisement banner. When
 * the controller reports data, UpdateGoodsType builds the category tabs and UpdateGoodsList lays
 * goods out three per page in a paged scroll view. The arrow buttons, the centering callback and
 * the pageIndex property keep the current page and the arrows' visibility in step.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopFrame : BaseFrame
{
    #region var

    #region private

    private ShopController _controller;

    private List<ShopItemPage> _shopPageList = new List<ShopItemPage>();

    private int _pageIndex;

    #endregion

    #endregion

    public ShopFrame()
        : base(FrameID.Shop, "Shop/ShopUI")
    {

    }

    ShopUI ui
    {
        get
        {
            return FrameObj ? FrameObj.GetComponent<ShopUI>() : null;
        }
    }

    /// <summary>
    /// Setting the index also shows the left arrow only when not on the first page and the right
    /// arrow only when not on the last.
    /// </summary>
    private int pageIndex
    {
        get
        {
            return _pageIndex;
        }
        set
        {
            _pageIndex = value;
            ui.btnLeft.gameObject.SetActive(_pageIndex != 0);
            ui.btnRight.gameObject.SetActive(_pageIndex != _shopPageList.Count - 1);
        }
    }

    public override void Active()
    {
        // Init uses _controller, so it is fetched here first.
        _controller = AppPool.GetController<ShopController>();

        base.Active();

    }

    public override void DeActive()
    {
        this._shopPageList.Clear();
        base.DeActive();
    }

    public override void Refresh()
    {
        ui.labDiamond.text = AppPool.MData.Gold2.ToMoney();
        base.Refresh();
    }

    public override void Init()
    {
        ui.offset.SetActive(false);

        _controller.RequestGoodsTypeList();

        // Banner data for the shop home slot; null when there is none.
        BottonBillData data = BillDataPool.GetBillLocationData(EBillLocation.ShopHome);

        // With banner data a click opens its url; without it a click just hides the banner and
        // shows the offset area.
        UIEventListener.Get(ui.advertisement.gameObject).onClick = delegate(GameObject obj)
        {
            if (data != null)
            {
                CommonFunc.OpenURL(data.url, FrameID.Begin);
                AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            }
            else
            {
                CloseBtn();
            }
        };

        if (data != null)
        {
            new ImageObject(data.billing_logo, delegate(ImageObject obj)
            {
                if (ui != null)
                {
                    ui.advertisement.mainTexture = obj.texture;
                    // The banner takes the image size clamped to 640–1280 by 360–720: a 2000×500
                    // texture gives 1280×500.
                    ui.advertisement.width = Mathf.Clamp(obj.texture.width, 640, 1280);
                    ui.advertisement.height = Mathf.Clamp(obj.texture.height, 360, 720);
                }
            });
        }

        base.Init();
    }

    public override void InitLang()
    {
        if (ui == null)
        {
            return;
        }
        SetLabelValue(ui.closeBtnLabel, AppPool.Lang.Shop_Advertisement_Close);
    }

    private void CloseBtn()
    {
        ui.offset.SetActive(true);
        ui.advertisement.gameObject.SetActive(false);
    }

    public override void InitControl()
    {
        UIEventListener.Get(ui.btnClose.gameObject).onClick = delegate(GameObject go)
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            this.DeActive();
        };

        UIEventListener.Get(ui.btnBuyInfo.gameObject).onClick = delegate(GameObject go)
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            UIFrameUtil.Active(FrameID.ShopItemBuyLog, null);
        };

        UIEventListener.Get(ui.btnLeft.gameObject).onClick = delegate(GameObject go)
        {
            // The bounds check keeps pageIndex inside the page list before the view centres on
            // that page.
            if (pageIndex > 0)
            {
                AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
                pageIndex--;
                ui.pageCenterOnChild.CenterOn(_shopPageList[pageIndex].transform);
            }
        };

        UIEventListener.Get(ui.btnRight.gameObject).onClick = delegate(GameObject go)
        {
            if (pageIndex < _shopPageList.Count - 1)
            {
                AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
                pageIndex++;
                ui.pageCenterOnChild.CenterOn(_shopPageList[pageIndex].transform);
            }
        };

        // When dragging settles on a page, its stored index updates pageIndex and therefore the
        // arrows.
        ui.pageCenterOnChild.onCenter = delegate(GameObject go)
        {
            ShopItemPage page = go.GetComponent<ShopItemPage>();
            if (page != null)
            {
                pageIndex = page.PageIndex;
            }
        };
        UIEventListener.Get(ui.closeBtn.gameObject).onClick = delegate(GameObject go)
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            CloseBtn();
        };

    }

    public void UpdateGoodsType()
    {
        bool selected = false;
        // One tab per category; only the first one is selected.
        foreach (GoodsType goodstype in ShopDataPool.typeList)
        {
            ShopTypeItem typeItem = GameObject.Instantiate(ui.goodsTypeItemPrefab);
            typeItem.Initialize(ui.typeGrid.gameObject, goodstype);
            if (!selected)
            {
                typeItem.Select();
                selected = true;
            }
        }
        ui.typeGrid.Reposition();
        ui.typeScrollView.ResetPosition();
    }

    public void UpdateGoodsList()
    {
        ShopItemPage page = null;
        this.pageIndex = 0;
        foreach (var item in _shopPageList)
        {
            // Old pages are destroyed at once so the grid reposition below sees only the new
            // pages.
            GameObject.DestroyImmediate(item.gameObject);
        }

        this._shopPageList.Clear();

        // Null means no goods to show, and the page list stays empty.
        Dictionary<int, Goods> currentGoods = ShopDataPool.GetSelectGoodsList();
        if (currentGoods == null)
        {
            return;
        }
        int index = 0;
        foreach (var item in currentGoods.Values)
        {
            // A new page starts at every third item: 7 goods give pages 0, 1 and 2 holding 3, 3
            // and 1 items.
            if (index % 3 == 0)
            {
                // This local hides the property, so creating pages does not move the current page
                // or the arrows.
                int pageIndex = index / 3;
                page = GameObject.Instantiate(ui.shopItemPagePrefab);
                page.Initialize(ui.gridShopPage.gameObject, pageIndex);
                _shopPageList.Add(page);

            }

            ShopItem display = GameObject.Instantiate(ui.showItemPrefab);
            display.Initialize(page, item);
            index++;
        }
        ui.gridShopPage.Reposition();
        ui.scrollViewShop.ResetPosition();

        if (_shopPageList.Count > 0)
        {
            // With at least one page, the view is centred on the first page after the rebuild.
            ui.pageCenterOnChild.CenterOn(_shopPageList[0].transform);
        }

    }
}
