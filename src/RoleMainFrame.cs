/*
 * Hosts the role screen: a row of tabs whose checked entry selects one BaseUIContent panel from
 * RoleMainUI.contents, plus markers for pending achievements and mail. Init and DeActive form a
 * pair. Init hides the lobby effect, lowers the theme frames, disables the lobby, takes over the
 * top bar's parent frame id and listens for state-change events. DeActive undoes these and resets
 * request state. RoleMainController forwards content and state redraws to the current panel.
 */
using UnityEngine;
public class RoleMainFrame : BaseFrame {

    public RoleMainFrame() : base(FrameID.RoleMain, "RoleMain/RoleMainUI", false, true) {
    }
    
    /// <summary>
    /// Looked up on each access; it is null while the frame object does not exist.
    /// </summary>
    private RoleMainUI ui {
        get {
            return FrameObj ? FrameObj.GetComponent<RoleMainUI>() : null;
        }
    }

    /// <summary>
    /// Panel of the checked tab. It stays null until Toggle first selects one, and RefreshContent
    /// and RefreshState need it set.
    /// </summary>
    private BaseUIContent _currContent;
    public int defaultSelectIndex = 0;

    /// <summary>
    /// Top bar parent frame id saved by Init and restored by DeActive.
    /// </summary>
    private FrameID TempFrameID = FrameID.Lobby;

    public override void Refresh() {
        if (_currContent != null) {
            _currContent.Refresh();
        }
        setAchievementState(null);
        setMailState(null);
    }

    public override void Active() {
        base.Active();
    }
    public override void Init() {

        AppPool.AddListener("Event_AchievementState_Change", setAchievementState, false);
        AppPool.AddListener("Event_EmailState_Change", setMailState, false);

        AppPool.GetController<LobbyController>().IsShowLobbyEffect(false);
        UIFrameUtil.GetFrame<OneThemeFrame>(FrameID.OneTheme).SetUILayer(false);
        UIFrameUtil.GetFrame<ThemeFrame>(FrameID.Theme).SetUILayer(false);
        UIFrameUtil.GetFrame<LobbyFrame>(FrameID.Lobby).SetDisable();
        // The previous id is saved before the top bar is pointed at this frame.
        TempFrameID = UIFrameUtil.GetFrame<TopBarFrame>(FrameID.TopBar).PrentFrameID;
        UIFrameUtil.GetFrame<TopBarFrame>(FrameID.TopBar).PrentFrameID = FrameID.RoleMain;
        base.Init();
    }
    public override void DeActive() {
        UIFrameUtil.GetFrame<TopBarFrame>(FrameID.TopBar).PrentFrameID = TempFrameID;
        AppPool.RemoveListener("Event_AchievementState_Change", setAchievementState);
        AppPool.RemoveListener("Event_EmailState_Change", setMailState);
        UIFrameUtil.GetFrame<OneThemeFrame>(FrameID.OneTheme).SetUILayer(true);
        UIFrameUtil.GetFrame<ThemeFrame>(FrameID.Theme).SetUILayer(true);

        AppPool.GetController<LobbyController>().IsShowLobbyEffect(true);
        UIFrameUtil.GetFrame<LobbyFrame>(FrameID.Lobby).SetEnabled();

        AchievementDataPool.ResetRequestInfo();
        // Only the last-ranking timestamp is zeroed, so that kind is fetched again on the next
        // visit; defaultSelectIndex returns to the first tab.
        ThemeActivityDataPool.lastRequestLastRankingTime = 0;
        defaultSelectIndex = 0;
        base.DeActive();
    }

    public override void InitLang() {
        if (ui == null) { return; }
        // Needs at least five tabs, in this order.
        SetLabelValue(ui.menuTabs[0].GetComponentInChildren<UILabel>(), AppPool.Lang.RoleInfo_Title_RoleInfo);
        SetLabelValue(ui.menuTabs[1].GetComponentInChildren<UILabel>(), AppPool.Lang.RoleInfo_Title_Achievement);
        SetLabelValue(ui.menuTabs[2].GetComponentInChildren<UILabel>(), AppPool.Lang.RoleInfo_Title_Ranking);
        SetLabelValue(ui.menuTabs[3].GetComponentInChildren<UILabel>(), AppPool.Lang.RoleInfo_Title_Mail);
        SetLabelValue(ui.menuTabs[4].GetComponentInChildren<UILabel>(), AppPool.Lang.RoleInfo_Title_SystemSet);
    }

    public override void InitControl() {
        foreach (UIToggle toggle in ui.menuTabs) {
            EventDelegate.Add(toggle.onChange, Toggle);
        }
        UIEventListener.Get(ui.btnReturn.gameObject).onClick = (GameObject go) => {
            DeActive();
        };
        // Checking the default tab raises its onChange when the value changes, which runs Toggle
        // and opens that tab's panel.
        RefTabs();
    }

    public void RefTabs() {
        if (ui == null) { return; }
        // The index is clamped to the tab range; for example, 7 with five tabs selects index 4.
        ui.menuTabs[Mathf.Clamp(defaultSelectIndex, 0, ui.menuTabs.Length - 1)].value = true;
    }

    /// <summary>
    /// Recolors every tab label by its checked state. The checked tab whose panel differs from the
    /// current one makes that panel current and calls its Init; contents is indexed the same way as
    /// menuTabs.
    /// </summary>
    public void Toggle() {
        bool val = false;
        int len = ui.menuTabs.Length;
        while (len-- > 0) {
            val = ui.menuTabs[len].value;
            ui.menuTabs[len].GetComponentInChildren<UILabel>().color = val ? ui.menuSelectColor : ui.menuNormalColor;
            if (val && _currContent != ui.contents[len]) {
                AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
                _currContent = ui.contents[len];
                _currContent.Init();
            }
        }
    }

    public void RefreshContent() {
        _currContent.RefreshContent();
    }

    public void RefreshState(int id = 0) {
        _currContent.RefreshState(id);
    }

    //检测显示成就状态
    private void setAchievementState(TriggerEventArgs args) {
        if (ui == null) {
            return;
        }
        // The argument is ignored and the tip follows AppPool.GData.isAchievement, so Refresh can
        // call this with null.
        ui.achievementTip.SetActive(AppPool.GData.isAchievement);
    }
    //检测显示邮件状态
    private void setMailState(TriggerEventArgs args) {
        if (ui == null) {
            return;
        }
        ui.mailTip.SetActive(AppPool.GData.isEmail);
    }

}
