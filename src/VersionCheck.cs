/*
 * Runs the version check that comes before login. OnAwake subscribes to the version-info,
 * server-time and language-change events. Start shows the load frame and, with checking on, sends
 * a VersionServerTime_1003 request. serverTime, run on the AppVersionServerTime event, sends the
 * Version_1001 request, and versoinCheckInfo handles the AppVersionCheckInfo event that carries a
 * VersionResponse_1001. It offers an update when the client version differs, and openCheck either
 * quits on a failed status or stores the returned URLs and resource version before going to the
 * login scene.
 */
using System;
using UnityEngine;

[AddComponentMenu("Game/Level/Version")]
public class VersionCheck : LevelWidget
{
    SceneResLoadFrame loadFrame;

	protected override void OnAwake ()
	{
		base.OnAwake();

		AppPool.AddListener("AppVersionCheckInfo",versoinCheckInfo);
		AppPool.AddListener ("AppVersionServerTime", serverTime);
        AppPool.AddListener("Event_LangChoose_Change", changeLang);
	}

	void Start()
	{
		/// 开启Google统计
		GoogleAnalyticsHelper.StartSession ();
		GoogleAnalyticsHelper.LogScreen ("版本檢測");
        loadFrame = UIFrameUtil.GetFrame<SceneResLoadFrame>(FrameID.SceneResLoad);
        loadFrame.Active(false);
        //如果有开启版本检测
        if (GameSettings.IsVersionCheck)
		{
            loadFrame.ChangeProgressText(AppPool.Lang.Res_Version);
            //更新URL值
            AppPool.HttpGameAction.SentToVersionCheck<object>(WebProtocol.VersionServerTime_1003, null, 999);
		}
		else
		{
			//设置资源版本
            GameSettings.WebUpdateAllRes = GameSettings.WebUpdateAllResCode.ToString();
            // Without a server check, the resource version is just the local WebUpdateAllResCode.
            GoLogin();
		}
        // Runs in both branches, so the language chooser exists while the check is pending.
        LangChoose.Initilize();
    }

    private void changeLang(TriggerEventArgs args)
    {
        // Updates the text only while this level is current and the frame is shown.
        if(loadFrame != null && loadFrame.Actived && AppPool.CurrentLevel == this) 
            loadFrame.ChangeProgressText(AppPool.Lang.Res_Version);
    }


    /// <summary>
    /// v1.0 版本检测与重新链接
    /// </summary>
    public override void Refresh()
    {
        // Refresh reruns the whole of Start, including the analytics session and the first
        // request.
        Start();
    }

    /// <summary>
    /// V1.1 版本检测与重新链接
    /// </summary>
    /// <param name="args"></param>
    void serverTime(TriggerEventArgs args)
    {
        VersionRequest_1001 request = new VersionRequest_1001();
        request.os = CommonFunc.GetOSType();
        request.mac = CommonFunc.GetMacAddress();
        AppPool.HttpGameAction.SentToVersionCheck<VersionRequest_1001>(WebProtocol.Version_1001, request, 999);      
    }

    /// <summary>
    /// V1.1 版本检测与重新链接
    /// </summary>
    /// <param name="args"></param>
    void versoinCheckInfo(TriggerEventArgs args)
    {
        VersionResponse_1001 data = args.GetData<VersionResponse_1001>();
        if (data.clientVersion != GameSettings.ClientVersion)
        {
            // A forced update offers only the confirm action, which opens the update URL and
            // quits. An optional update adds a cancel action that continues with openCheck.
            if(data.is_enforce_update)
            {
                Confirm.Show(AppPool.Lang.Res_Version_EnforceUpdate, new EventDelegate(() =>
                {
                    CommonFunc.OpenURL(data.updateUrl, FrameID.Begin);
                    AppPool.GetController<SystemController>().QuitGame();
                }), null, true, UIWidget.Pivot.Left);
            }
            else
            {
                Confirm.Show(AppPool.Lang.Res_Version_Update, new EventDelegate(() =>
                {
                    CommonFunc.OpenURL(data.updateUrl, FrameID.Begin);
                    AppPool.GetController<SystemController>().QuitGame();
                }), new EventDelegate(() => { openCheck(data);  }), true, UIWidget.Pivot.Left, true);
            }
        }
        else
            openCheck(data);
    }

    private void openCheck(VersionResponse_1001 data)
    {
        // A false status shows the server's description, and confirming it quits the game.
        if(!data.status)
        {
            Confirm.Show(data.description, new EventDelegate(() =>
            {
                AppPool.GetController<SystemController>().QuitGame();
            }), null, true, UIWidget.Pivot.Left); 
        }
        else
        {
            // Only the first server line entry receives the returned URLs.
            GameSettings.ServerLineConfig[0].PlatformVerifyURL = data.verifyUrl;
            GameSettings.ServerLineConfig[0].GeameWebServerURL = data.requestUrl;
            GameSettings.ServerLineConfig[0].WebScocketURL = data.notifyUrl;
            // Packs the server resource version above the local code: resourceVersion 3 with code
            // 25 gives 3 × 10000 + 25 = 30025.
            GameSettings.WebUpdateAllRes = (data.resourceVersion * 10000 + GameSettings.WebUpdateAllResCode).ToString();
            GoLogin();
        } 
    }

    private void GoLogin()
    {
        // Sets the static LevelWidget flag before the scene change.
        LevelWidget.hasVersionChecked = true;
        GotoScene("GameLogin", LoadType.BuiltIn);
    }

    void Update()
    {
        // While Confirm reports loading, its progress is copied to the load frame every frame.
        if(Confirm.isLoading)
        {
            loadFrame.ChangeProgressValue(Confirm.loadProgress);
        }
    }
}
