/*
 * Static hub for the Game controllers, one event Trigger, the language and player data, and the
 * game actions. Server time is the last synced UTC second count plus the real time elapsed since
 * that sync. UpdateUserData copies a user payload into GData, MData and the wheel, VIP and
 * piggy-bank pools. For spin results it also drives the lobby experience bar.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 应用中心: 控制器, 玩家数据, 网络, 事件, 服务器时间
/// </summary>
public static class AppPool
{
    private static Game _game = new Game(Settings.AppName);

    private static LibCore.Trigger _trigger = new LibCore.Trigger();

    public static Lang Lang = new Lang();
    public static GameData GData = new GameData();
    public static MoneyData MData = new MoneyData();

    public static HttpGameAction HttpGameAction = new HttpGameAction();
    public static WSGameAction WSGameAction = new WSGameAction();

    public static string DeviceId = string.Empty;
    public static LevelWidget CurrentLevel;

    /// <summary>
    /// 5003为刷新数据而请求(非登录)
    /// </summary>
    public static bool isUpdateUserData = false;

    public static int LastReceiveHeartBeatTime;

    #region 控制器
    public static void RegisterController<T>() where T : AbsController
    {
        _game.RegisterController<T>();
    }

    public static T GetController<T>() where T : AbsController
    {
        return _game.GetController<T>();
    }
    #endregion

    #region 事件
    /// <summary>
    /// 添加监听, isOnly为true时同一处理方法只登记一次
    /// </summary>
    public static void AddListener(string name, Action<TriggerEventArgs> handler, bool isOnly = false)
    {
        _trigger.AddListener(name, handler, isOnly);
    }

    public static void RemoveListener(string name, Action<TriggerEventArgs> handler)
    {
        _trigger.RemoveListener(name, handler);
    }

    public static void Dispatch(string name, params object[] args)
    {
        // Packs all args into one TriggerEventArgs for the listeners.
        _trigger.Dispatch(name, new TriggerEventArgs(args));
    }
    #endregion

    #region 服务器时间
    private static int _serverUTCTime = 0;
    private static float _syncRealTime = 0;

    /// <summary>
    /// 服务器UTC时间(秒), 同步前为本机时间
    /// </summary>
    public static int ServerUTCTime
    {
        get
        {
            // A value of 0 means no sync has happened yet, so the device's UTC clock is used.
            if (_serverUTCTime == 0)
                return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            // Synced at 1000 when real time was 50: at real time 62.7 this gives 1000 + 12 = 1012,
            // since the cast truncates.
            return _serverUTCTime + (int)(Time.realtimeSinceStartup - _syncRealTime);
        }
    }

    /// <summary>
    /// 服务器时间(本地时区)
    /// </summary>
    public static DateTime ServerTime
    {
        get { return ServerUTCTime.Utc2DateTime(); }
    }

    public static void UpdateServerUTCTime(int utcTime)
    {
        _serverUTCTime = utcTime;
        // Records the moment of sync so that elapsed real time can be added on each read.
        _syncRealTime = Time.realtimeSinceStartup;
    }
    #endregion

    /// <summary>
    /// 更新玩家数据(5003, 5402, 5008/7002的user)
    /// </summary>
    /// <param name="isSpin">来自转动结果, 经验条以动画更新</param>
    public static void UpdateUserData(UserDataResponse_5003 user, bool isSpin = false)
    {
        // Taken before Level is overwritten, so a level-up can be detected at the end.
        int oldLevel = GData.Level;

        MData.Gold1 = user.gold;
        MData.Gold2 = user.diamond;

        GData.Free = user.free;
        GData.ExpPercent = user.expPercent;
        GData.isTestStatus = user.isTestStatus;
        GData.isOpenStatus = user.isOpenStatus;
        GData.isHeap = user.isHeap;
        GData.isEmail = user.isEmail;
        GData.isAchievement = user.isAchievement;
        GData.Level = user.level;

        WheelDataPool.LeftNum = user.zzl;
        WheelDataPool.FreeNum = user.rotaryCount;
        WheelDataPool.UpdateDiamondVaue(user.zslPro, user.zsl);
        VipDataPool.UpdateVipData(user.vipLevel, user.vipUpPro, user.vipNextExp);
        BuyMoneyDataPool.PiggyBankeState = user.heapBreak;

        if (isSpin)
        {
            // expPercent is divided by 100, so 45 becomes 0.45; the flag is true when the new
            // level is above the old one.
            GetController<LobbyController>().UpdateExpBar(user.expPercent / 100f, GData.Level > oldLevel);
        }
    }
}
