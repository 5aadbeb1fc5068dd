/*
 * Holds state for the money, free and diamond prize wheels and for a timed daily worship reward.
 * Award lists arrive from the server through the Update methods. The Create methods then shuffle
 * them into the display arrays, so each must run after its list is set. Counters read negatives as
 * zero and raise events when they change. Worship timing compares server time against boundaries
 * at 12:00, 17:00 and 21:00.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
public static class WheelDataPool {
    public const int MaxDiamond = 30;
    public static ulong[] RandonAward = new ulong[8];
    /// <summary>
    /// Holds rotary_id keys of free-wheel awards in shuffled order, not amounts.
    /// </summary>
    public static int[] freeRandonAward = new int[8];

    public static WheelDiamondResponse_5030 moreDiamondWheel;
    /// <summary>
    /// 轮盘的奖励配置
    /// </summary>
    public static ulong[] awardMoneyConfig {
        get;
        private set;
    }

    public static Dictionary<int, FreeWheelData> freeAwardMoneyConfig {
        get;
        private set;
    }

    /// <summary>
    /// 启动轮盘出错
    /// </summary>
    public static bool wheelIsError = false;

    /// <summary>
    /// 钻石轮盘奖励
    /// </summary>
    public static ulong[] diamondawardMoneyConfig {
        get;
        private set;
    }

    /// <summary>
    /// 钻石轮盘随机顺序
    /// </summary>
    public static ulong[] diamondRandonAward = new ulong[8];

    /// <summary>
    /// 当前进度
    /// </summary>
    public static int DiamondProgress {
        get;
        set;
    }

    private static int _leftNum = 0;
    private static int _zslNum = 0;
    private static int _freeNum = 0;

    /// <summary>
    /// 剩余旋转次数
    /// </summary>
    public static int LeftNum {
        get {
            // A negative stored value reads as zero here and in FreeNum and zslNum; the setters
            // store values unchanged.
            return _leftNum < 0 ? 0 : _leftNum;
        }
        set {
            if (_leftNum != value) {
                _leftNum = value;
                AppPool.Dispatch("Event_WheelNum_Change");
            }
        }
     }
    /// <summary>
    /// 免费次数
    /// </summary>
    public static int FreeNum {
        // Unlike LeftNum and zslNum, a change here raises no event.
        get {
            return _freeNum < 0 ? 0 : _freeNum;
        }
        set {
            if (_freeNum != value) {
                _freeNum = value;
            }
        }
    }
    public static int zslNum {
        get {
            return _zslNum < 0 ? 0 : _zslNum;
        }
        set {
            if (_zslNum != value) {
                _zslNum = value;
                AppPool.Dispatch("Event_DiamondWheelNum_Change");
            }
        }
    }

    public static void UpdateDiamondVaue(int progress, int num) {

        bool isChange = false;
        // The change test and addNum both compare against the clamped count before it is
        // overwritten. A count of 2 updated to 3 reports addNum true.
        if (DiamondProgress != progress || zslNum != num)
            isChange = true;

        DiamondProgress = progress;
        bool addNum = num > zslNum;
        zslNum = num;

        if (isChange) {
            AppPool.Dispatch("Event_DiamondWheel_Change", addNum);
        }
    }

    public static void UpdateAwardList(ulong[] list, EWheelType type) {
        if (type == EWheelType.Money){
            awardMoneyConfig = list;
        }else{
            diamondawardMoneyConfig = list;
        }
    }

    public static void UpdateFreeAwardList(FreeWheelListResponse_5034 data) {
        if (null != data.list) {
            // The old map is replaced only when the response has a list; a duplicate rotary_id
            // makes Add throw.
            freeAwardMoneyConfig = new Dictionary<int, FreeWheelData>();
             foreach (FreeWheelData item in data.list) {
                freeAwardMoneyConfig.Add(item.rotary_id,item);
            }
         }
    }


    public static void CreateRandAward() {
            if (awardMoneyConfig != null) {

                // Draws from a copy without replacement, so the config array stays unchanged and
                // each award appears exactly once.
                List<ulong> awardList = new List<ulong>();
                for (int i = 0; i < awardMoneyConfig.Length; i++) {
                    awardList.Add(awardMoneyConfig[i]);
                }

                for (int i = 0; i < awardMoneyConfig.Length; i++) {

                    int index = UnityEngine.Random.Range(0, awardList.Count);

                    RandonAward[i] = awardList[index];

                    awardList.RemoveAt(index);
                }
            }
    }
    public static void CreateFreeRandAward()
    {
        if (null != freeAwardMoneyConfig)
        {

            List<int> awardList = new List<int>();
            // Only the keys are shuffled; amounts are still looked up through
            // freeAwardMoneyConfig.
            awardList =freeAwardMoneyConfig.Keys.ToList();
            for (int i = 0; i < freeAwardMoneyConfig.Count; i++)
            {

                int index = UnityEngine.Random.Range(0, awardList.Count);
                freeRandonAward[i] = awardList[index];
                awardList.RemoveAt(index);
            }
        }
    }
    

	public static void CreateDiamondRandonAward(){
        if (null != diamondawardMoneyConfig) {

            List<ulong> diamondItemList = new List<ulong>();

            // The last config entry is held out and always placed in the second-to-last slot, and
            // the rest are shuffled into the other slots. With 8 entries, entry 7 goes to slot 6,
            // and entries 0 to 6 fill slots 0 to 5 and 7.
            ulong lastItemA = diamondawardMoneyConfig[diamondawardMoneyConfig.Length - 1];

            for (int d = 0; d < diamondawardMoneyConfig.Length - 1; d++) {
                diamondItemList.Add(diamondawardMoneyConfig[d]);
            }

            for (int i = 0; i < diamondawardMoneyConfig.Length; i++) {

                if (i == diamondawardMoneyConfig.Length - 2) {
                    diamondRandonAward[i] = lastItemA;
                } else {
                    int index = UnityEngine.Random.Range(0, diamondItemList.Count);
                    diamondRandonAward[i] = diamondItemList[index];
                    diamondItemList.RemoveAt(index);
                }
            }
        }
    }

    /// <summary>
    /// 更多收集数据
    /// </summary>
    /// <param name="data"></param>
    public static void UpdateMoreAwardList(WheelDiamondResponse_5030 data) {
        moreDiamondWheel = data;
    }

    /// <summary>
    /// 膜拜数据
    /// </summary>
    /// <param name="data"></param>
    public static void UpdateWorshipData(WheelWorshipRankResponse_5031 data) {
        worshipRankList = data.list;
        lastWorshipTime = data.lastWorshipTime;
    }

    public static List<ThemeActRankingData> worshipRankList;

    public static ThemeActRankingData GetCurrWorshipRole() {
        if (null != worshipRankList) {
            // Time is packed as hour * 100 + minute. 14:30 is 1430 and picks entry 2, 18:05 picks
            // entry 1, and any other time picks entry 0. A shorter list gives null.
            int ctm = AppPool.ServerTime.Hour * 100 + AppPool.ServerTime.Minute;
            int worshipType = 0;

            if (ctm >= 1200 && ctm < 1700) {
                worshipType = 2;
            } else if (ctm >= 1700 && ctm < 2100) {
                worshipType = 1;
            } else {
                worshipType = 0;
            }

            if (worshipRankList.Count > worshipType) {
                return worshipRankList[worshipType];
            }
        }

        return null;
    }

    public static int lastWorshipTime {
        get {
            // Zero means not yet read, so the value is fetched per role id. While the stored value
            // is zero, it is read again on each access.
            if (_lastWorshipTime == 0) {
                _lastWorshipTime = UnityEngine.PlayerPrefs.GetInt("LastWorshipTime" + AppPool.GData.RoleId, 0);
            }
            return _lastWorshipTime;
        }
        set {
            if (_lastWorshipTime != value) {
                _lastWorshipTime = value;
                // The value is saved per role id before the event fires.
                UnityEngine.PlayerPrefs.SetInt("LastWorshipTime" + AppPool.GData.RoleId, value);
                AppPool.Dispatch("Event_WorshipTime_Change");
            }
        }
    }

    private static int _lastWorshipTime = 0;

    public static int GetWorshipLeftTime(out bool isGetTime) {
        DateTime cdt = AppPool.ServerTime;
        int ctm = cdt.Hour * 100 + cdt.Minute;
        int leftTime = 0;

        isGetTime = false;
        // isGetTime is true for the whole hour that starts at 12:00, 17:00 or 21:00.
        switch (cdt.Hour) {
            case 12:
            case 17:
            case 21:
                isGetTime = true;
                break;
        }

        // Returns the seconds left until the next boundary: at 13:20:10 that is 4 * 3600 - 1200 -
        // 10 = 13190.
        if (ctm >= 1200 && ctm < 1700) {
            leftTime = (17 - cdt.Hour) * 3600 - cdt.Minute * 60 - cdt.Second;

        } else if (ctm >= 1700 && ctm < 2100) {
            leftTime = (21 - cdt.Hour) * 3600 - cdt.Minute * 60 - cdt.Second;
        } else {
            if (cdt.Hour < 12) {
                leftTime = (12 - cdt.Hour) * 3600 - cdt.Minute * 60 - cdt.Second;
            } else {
                // After 21:00 the count runs to 12:00 the next day: at 22:30:00 that is 14 * 3600
                // - 1800 = 48600.
                leftTime = (12 + (24 - cdt.Hour)) * 3600 - cdt.Minute * 60 - cdt.Second;
            }
        }

        return leftTime;
    }

    public static bool IsWorshipReceived {
        get {
            // True when the last worship time, converted by StaticExpansion.Utc2DateTime, lies
            // within one hour before or after server time.
            TimeSpan ts = AppPool.ServerTime - StaticExpansion.Utc2DateTime(lastWorshipTime);
            if (ts.TotalHours > -1 && ts.TotalHours < 1) {
                return true;
            }

            return false;
        }
    }
}
