/*
 * Drives the challenge arena popup. Init resets the challenge type and requests the award list if
 * it is missing, and Refresh fills each area's top award icon and amount from that list. The close
 * button hides the frame, and each challenge button enters the first theme with a challenge type
 * taken from the button's position.
 */
using UnityEngine;
/// <summary>
/// 挑战竞技
/// </summary>
public class ThemeActivityChallengeFrame : BaseFrame
{
    public ThemeActivityChallengeFrame()
        : base(FrameID.ThemeActivityChallenge, "Activity/ThemeActivityChallengeUI", false, true) { }

    /// <summary>
    /// Null until FrameObj is loaded; Refresh and InitLang check it before use.
    /// </summary>
    ThemeActivityChallengeUI ui { get { return FrameObj ? FrameObj.GetComponent<ThemeActivityChallengeUI>() : null; } }

    /// <summary>
    /// 刷新
    /// </summary>
    public override void Refresh()
    {
        if (ui && ThemeActivityDataPool.rankAwardList != null)
        {
            foreach (var item in ThemeActivityDataPool.rankAwardList)
            {
                // item.area is 1-based, so area 1 fills slot 0. A type1 of 1 picks one sprite, and
                // any other value picks the other.
                ui.spMaxAwardIcon[item.area - 1].spriteName = item.type1 == 1 ? "M_01_b" : "M_03_b";
                ui.labMaxAward[item.area - 1].text = item.R1.ToMoney();
            }
        }
    }

    public override void Init()
    {
        // Cleared on every Init, so a challenge type from an earlier visit is not reused.
        ThemeActivityDataPool.challengeType = EThemeChallengeType.None;

        //请求竞技场最高和最低投注值
        if (ThemeActivityDataPool.rankAwardList == null)
            AppPool.GetController<ActivityController>().RequestThemeActivityAwardList();

        base.Init();
    }

    public override void InitControl()
    {
        UIEventListener.Get(ui.btnClose.gameObject).onClick = delegate(GameObject go)
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            DeActive();
        };
        //立即挑战
        for (int i = 0; i < ui.btnChallenges.Length; i++)
        {
            UIEventListener.Get(ui.btnChallenges[i].gameObject).onClick = delegate(GameObject go)
            {
                AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
                // One handler is shared by all buttons, so it finds the clicked one by comparing
                // go, scanning from the last. The button at index k passes challenge type k + 1;
                // for example, the first button gives (EThemeChallengeType)1.
                for (int j = ui.btnChallenges.Length; j > 0; j--)
                {
                    if (ui.btnChallenges[j - 1].gameObject == go)
                    {
                        AppPool.GetController<LobbyController>().GotoTheme(ThemeActivityDataPool.FirstThemeData.point, (EThemeChallengeType)j);
                        break;
                    }
                }
                // The frame closes after any click, even if no button matched.
                DeActive();
            };
        }
    }

    public override void InitLang()
    {
        if (ui == null)
            return;

        SetLabelValue(ui.TitleSayInfo, AppPool.Lang.Activity_Theme_TitleSayInfo);
        SetLabelValue(ui.TitleZoneName[0], AppPool.Lang.Activity_Theme_Primary);
        SetLabelValue(ui.TitleZoneName[1], AppPool.Lang.Activity_Theme_Middle);
        SetLabelValue(ui.TitleZoneName[2], AppPool.Lang.Activity_Theme_Advanced);
        for (int i = 0; i < ui.TitleMaxAward.Length; i++)
        {
            SetLabelValue(ui.TitleMaxAward[i], AppPool.Lang.Activity_Theme_TitleMaxAward);
        }
        for (int i = 0; i < ui.TitleBatMoney.Length; i++)
        {
            SetLabelValue(ui.TitleBatMoney[i], AppPool.Lang.Activity_Theme_TitleBatMoney);
        }
        for (int i = 0; i < ui.btnChallenges.Length; i++)
        {
            SetLabelValue(ui.btnChallenges[i].GetComponentInChildren<UILabel>(), AppPool.Lang.Activity_Theme_Challenge);
        }
    }

    public override void DeActive()
    {
        base.DeActive();
    }
}
