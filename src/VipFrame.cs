/*
 * Drives the VIP panel. InitControl wires the buttons and builds the views once: the
 * current-versus-next-level benefit lists and a swipeable row of per-level pages. Refresh writes
 * the experience bar, level icons and title, then re-applies CurrPage. setCurrPage cycles 0 → 1 →
 * 2 → 0 between the comparison view and two halves of a benefit table. setListPageData fills that
 * table with VipListItem rows cached by type id. DeActive resets the page, the carousel index and
 * the row cache.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VipFrame : BaseFrame
{
    /// <summary>
    /// 0 is the comparison view; 1 and 2 are the two table pages.
    /// </summary>
    public int CurrPage;
    /// <summary>
    /// Caches table rows by VIP type id, so later page switches update existing rows instead of
    /// creating new ones.
    /// </summary>
    public Dictionary<int, VipListItem> vipListItems = new Dictionary<int, VipListItem>();

    public VipFrame()
        : base(FrameID.Vip, "Vip/VipUI", false, true)
    {
    }

    VipUI ui
    {
        get { return FrameObj ? FrameObj.GetComponent<VipUI>() : null; }
    }

    private int _index;
    /// <summary>
    /// The setter hides the left arrow on the first page and the right arrow on the last one; with
    /// 9 pages, index 8 hides the right arrow.
    /// </summary>
    private int index
    {
        get { return _index; }
        set {
            _index = value;
            if (ui != null)
            {
                ui.leftBtn.gameObject.SetActive(_index != 0);
                ui.rightBtn.gameObject.SetActive(_index != ui.turnGird.GetChildList().Count - 1);
            }
        }
    }

    public override void Active()
    {
        base.Active();
    }

    public override void DeActive()
    {
        CurrPage = 0;
        // Writes the backing field directly, so arrow visibility is not recomputed here.
        _index = 0;
        // Emptying the cache makes the next setListPageData create fresh rows.
        vipListItems.Clear();
        base.DeActive();
    }

    public override void InitControl()
    {
        UIEventListener.Get(ui.btnClose.gameObject).onClick = (go) => {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            DeActive();
        };
        UIEventListener.Get(ui.btnPay.gameObject).onClick = (go) =>{
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            UIFrameUtil.Active(FrameID.BuyMoney);

        };
        UIEventListener.Get(ui.btnVipList.gameObject).onClick = (go) =>
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            // Page 2 + 1 = 3, which setCurrPage wraps back to 0.
            setCurrPage(CurrPage + 1);
        };

        UIEventListener.Get(ui.leftBtn.gameObject).onClick = (go) =>
        {
            // The bounds check keeps index within the carousel's children before centering.
            if (index > 0)
            {
                AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
                index--;
                ui.centerOnChild.CenterOn(ui.turnGird.GetChild(index));
            }
        };

        UIEventListener.Get(ui.rightBtn.gameObject).onClick = (go) =>
        {
            if (index < ui.turnGird.GetChildList().Count - 1)
            {
                AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
                index++;
                ui.centerOnChild.CenterOn(ui.turnGird.GetChild(index));
            }
        };

        // Swiping also updates index, which keeps the arrows in step with the centered page.
        ui.centerOnChild.onCenter = (go) =>
        {
            index = ui.turnGird.GetIndex(go.transform);
        };

        // Press and hover both route to showExplain, so the tip shows while the button is held or
        // hovered.
        UIEventListener.Get(ui.btnExplain).onPress = showExplain;
        UIEventListener.Get(ui.btnExplain).onHover = showExplain;

        // The left column gets each type's config at the current level. The right column gets the
        // next level, with the current config passed for comparison. VipTypeItem returns early on
        // a null config, leaving that row unplaced.
        foreach (var item in VipDataPool.vipTypeConfig)
        {
            VipTypeConfig type = item;
            VipConfig curr = ConfigDataPool.SelectWheelOne<VipConfig>(q => q.type == type.id && q.lev == VipDataPool.VipLevel);
            VipConfig next = ConfigDataPool.SelectWheelOne<VipConfig>(q => q.type == type.id && q.lev == VipDataPool.VipLevel + 1);

            VipTypeItem leftItem = GameObject.Instantiate(ui.typeItemPrefab);
            leftItem.Initialize(ui.gridLeftList.gameObject, type, curr);

            VipTypeItem rightItem = GameObject.Instantiate(ui.typeItemPrefab);
            rightItem.Initialize(ui.gridRightList.gameObject, type, next, curr);
        }

        // One page per type-1 config entry; page i shows level i.
        List<VipConfig> vipTurnConfigs = ConfigDataPool.SelectWheel<VipConfig>(q => q.type == 1);
        for (int i = 0; i < vipTurnConfigs.Count; i++)
        {
            VipTurnPageItem item = GameObject.Instantiate(ui.turnPrefab);
            item.Initialize(ui.turnGird.gameObject, i, ui.turnTypePrefab);
        }
    }

    private void showExplain(GameObject go, bool isPress)
    {
        if (isPress)
        {
            TipText.Show(AppPool.Lang.VIP_Title_Explain, NGUIText.Alignment.Left, 50, 0, 320);
        }
        else
        {
            TipText.Hide();
        }
    }

    public void setCurrPage(int page)
    {
        string btnValue = string.Empty;

        //重置page范围
        if (page > 2) page = 0;

        // Pages above 2 were wrapped to 0 just before; a negative page matches no case and only
        // sets CurrPage and an empty button label.
        switch (page)
        {
            case 0:
                // The self-assignment runs the index setter, so arrow visibility is recomputed
                // when returning to the main view.
                index = index;
                btnValue = AppPool.Lang.VIP_Button_List;
                ui.MainInfo.SetActive(true);
                ui.ListInfo.SetActive(false);
                break;
            case 1:
                setListPageData(0);
                btnValue = AppPool.Lang.VIP_Button_Next;
                ui.MainInfo.SetActive(false);
                ui.ListInfo.SetActive(true);
                break;
            case 2:
                // Page 2 keeps MainInfo and ListInfo as page 1 left them.
                setListPageData(1);
                btnValue = AppPool.Lang.Comm_Button_Return;
                break;
        }
        CurrPage = page;

        //翻页标签
        SetLabelValue(ui.btnVipList.GetComponentInChildren<UILabel>(), btnValue);
    }

    public override void Refresh()
    {
        ui.progressVipExp.value = VipDataPool.Progress;
        // Progress 0.456 gives "45.6%"; the "0.#" format keeps at most one decimal.
        ui.progressVipExp.GetComponentInChildren<UILabel>().text = (VipDataPool.Progress * 100).ToString("0.#") + "%";
        // Icon names are 1-based with two digits: level 0 uses "vip_icon_01" on the left and
        // "vip_icon_02" on the right.
        ui.vipLeftLevelIcon.spriteName = "vip_icon_" + (VipDataPool.VipLevel + 1).ToString("00");
        ui.vipRightLevelIcon.spriteName = "vip_icon_" + (VipDataPool.VipLevel + 2).ToString("00");
        // Level 8 shows the max-level title instead of the payment target.
        if (VipDataPool.VipLevel == 8)
            SetLabelValue(ui.labTitle, AppPool.Lang.VIP_Title_MaxLevel);
        else
            SetLabelValue(ui.labTitle, string.Format(AppPool.Lang.VIP_Title_PayUp, VipDataPool.NextPay));

        // Re-applies the current page so the table or arrows reflect the new data.
        setCurrPage(CurrPage);
    }

    public override void InitLang()
    {
        if (ui == null)
            return;
        SetLabelValue(ui.TitleLeftLevel, AppPool.Lang.VIP_Title_CurrLevel);
        // Level names are written for the current level and the next one.
        SetLabelValue(ui.TitleLeftLevelName, VipDataPool.GetLevelName(VipDataPool.VipLevel));
        SetLabelValue(ui.TitleRightLevel, AppPool.Lang.VIP_Title_NextLevel);
        SetLabelValue(ui.TitleRightLevelName, VipDataPool.GetLevelName(VipDataPool.VipLevel + 1));
        SetLabelValue(ui.btnPay.GetComponentInChildren<UILabel>(), AppPool.Lang.VIP_Button_GoPay);
    }

    /// <summary>
    /// Page 0 covers levels 0–4 and page 1 covers levels 5–9.
    /// </summary>
    public void setListPageData(int page)
    {
        VipListItem item;
        foreach (var c in VipDataPool.vipTypeConfig)
        {
            if (vipListItems.ContainsKey(c.id))
            {
                item = vipListItems[c.id];
                item.UpdateItem(c, page);
            }
            else
            {
                item = GameObject.Instantiate(ui.listItemPrefab);
                item.Initialize(ui.listGrid.gameObject, c, page);
                vipListItems.Add(c.id, item);
            }
        }
        // Repositions the grid after rows are added or updated, then resets the scroll view.
        ui.listGrid.Reposition();
        ui.listScrollView.ResetPosition();

        // The mask stays hidden unless the current level falls on this page.
        ui.CurrLevelMask.SetActive(false);
        int lev = 0;
        for (int i = 0; i < ui.spIconList.Length; i++)
        {
            // Page 1 with slot 2 gives level 7 and icon "vip_icon_08"; the mask then moves
            // horizontally to that icon.
            lev = page * 5 + i;
            ui.spIconList[i].spriteName = "vip_icon_" + (lev + 1).ToString("00");
            if (lev == VipDataPool.VipLevel)
            {
                ui.CurrLevelMask.SetActive(true);
                ui.CurrLevelMask.transform.localPosition = new Vector3(ui.spIconList[i].transform.localPosition.x, ui.CurrLevelMask.transform.localPosition.y, 0);
            }
        }
    }
}
