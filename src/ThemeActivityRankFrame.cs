/*
 * Shows the live rank list for the theme being played in a collapsible side panel. Active opens
 * the window only when the activity theme matches ThemeDataPool.CurrentThemeId and a challenge
 * type is set, and it clears old activity data first. While the panel is expanded, Update asks
 * ActivityController for rank data about once per second, and the controller sends a request only
 * after more than 30 units of server time. Refresh then reuses or rebuilds the row items and sizes
 * the panel to fit.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ThemeActivityRankFrame : BaseFrame
{
    public ThemeActivityRankFrame()
        : base(FrameID.ThemeActivityRank, "Activity/ThemeActivityRankUI", false, true)
    {
    }

    float _timeCount;

    /// <summary>
    /// True while the rank panel is expanded.
    /// </summary>
    bool _isShowRank;

    #region property

    ThemeActivityRankUI ui
    {
        get
        {
            return FrameObj ? FrameObj.GetComponent<ThemeActivityRankUI>() : null;
        }
    }
    #endregion

    List<ThemeActivityRankItem> _listRankItem = new List<ThemeActivityRankItem>();

    public override void Active()
    {
        // Keeps the window closed when the player is outside the activity theme or no challenge
        // type is set.
        if (ThemeActivityDataPool.GetCurrActivityThemeId != ThemeDataPool.CurrentThemeId)
        {
            return;
        }

        if (ThemeActivityDataPool.challengeType == EThemeChallengeType.EMPTY)
        {
            return;
        }

        ThemeActivityDataPool.CleanThemeActivityData();
        base.Active();
    }

    public override void Refresh()
    {
        if (ui == null)
        {
            return;
        }

        if (null != ThemeActivityDataPool.rankList)
        {
            // A shorter list rebuilds every row. Otherwise rows are updated in place and only the
            // missing ones are cloned. With 5 rows, 3 entries destroy all 5 and create 3, while 7
            // entries update 5 and create 2.
            if (ThemeActivityDataPool.rankList.Count < _listRankItem.Count)
            {
                foreach (ThemeActivityRankItem item in _listRankItem)
                {
                    GameObject.DestroyImmediate(item.gameObject);
                }
                _listRankItem.Clear();
            }

            for (int i = 0; i < ThemeActivityDataPool.rankList.Count; i++)
            {
                if (i < _listRankItem.Count)
                {
                    _listRankItem[i].UpdateDate(ThemeActivityDataPool.rankList[i]);
                }
                else
                {
                    ThemeActivityRankItem rankItem = GameObject.Instantiate(ui.activityRandItem);
                    rankItem.Initialize(ui.listGrid.gameObject, ThemeActivityDataPool.rankList[i]);
                    _listRankItem.Add(rankItem);
                }
            }

            ui.listGrid.Reposition();
        }

        // Panel height is rows × cell height + 60, so 3 rows of 80 give 300. This also runs when
        // rankList is null.
        ui.leftContent.height = (int)(ui.listGrid.cellHeight * _listRankItem.Count + 60);
    }

    public override void Init()
    {
        // The panel starts collapsed with a zero Y scale, matching _isShowRank starting as false.
        ui.leftContent.transform.localScale = new Vector3(1, 0, 1);
        base.Init();
    }

    public override void InitControl()
    {
        UIEventListener.Get(ui.btnLookRank.gameObject).onClick = delegate
        {
            _isShowRank = !_isShowRank;

            if (_isShowRank)
            {
                // Expanding tweens the panel open over 0.2 s and requests rank data at once,
                // subject to the controller's throttle.
                TweenScale.Begin(ui.leftContent.gameObject, 0.2f, Vector3.one);
                AppPool.GetController<ActivityController>().RequestThemeActivityRankList();
            }
            else
            {
                TweenScale.Begin(ui.leftContent.gameObject, 0.2f, new Vector3(1, 0, 1));
            }

            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
        };

        UIEventListener.Get(ui.btnLookAward.gameObject).onClick = delegate
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);

            // The award table opens on top of this window without closing it.
            UIFrameUtil.GetFrame<ThemeActivityAwardFrame>(FrameID.ThemeActivityAward).Active();
        };
    }

    public override void InitLang()
    {
        if (ui == null)
        {
            return;
        }

        SetLabelValue(ui.btnLookAward.GetComponentInChildren<UILabel>(), AppPool.Lang.Comm_Title_Award);
    }

    public override void DeActive()
    {
        _isShowRank = false;
        // Resetting the shared timestamp lets the first rank request after reopening go through at
        // once.
        ThemeActivityDataPool.lastUpdateRankDataTime = 0;
        _listRankItem.Clear();
        base.DeActive();
    }

    public override void Update()
    {
        if (_isShowRank)
        {
            _timeCount += Time.deltaTime;
            if (_timeCount > 0)
            {
                // Fires about once per second. Most of these calls are dropped by the 30-unit
                // throttle in RequestThemeActivityRankList.
                _timeCount--;

                AppPool.GetController<ActivityController>().RequestThemeActivityRankList();
            }
        }
    }
}
