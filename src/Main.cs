/*
 * Sets up the app once at startup, in this order: device id lookup, edition and screen settings,
 * asset configuration, analytics and push services, the MainUI object, every controller, the
 * version check object and cached data. GetDeveicId calls the Android activity's getMyDeviceId
 * method. getMyDeviceId(string) stores a received id in AppPool.DeviceId and falls back to Unity's
 * device identifier when the id is empty. DebugSystemInfo only logs hardware details to the
 * on-screen debug output.
 */
using System;
using UnityEngine;
using JPush;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Nuof1Tools;
using System.Xml.Serialization;

public class Main : StartUp
{
    private VersionCheck versionCheck;

    public GoogleAnalyticsV4 gav4;

    protected override void initilize()
    {
        // 号机动态加载
        GetDeveicId();

        Settings.EDITION = PublishStatu.Developer;


        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        //加载资源配置表
        LoadAsset.Initilize(GameSettings.AssetURL);

        // Google Service
        GooglePlayHelper.Initilize();
        GoogleAnalyticsHelper.Initilize(gav4, GameSettings.Version);

        // JPush功能点初始化
        JPushBinding.initJPush(gameObject.name,string.Empty);

        GameObject mainUIGo = new GameObject("MainUI");
        mainUIGo.AddComponent<MainUIWidget>();


        // 创建控制器
        AppPool.RegisterController<VersionCheckController>();
        AppPool.RegisterController<SceneResLoadController>();
        AppPool.RegisterController<LoginController>();
        AppPool.RegisterController<LobbyController>();
        AppPool.RegisterController<OneThemeController>();
        AppPool.RegisterController<SmallGameController>();
        AppPool.RegisterController<SystemController>();
        AppPool.RegisterController<RoleMainController>();
        AppPool.RegisterController<ActivityController>();
        AppPool.RegisterController<WindowsController>();
        AppPool.RegisterController<ShopController>();
        AppPool.RegisterController<VipController>();
        AppPool.RegisterController<CommUIController>();
        AppPool.RegisterController<MaryGameController>();

        // 版本检查
        GameObject versionCheckGo = new GameObject("Version");
        versionCheck = versionCheckGo.AddComponent<VersionCheck>();

        // 缓存数据加载
        CacheData.Load();
    }

    /// <summary>
    /// 查询运行设备资料
    /// </summary>
    private void DebugSystemInfo()
    {
        // Switches debug logging to the on-screen display before listing the device details.
        Debuger.IsScreen = true;
        Debuger.Log("SystemInfo.deviceModel:" + SystemInfo.deviceModel);
        Debuger.Log("SystemInfo.deviceName:" + SystemInfo.deviceName);
        Debuger.Log("SystemInfo.deviceUniqueIdentifier:" + SystemInfo.deviceUniqueIdentifier);
        Debuger.Log("SystemInfo.graphicsDeviceID:" + SystemInfo.graphicsDeviceID);
        Debuger.Log("SystemInfo.graphicsDeviceName:" + SystemInfo.graphicsDeviceName);
        Debuger.Log("SystemInfo.graphicsDeviceVendorID:" + SystemInfo.graphicsDeviceVendorID);
        Debuger.Log("SystemInfo.graphicsDeviceVendor:" + SystemInfo.graphicsDeviceVendor);
        Debuger.Log("SystemInfo.graphicsMemorySize:" + SystemInfo.graphicsMemorySize);
        Debuger.Log("SystemInfo.graphicsShaderLevel:" + SystemInfo.graphicsShaderLevel);
        Debuger.Log("SystemInfo.processorCount:" + SystemInfo.processorCount);
        Debuger.Log("SystemInfo.supportsImageEffects:" + SystemInfo.supportsImageEffects);
        Debuger.Log("SystemInfo.supportsShadows:" + SystemInfo.supportsShadows);
        Debuger.Log("SystemInfo.systemMemorySize:" + SystemInfo.systemMemorySize);
    }

    private void GetDeveicId()
    {
        print(SystemInfo.deviceUniqueIdentifier);
        // The using blocks dispose both Java references once the call returns. This path needs an
        // Android player whose currentActivity provides getMyDeviceId.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("getMyDeviceId");
            }
        }
    }

    private void getMyDeviceId(string str)
    {
        // An empty id falls back to SystemInfo.deviceUniqueIdentifier. Any other value, null
        // included, is stored as given.
        if (str == string.Empty)
        {
            str = SystemInfo.deviceUniqueIdentifier;
        }
        AppPool.DeviceId = str;
    }
}
