/*
 * Keeps the player's VIP level, progress and amount still needed, and lazily caches the VIP config
 * lists. UpdateVipData is the entry point for server data. It sets the level through VipLevel,
 * which raises a change event, and then refreshes the VipController.
 */
using System;
using System.Collections.Generic;
public static class VipDataPool {
    private static int _vipLevel = 1;
    public const int PageItemsNum = 5;
    public const int MaxVipLevel = 8;

    //VIP等级显示的名字
    public static string[] _levelName;
    
    public static float Progress {
        get;
        private set;
    } 
    //升级还差的钱
    public static int NextPay {
        get;
        private set;
    } 

    public static int VipLevel { 
        get {
            return _vipLevel;
        }
        set {
            // The event fires only when the level actually changes.
            if (_vipLevel != value) {
                _vipLevel = value;
                AppPool.Dispatch("Event_VIPLevel_Change");
            }
        }
    }

    public static string GetLevelName(int level)
    {
        if (_levelName == null)
        {
            // Names are split once from one comma-separated language string and cached. A level at
            // or past the name count returns an empty string.
            _levelName = AppPool.Lang.VIP_LevelNames.Split(',');
        }

        if (level < _levelName.Length)
        {
            return _levelName[level];
        }

        return string.Empty;
    }

    public static void UpdateVipData(int level, int progess, int nextPay) {
        // Nothing is updated when only progress changes; the level or the amount needed must
        // differ.
        if (VipLevel != level || NextPay != nextPay) {
            VipLevel = level;
            NextPay = nextPay;
            // Progress arrives as a whole percent, so 45 becomes 0.45.
            Progress = progess / 100.0f;
            

            AppPool.GetController<VipController>().Refresh();
        }
    }

    
    private static List<VipTypeConfig> _vipTypeConfig;
    private static List<VipConfig> _vipConfig;

    public static List<VipTypeConfig> vipTypeConfig{
        get{
            if(_vipTypeConfig == null){
                _vipTypeConfig = ConfigDataPool.Select<VipTypeConfig>();
                // Sorted once, ascending by priority, and kept for later reads.
                _vipTypeConfig.Sort(delegate(VipTypeConfig small, VipTypeConfig big){
                    return (small.priority - big.priority);
                });
            }
            return _vipTypeConfig;
        }    
    }
    
    public static List<VipConfig> vipConfig{
        get{
            if(_vipConfig == null){
                _vipConfig = ConfigDataPool.Select<VipConfig>();                
            }
            return _vipConfig;
        }    
    }
    private static List<VipConfig> _autoSpinNum;
    public static int GetVipAutoSpin{
        get{
            if(_autoSpinNum == null){
                _autoSpinNum = ConfigDataPool.SelectWheel<VipConfig>(q =>q.type == 5);
            }
            // Entries with type 5 are indexed directly by VipLevel, so their list order must
            // follow the levels starting at 0.
            return (int)_autoSpinNum[VipLevel].award;
        }    
    }  
}
