/*
 * Tracks the online reward countdown. UpdateNextOnlineAward credits the current reward's gold and
 * diamond to AppPool.MData, keeps that reward as lastAward, and replaces it with the next one from
 * response 5014.
 */
using UnityEngine;

public static class OnlineAwardDataPool
{
    public static OnlineAwardResponse_5013 currAward;
    public static OnlineAwardResponse_5013 lastAward;
    public static void UpdateCurrOnlineAward(OnlineAwardResponse_5013 curr)
    {
        currAward = curr;
    }

    public static void UpdateNextOnlineAward(OnlineAwardGetResponse_5014 next)
    {
        lastAward = currAward;
        AppPool.MData.Gold1 += lastAward.gold;
        AppPool.MData.Gold2 += lastAward.diamond;
        currAward = new OnlineAwardResponse_5013()
        {
            cdTime = next.cdTime,
            gold=next.gold,
            diamond = next.diamond,
        };
    }

    public static string GetTimeState()
    {
        // Returns the remaining-time text while counting down, empty once cdTime has passed, and
        // null when there is no reward or cdTime is 0.
        if (currAward != null && currAward.cdTime!=0)
        {
            if (currAward.cdTime > AppPool.ServerUTCTime)
            {
                return CommonFunc.SecondToString(currAward.cdTime - AppPool.ServerUTCTime);
            }
            else
            {
                return string.Empty;
            }
        }
        return null;
    }
}
