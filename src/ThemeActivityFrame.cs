/*
 * Runs the theme activity window, which has a main panel for the current and next theme and a
 * "more" panel listing all theme activities. InitControl shows the main panel and wires the
 * buttons. Switching to the more panel rebuilds its list, and Refresh redraws whichever panel is
 * visible. SetMainData turns on _isUpdateTime so that Update rewrites both countdowns about once
 * per second. Opening the window hides the lobby effect through LobbyController, and closing it
 * shows the effect again.
 */
using UnityEngine;
using System.Collections.Generic;

public class ThemeActivityFrame : BaseFrame
{
    /// <summary>
    /// Set by SetMainData once current theme data exists. It gates the countdown updates in Update.
    /// </summary>
    bool _isUpdateTime;

    /// <summary>
    /// Accumulates frame time. Each label update subtracts one second from it.
    /// </summary>
    float _timeCount;

    public ThemeActivityFrame()
        : base(FrameID.ThemeActivity, "Activity/ThemeActivityUI", false, true)
    {
    }

    #region property

    ThemeActivityUI ui
    {
        get
        {
            return FrameObj ? FrameObj.GetComponent<ThemeActivityUI>() : null;
        }
    }
    #endregion

    List<ThemeActivityItem> _listActivityItem = new List<ThemeActivityItem>();

    public override void Refresh()
    {
        if (ui)
        {
            // Whichever panel is visible decides which data is redrawn.
            if (ui.goMain.gameObject.activeSelf)
            {
                SetMainData();
            }
            else
            {
                SetMoreData();
            }
        }
    }

    public override void Active()
    {
        // The lobby effect is hidden before base activation and restored in DeActive.
        AppPool.GetController<LobbyController>().IsShowLobbyEffect(false);
        base.Active();
    }

    public override void InitControl()
    {
        ui.goMain.SetActive(true);
        ui.goMore.SetActive(false);

        UIEventListener.Get(ui.btnClose.gameObject).onClick = delegate
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);

            DeActive();
        };

        UIEventListener.Get(ui.btnMore.gameObject).onClick = delegate
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);

            ui.goMain.SetActive(false);
            ui.goMore.SetActive(true);
            // The list is rebuilt every time the more panel opens, so it always matches the
            // current themeActivityList.
            SetMoreData();
        };

        UIEventListener.Get(ui.btnReturn.gameObject).onClick = delegate
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);

            ui.goMain.SetActive(true);
            ui.goMore.SetActive(false);
        };

        UIEventListener.Get(ui.btnChallenge.gameObject).onClick = delegate
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            // The challenge window opens first, then this window closes, which also restores the
            // lobby effect.
            UIFrameUtil.Active(FrameID.ThemeActivityChallenge, null);
            DeActive();

        };
    }

    public override void InitLang()
    {
        if (ui == null)
        {
            return;
        }

        SetLabelValue(ui.TitleCurrTheme, AppPool.Lang.Activity_Theme_TitleCurrTheme);
        SetLabelValue(ui.TitleNext, AppPool.Lang.Activity_Theme_TitleNext);
        SetLabelValue(ui.TitlePreparations, AppPool.Lang.Activity_Theme_TitlePreparations);

        SetLabelValue(ui.btnChallenge.GetComponentInChildren<UILabel>(), AppPool.Lang.Activity_Theme_ImmediatelyChallenge);
        SetLabelValue(ui.btnReturnTitle, AppPool.Lang.Comm_Button_Return);

        SetLabelValue(ui.btnMore.GetComponentInChildren<UILabel>(), AppPool.Lang.Comm_Button_More);
    }

    public override void DeActive()
    {
        AppPool.GetController<LobbyController>().IsShowLobbyEffect(true);
        _listActivityItem.Clear();
        base.DeActive();
    }

    public void SetMainData()
    {
        if (ThemeActivityDataPool.FirstThemeData != null)
        {
            ui.labCurrTheme.text = ThemeActivityDataPool.GetThemeNameLimit(ThemeActivityDataPool.FirstThemeData);
            ui.labCurrTime.text = ThemeActivityDataPool.GetActivityTimeState(ThemeActivityDataPool.FirstThemeData, true);
            ui.labNextTime.text = ThemeActivityDataPool.GetActivityTimeState(ThemeActivityDataPool.NextThemeData, true);
            // Challenge stays enabled only while the current theme is open.
            ui.btnChallenge.isEnabled = ThemeActivityDataPool.IsOpen(ThemeActivityDataPool.FirstThemeData);

            // The icon comes from the ThemeConfig row keyed by the theme's point value. A missing
            // row keeps the previous icon.
            ThemeConfig config = ConfigDataPool.Select<ThemeConfig>(ThemeActivityDataPool.FirstThemeData.point);
            if (config != null)
            {
                ui.spCurrThemeIcon.mainTexture = ThemeResources.GetThemeIcon(config.ThemeIco);
            }
            _isUpdateTime = true;
        }
        else
        {
            // Without current theme data, the challenge button is disabled and the texts are
            // blanked. The icon is left unchanged.
            ui.btnChallenge.isEnabled = false;
            ui.labCurrTheme.text = string.Empty;
            ui.labCurrTime.text = string.Empty;
            ui.labNextTime.text = string.Empty;
        }
    }

    public void SetMoreData()
    {
        foreach (ThemeActivityItem item in _listActivityItem)
        {
            // Destroy delays removal to the end of the frame. The grid is therefore flagged with
            // repositionNow, so it lays out on its own next update.
            GameObject.Destroy(item.gameObject);
        }
        _listActivityItem.Clear();

        // themeActivityList must be non-null here. Each entry gets a clone of ui.activityItem
        // under the grid.
        foreach (ThemeActivityItemData info in ThemeActivityDataPool.themeActivityList)
        {
            ThemeActivityItem activityItem = GameObject.Instantiate(ui.activityItem);
            activityItem.Initialize(ui.listGrid.gameObject, info);
            _listActivityItem.Add(activityItem);
        }         

        ui.listGrid.repositionNow = true;
        // Resets the scroll view to its start so the rebuilt list is shown from the beginning.
        ui.scrollView.ResetPosition();
    }

    public override void Update()
    {
        if (_isUpdateTime)
        {
            _timeCount += Time.deltaTime;
            // Uses the same once-per-second tick as the award frame: after each update the timer
            // is left below zero by the remainder.
            if (_timeCount > 0)
            {
                _timeCount--;
                ui.labCurrTime.text = ThemeActivityDataPool.GetActivityTimeState(ThemeActivityDataPool.FirstThemeData, true);
                ui.labNextTime.text = ThemeActivityDataPool.GetActivityTimeState(ThemeActivityDataPool.NextThemeData, true);
            }              
        }
    }
}
