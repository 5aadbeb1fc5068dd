/*
 * Holds theme activity and ranking state. UpdateActivityData splits the server list into theme
 * activities (type 1) and standings activities (type 2) and sorts each by start time. It then
 * picks the first two theme entries and the first standings entry, and starts a once-per-second
 * timer. That timer posts countdown notices through NoticeDataPool, refreshes controllers when an
 * activity starts, and removes ended activities, promoting the next in line. Rank data, award
 * lists and the current and previous ranking responses are stored as they arrive for the UI to
 * read.
 */
using System;
using System.Collections.Generic;


public static class ThemeActivityDataPool
{
    public static EThemeChallengeType challengeType = EThemeChallengeType.None;
    public static List<ThemeActivityItemData> themeActivityList { get; private set; }
    public static ThemeActivityItemData FirstThemeData;
    public static ThemeActivityItemData NextThemeData;

    public static List<ThemeActivityItemData> standingsActivityList { get; private set; }
    public static ThemeActivityItemData StandingsActivity;

    public static List<ThemeActivityRankItemData> rankList { get; private set; }
    public static int MyRankAward { get; private set; }
    public static int MyRankAwardType { get; private set; }

    public static List<ThemeActivityAwardItemData> rankAwardList { get; private set; }

    public static string MyRank
    {
        get
        {
            if (rankList != null && rankList.Count != 0)
            {
                // The player's rank is looked up by FacebookHelper.UserId, or by role name when
                // that id is empty. The result is "-" when the player is not listed or no ranks
                // are loaded.
                string myUserId = FacebookHelper.UserId == string.Empty
                    ? AppPool.GData.RoleName : FacebookHelper.UserId;

                foreach (ThemeActivityRankItemData rankItem in rankList)
                {
                    if (rankItem.userId == myUserId)
                    {
                        return rankItem.rank.ToString();
                    }
                }
            }
            return "-";
        }
    }

    public static ThemeActRankingResponse_5052 thisRankingData { get; set; }

    public static ThemeActRankingResponse_5052 lastRankingData { get; set; }

    /// <summary>
    /// Server times of the last rank update and ranking requests; of these, this class writes only
    /// lastUpdateRankDataTime.
    /// </summary>
    public static int lastUpdateRankDataTime = 0;
    public static int lastRequestThisRankingTime = 0;
    public static int lastRequestLastRankingTime = 0;

    public static void UpdateActivityData(ThemeActivityDataResponse_6005 data)
    {
        // Cleared first so that an empty list leaves no stale activity selected.
        FirstThemeData = null;
        NextThemeData = null;
        StandingsActivity = null;

        themeActivityList = new List<ThemeActivityItemData>();
        standingsActivityList = new List<ThemeActivityItemData>();
        foreach (ThemeActivityItemData actItem in data.list)
        {
            if (actItem.type == 1)
            {
                themeActivityList.Add(actItem);
            }
            else if (actItem.type == 2)
            {
                standingsActivityList.Add(actItem);
            }
        }
        // Ascending start time, so FirstThemeData is the earliest activity and NextThemeData the
        // one after it.
        themeActivityList.Sort(delegate(ThemeActivityItemData small, ThemeActivityItemData big)
        {
            return small.stime - big.stime;
        });
        if (themeActivityList.Count > 0)
        {
            FirstThemeData = themeActivityList[0];
        }
        if (themeActivityList.Count > 1)
        {
            NextThemeData = themeActivityList[1];
        }

        standingsActivityList.Sort(delegate(ThemeActivityItemData small, ThemeActivityItemData big)
        {
            return small.stime - big.stime;
        });
        if (standingsActivityList.Count > 0)
        {
            StandingsActivity = standingsActivityList[0];
        }

        startActivityTime();
        AppPool.Dispatch("Event_ActivityState_ChangeImg");
    }

    /// <summary>
    /// Theme point of the earliest activity, or 0 when none is loaded.
    /// </summary>
    public static int GetCurrActivityThemeId
    {
        get
        {
            if (FirstThemeData != null)
            {
                return FirstThemeData.point;
            }
            return 0;
        }
    }

    //获取活动时间剩余时间或状态
    public static string GetActivityTimeState(ThemeActivityItemData data, bool addSateTxt = true)
    {
        if (data != null)
        {
            // Before the start, the text counts down to stime; during the activity it counts down
            // to etime, with an optional label; after etime it is empty. Example: an stime 100 s
            // ahead gives the countdown label plus CommonFunc.SecondToString(100).
            if (data.stime > AppPool.ServerUTCTime)//开始时间
            {
                return (addSateTxt ? AppPool.Lang.Comm_Title_Countdown : string.Empty) + CommonFunc.SecondToString(data.stime - AppPool.ServerUTCTime);
            }
            else if (data.etime > AppPool.ServerUTCTime)//进行中
            {
                return (addSateTxt ? AppPool.Lang.Comm_Title_InProgress : string.Empty) + CommonFunc.SecondToString(data.etime - AppPool.ServerUTCTime);
            }
        }
        return string.Empty;
    }

    public static string GetThemeNameLimit(ThemeActivityItemData data)
    {
        if (data != null)
        {
            return ThemeDataPool.GetThemeName(data.point);
        }
        return string.Empty;
    }

    public static bool IsOpen(ThemeActivityItemData data)
    {
        // Open only from stime up to, but not including, etime.
        if (data != null)
        {
            if (data.stime > AppPool.ServerUTCTime)//开始时间
            {
                return false;
            }
            else if (data.etime > AppPool.ServerUTCTime)//进行中
            {
                return true;
            }
        }
        return false;
    }

    static vp_Timer.Handle timeHandle = new vp_Timer.Handle();
    static void startActivityTime()
    {
        // Fires every second through timeHandle. The list is walked from the end so that an ended
        // activity can be removed during the walk.
        vp_Timer.In(1, () =>
        {
            if (themeActivityList != null)
            {
                ThemeActivityItemData[] acts = themeActivityList.ToArray();
                int index = acts.Length;
                while (index-- > 0)
                {
                    if (themeActivityList[index] != null)
                    {
                        activityTimeChange(themeActivityList[index]);
                    }
                }
            }
            if (StandingsActivity != null)
            {
                recordActivityTimeChange(StandingsActivity);
            }
        }, 0, 1, timeHandle);
    }

    public static EThemeActivityState GetState(ThemeActivityItemData data)
    {
        if (data != null)
        {
            if (data.stime > AppPool.ServerUTCTime)//开始时间
            {
                // Prepare is reported only in the last 10 s before the start; earlier, and after
                // etime, the state is NotStarted.
                int actStartTime = data.stime - AppPool.ServerUTCTime;
                if (actStartTime <= 10)
                {
                    return EThemeActivityState.Prepare;
                }
            }
            else if (data.etime > AppPool.ServerUTCTime)//进行中
            {
                return EThemeActivityState.Started;
            }
        }
        return EThemeActivityState.NotStarted;
    }

    public static void UpdateThemeActivityRankData(ThemeActivityRankDataResponse_5053 data)
    {
        // Null input clears the rank list and the award amount; MyRankAwardType keeps its old
        // value.
        if (data == null)
        {
            rankList = null;
            MyRankAward = 0;
            return;
        }
        lastUpdateRankDataTime = AppPool.ServerUTCTime;
        rankList = data.list;
        MyRankAwardType = data.moneyType;
        MyRankAward = data.award;
    }


    public static void CleanThemeActivityData()
    {
        rankList = null;
        MyRankAward = 0;
    }

    public static void UpdateThemeActivityAwardData(ThemeActivityAwardDataResponse_5050 data)
    {
        rankAwardList = data.list;
    }

    public static void UpdateRankingData(ThemeActRankingResponse_5052 data)
    {
        // Type 1 goes to thisRankingData and type 2 to lastRankingData; other types are ignored.
        if (data.type == 1)
        {
            thisRankingData = data;
        }
        else if (data.type == 2)
        {
            lastRankingData = data;
        }
    }

    private static void activityTimeChange(ThemeActivityItemData data)
    {
        int actStartTime = data.stime - AppPool.ServerUTCTime;

        if (data.stime > AppPool.ServerUTCTime)//开始时间
        {
            // In the last 300 s before the start, a notice is posted at each whole minute: 300,
            // 240 and so on down to 60 s give 5 down to 1 minutes. A prepare notice follows at 10
            // s. These checks match exact seconds, so each notice posts only on the tick whose
            // time matches.
            if (actStartTime <= 300 && actStartTime > 0 && (actStartTime % 60 == 0))
            {//每隔一分钟提示一次
                NoticeDataPool.InsertNotice(string.Format(AppPool.Lang.Activity_Theme_StartLeftTime
                    , ThemeDataPool.GetThemeName(data.point), actStartTime / 60));
            }
            else if (actStartTime == 10)
            {//活动马上开始
                NoticeDataPool.InsertNotice(string.Format(AppPool.Lang.Activity_Theme_PrepareTime
                    , ThemeDataPool.GetThemeName(data.point)));
            }
        }
        else if (data.etime > AppPool.ServerUTCTime)//进行中
        {
            // The start refresh runs on the tick where the current time equals stime.
            if (actStartTime == 0)
            {
                AppPool.GetController<ActivityController>().ThemeActivityRefresh();
                AppPool.Dispatch("Event_ActivityState_ChangeImg");
            }
        }
        else if(themeActivityList.Contains(data))
        {
            themeActivityList.Remove(data);
            FirstThemeData = null;
            NextThemeData = null;
            if (themeActivityList.Count > 0)
            {
                FirstThemeData = themeActivityList[0];
            }
            if (themeActivityList.Count > 1)
            {
                NextThemeData = themeActivityList[1];
            }
            // The challenge type resets, and the activity, lobby and single-theme controllers
            // refresh.
            challengeType = EThemeChallengeType.None;
            AppPool.GetController<ActivityController>().ThemeActivityRefresh();
            AppPool.GetController<LobbyController>().UpdateThemeActivity();
            AppPool.GetController<OneThemeController>().ThemeActivityEndRefresh();
            AppPool.Dispatch("Event_ActivityState_ChangeImg");
        }
    }

    private static void recordActivityTimeChange(ThemeActivityItemData data)
    {
        int actStartTime = data.stime - AppPool.ServerUTCTime;

        if (data.etime > AppPool.ServerUTCTime)//进行中
        {
            if (actStartTime == 0)
            {
                AppPool.Dispatch("Event_ActivityState_ChangeImg");
            }
        }
        else
        {
            // Once etime passes, the current standings activity is removed, and the next earliest
            // takes its place, or none if the list is empty.
            if (standingsActivityList.Count > 0)
            {
                standingsActivityList.Remove(StandingsActivity);
            }
            StandingsActivity = null;
            if (standingsActivityList.Count > 0)
            {
                StandingsActivity = standingsActivityList[0];
            }
            AppPool.GetController<ActivityController>().ThemeActivityRefresh();
            AppPool.Dispatch("Event_ActivityState_ChangeImg");
        }
    }
}
