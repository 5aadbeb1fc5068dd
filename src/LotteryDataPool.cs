/*
 * Caches jackpot values from lottery response 6002. UpdatePrizePool stores the top prize and a
 * per-theme prize map keyed by point, then dispatches Event_UpdateLineMoney so listeners can
 * re-read the values through GetPrizeByThemeId.
 */
using System.Collections.Generic;


//LotteryDataPool
public static class LotteryDataPool
{
    //超级大彩金
    public static LotteryResponse_6002_C MaxLotteryPrize = new LotteryResponse_6002_C();
    /// <summary>
    /// Prize per theme id, taken from the response's point field; entries are only added or
    /// overwritten, never removed, and unknown ids read as 0.
    /// </summary>
    static Dictionary<int, ulong> dicPrize = new Dictionary<int, ulong>();

    public static ulong GetPrizeByThemeId(int themeId)
    {
        ulong prizeValue = 0;
        if (dicPrize.ContainsKey(themeId))
        {
            prizeValue = dicPrize[themeId];
        }
        return prizeValue;
    }

    public static void UpdatePrizePool(LotteryResponse_6002 prizeData)
    {
        if (prizeData.max != null)
        {
            MaxLotteryPrize = prizeData.max;
        }

        foreach(LotteryResponse_6002_C pdata in prizeData.list)
        {
            if (dicPrize.ContainsKey(pdata.point))
            {
                dicPrize[pdata.point] = pdata.prize;
            }
            else
            {
                dicPrize.Add(pdata.point, pdata.prize);
            }
        }
        AppPool.Dispatch("Event_UpdateLineMoney");
    }
}
