/*
 * Shows the theme activity's rank-reward table along with the player's own rank, reward and time
 * left. Init asks ActivityController for the reward list only when none is cached. Refresh
 * rebuilds one ThemeActivityAwardItem per entry under the grid. Update rewrites the rank and
 * countdown labels about once per second from ThemeActivityDataPool.
 */
using UnityEngine;
using System.Collections.Generic;

public class ThemeActivityAwardFrame : BaseFrame
{
    public ThemeActivityAwardFrame()
        : base(FrameID.ThemeActivityAward, "Activity/ThemeActivityAwardUI", false, true)
    {
    }

    float _timeCount;

    #region property

    ThemeActivityAwardUI ui
    {
        get
        {
            // Returns null when the frame object isn't loaded. GetComponent runs on every access.
            return FrameObj ? FrameObj.GetComponent<ThemeActivityAwardUI>() : null;
        }
    }
    #endregion

    List<ThemeActivityAwardItem> _listAwardItem = new List<ThemeActivityAwardItem>();

    public override void Refresh()
    {
        if (ui)
        {
            foreach (ThemeActivityAwardItem item in _listAwardItem)
            {
                // DestroyImmediate removes old rows before Reposition runs, so the grid lays out
                // only the new rows.
                GameObject.DestroyImmediate(item.gameObject);
            }
            _listAwardItem.Clear();

            if (null != ThemeActivityDataPool.rankAwardList)
            {
                foreach (ThemeActivityAwardItemData info in ThemeActivityDataPool.rankAwardList)
                {
                    ThemeActivityAwardItem awardItem = GameObject.Instantiate(ui.activityRandItem);
                    awardItem.Initialize(ui.listGrid.gameObject, info);
                    _listAwardItem.Add(awardItem);
                }

                ui.listGrid.Reposition();
            }

            // This extra Update call also advances the timer, and it writes the labels only if
            // that pushes the timer above zero.
            Update();

            FacebookHelper.GetUserFace(FacebookHelper.UserId, ui.imgFace);
        }
    }

    public override void Init()
    {
        if (null == ThemeActivityDataPool.rankAwardList)
        {
            AppPool
                .GetController<ActivityController>()
                .RequestThemeActivityAwardList();
        }
        base.Init();
    }

    public override void InitControl()
    {
        UIEventListener.Get(ui.btnClose.gameObject).onClick = delegate
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);

            DeActive();
        };
    }

    public override void InitLang()
    {
        if (ui == null)
        {
            return;
        }
        SetLabelValue(ui.TitleActivityAward, AppPool.Lang.Activity_Theme_AwardList);
        SetLabelValue(ui.btnClose.GetComponentInChildren<UILabel>(), AppPool.Lang.Comm_Button_Exit);
    }

    public override void DeActive()
    {
        // Resetting the timer makes the first Update after reopening pass the > 0 check and write
        // the labels at once.
        _timeCount = 0;
        _listAwardItem.Clear();
        base.DeActive();
    }

    public override void Update()
    {
        if (ui == null)
        {
            return;
        }

        _timeCount += Time.deltaTime;
        // Ticks about once per second. From 0, a 0.016 s frame gives 0.016 > 0, so the labels
        // update and the timer drops to -0.984. About 62 more such frames pass before the next
        // update.
        if (_timeCount > 0)
        {
            _timeCount--;

            if (ThemeActivityDataPool.IsOpen(ThemeActivityDataPool.FirstThemeData))
            {
                ui.labLeftTime.text = ThemeActivityDataPool.GetActivityTimeState(ThemeActivityDataPool.FirstThemeData, false);
            }
            else
            {
                ui.labLeftTime.text = "--:--:--";
            }

            ui.labMyRank.text = ThemeActivityDataPool.MyRank;
            ui.labAward.text = Nuof1Tools.StaticExpansion.ToMoney(ThemeActivityDataPool.MyRankAward);
            // Award type 1 uses the M_01_w icon, and any other type uses M_03_w.
            ui.labAwardIcon.spriteName = ThemeActivityDataPool.MyRankAwardType == 1 ? "M_01_w" : "M_03_w";
        }
    }
}
