/*
 * Bridges the slot game's server traffic and its screens. The request methods build request
 * objects from the player's role name and id and send them to the game server under codes 5008,
 * 5010 and 5012. The response methods are called with results and forward each one only to frames
 * that are currently active, so results that arrive after a screen has closed are dropped. The
 * four frame references are looked up once in the constructor and shared by every method.
 */
using UnityEngine;

public class OneThemeController : AbsController
{
    private OneThemeFrame oneThemeFrame;
    private ThemeFrame themeFrame;
    private PatBigSmallFrame patBigSmallFrame;
    private TopBarFrame topBarFrame;

    //初始化各UI
    public OneThemeController()
    {
        // Fetched once at construction and reused; the controller never looks these frames up
        // again.
        oneThemeFrame = UIFrameUtil.GetFrame<OneThemeFrame>(FrameID.OneTheme);
        themeFrame = UIFrameUtil.GetFrame<ThemeFrame>(FrameID.Theme);
        patBigSmallFrame = UIFrameUtil.GetFrame<PatBigSmallFrame>(FrameID.PatBigSmall);
        topBarFrame = UIFrameUtil.GetFrame<TopBarFrame>(FrameID.TopBar);
    }

    #region 请求

    //请求下注
    public void RequestSpinBet(int lineNumber, int betMoney)
    {
        // Line count and per-line bet are sent as given, with no range checks here.
        LotteryDrawRequest_5008 request_5008 = new LotteryDrawRequest_5008()
        {
            roleName = AppPool.GData.RoleName,
            roleId = AppPool.GData.RoleId,
            line = lineNumber,
            bet = betMoney,
        };
        AppPool.HttpGameAction.SendToGameServer<LotteryDrawRequest_5008>(WebProtocol.LotteryDraw_5008, request_5008, 0);
    }

    //请求大小游戏
    public void RequestPatBigSmall()
    {
        PatBigSmallRequest_5010 request_5010 = new PatBigSmallRequest_5010()
        {
            roleName = AppPool.GData.RoleName,
            roleId = AppPool.GData.RoleId,
        };
        AppPool.HttpGameAction.SendToGameServer<PatBigSmallRequest_5010>(WebProtocol.PatBigSmall_5010, request_5010, 0);
    }

    //请求大小游戏领奖
    public void RequestPatBigSmallAward()
    {
        PatBigSmallRequest_5012 request_5012 = new PatBigSmallRequest_5012()
        {
            roleName = AppPool.GData.RoleName,
            roleId = AppPool.GData.RoleId,
        };
        AppPool.HttpGameAction.SendToGameServer<PatBigSmallRequest_5012>(WebProtocol.PatBigSmall_5012, request_5012, 0);
    }

    #endregion

    #region 响应

    //大小游戏结果
    public void PatBigSmallResult(ulong prize, int winCount)
    {
        // Only the double-or-nothing frame receives the prize and win count, and nothing is kept
        // if that frame is closed.
        if (patBigSmallFrame.Actived)
        {
            patBigSmallFrame.PatBigSmallResult(prize, winCount);
        }
    }

    //Bet结果
    public void RollBetResult()
    {
        if (oneThemeFrame.Actived)
        {
            oneThemeFrame.RollBetResult();
        }

    }

    //下注错误
    public void RollBetErrorResult()
    {
        if (oneThemeFrame.Actived)
        {
            oneThemeFrame.RollBetErrorResult();
        }
    }

    //设置是否下注模式
    public void SetIsBet(bool isEnabled)
    {
        if (themeFrame.Actived)
        {
            themeFrame.SetIsBet(isEnabled, false);
        }
    }

    //下注等待
    public void SpinBet()
    {
        if (themeFrame.Actived)
        {
            themeFrame.SpinBet();
        }
    }

    //下注结果
    public void EchoResult()
    {
        // A finished spin updates the reel screen and the theme frame's win amount, each only if
        // open, then asks ActivityController to refresh the theme activity ranking even when
        // neither frame is active.
        if (oneThemeFrame.Actived)
        {
            oneThemeFrame.EchoResult();
        }
        if (themeFrame.Actived)
        {
            themeFrame.UpdateWinMoney();
        }
        AppPool.GetController<ActivityController>().ThemeActivityRankRefresh();
    }

    //提示自由次数
    public void NoticeFreeNumber(int addFreeNumber)
    {
        if (oneThemeFrame.Actived)
        {
            oneThemeFrame.NoticeFreeBetNumber(addFreeNumber);
        }
    }
    //自动自由下注
    public void AutoFreeBet(bool isImmediately = true)
    {
        if (oneThemeFrame.Actived)
        {
            oneThemeFrame.AutoFreeBet(isImmediately);
        }
    }

    #endregion

    #region 活动

    //主题活动结束刷新
    public void ThemeActivityEndRefresh()
    {
        if (oneThemeFrame.Actived)
        {
            oneThemeFrame.ThemeActivityEndRefresh();
        }
        // Whether or not the screen is open, a user-data request (code 5003) is scheduled 20
        // seconds later through vp_Timer, with AppPool.isUpdateUserData set just before sending.
        vp_Timer.In(20f, delegate ()
        {
            AppPool.isUpdateUserData = true;
            UserDataRequest_5003 request_5003 = new UserDataRequest_5003()
            {
                roleName = AppPool.GData.UserName,
                roleId = AppPool.GData.RoleId,
            };
            AppPool.HttpGameAction.SendToGameServer<UserDataRequest_5003>(WebProtocol.UserInfo_5003, request_5003, 0);
        }, null);
    }

    #endregion
}
