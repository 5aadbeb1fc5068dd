/*
 * Sends the game-server requests for theme activities and redraws the theme activity windows. The
 * constructor looks up the four frames once. Each Request method sends the player's role name and
 * id with a protocol number. Each Refresh method redraws a frame only while it is active. Rank
 * requests share a timestamp in ThemeActivityDataPool with ThemeActivityRankFrame, which calls
 * RequestThemeActivityRankList about once per second while its panel is open and resets the
 * timestamp when it closes.
 */
using UnityEngine;

public class ActivityController : AbsController
{
    ThemeActivityFrame _themeFrame;

    ThemeActivityRankFrame _themeRankFrame;

    ThemeActivityAwardFrame _themeAwardFrame;

    ThemeActivityChallengeFrame _themeChallengeFrame;

    public ActivityController()
    {
        // Frames are fetched once here, so every later Refresh call works on these same instances.
        _themeFrame = UIFrameUtil.GetFrame<ThemeActivityFrame>(FrameID.ThemeActivity);
        _themeRankFrame = UIFrameUtil.GetFrame<ThemeActivityRankFrame>(FrameID.ThemeActivityRank);
        _themeAwardFrame = UIFrameUtil.GetFrame<ThemeActivityAwardFrame>(FrameID.ThemeActivityAward);
        _themeChallengeFrame = UIFrameUtil.GetFrame<ThemeActivityChallengeFrame>(FrameID.ThemeActivityChallenge);
    }

    public void RequestActivityList()
    {
        ActivityListRequest_5051 request = new ActivityListRequest_5051
        {
            roleName = AppPool.GData.RoleName,
            roleId = AppPool.GData.RoleId
        };
        AppPool.HttpGameAction.SendToGameServer<ActivityListRequest_5051>(WebProtocol.ThemeActivityList_5051, request, 0);
    }

    public void ThemeActivityRefresh()
    {
        if (_themeFrame.Actived)
        {
            _themeFrame.Refresh();
        }
    }

    public void RequestThemeActivityRankList()
    {
        // Throttles rank requests. With the last update at 1000, a call at 1030 sends nothing
        // because 30 is not greater than 30. A call at 1031 sends and stores 1031. A stored 0 lets
        // the next call through at once.
        if (AppPool.ServerUTCTime - ThemeActivityDataPool.lastUpdateRankDataTime > 30)
        {
            ThemeActivityDataPool.lastUpdateRankDataTime = AppPool.ServerUTCTime;

            ThemeActivityRankDataRequest_5053 request = new ThemeActivityRankDataRequest_5053
            {
                roleName = AppPool.GData.RoleName,
                roleId = AppPool.GData.RoleId
            };
            AppPool.HttpGameAction.SendToGameServer<ThemeActivityRankDataRequest_5053>(WebProtocol.ThemeActivityRank_5053, request, 0);
        }
    }

    public void RequestThemeActivityAwardList()
    {
        ThemeActivityAwardDataRequest_5050 request = new ThemeActivityAwardDataRequest_5050
        {
            roleName = AppPool.GData.RoleName,
            roleId = AppPool.GData.RoleId
        };
        AppPool.HttpGameAction.SendToGameServer<ThemeActivityAwardDataRequest_5050>(WebProtocol.ThemeActivityAwardList_5050, request, 0);
    }

    public void ThemeActivityRankRefresh()
    {
        if (_themeRankFrame.Actived)
        {
            _themeRankFrame.Refresh();
        }
    }

    public void ThemeActivityAwardRefresh()
    {
        if (_themeAwardFrame.Actived)
        {
            _themeAwardFrame.Refresh();
        }

        // One call redraws both the award window and the challenge window, each only if it is
        // active.
        if (_themeChallengeFrame.Actived)
        {
            _themeChallengeFrame.Refresh();
        }
    }
}
