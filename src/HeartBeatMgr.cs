/*
 * Keeps the server connection alive by sending a role-identified heartbeat every 30 seconds from
 * Update. It advances the cached server clock by the time the app spent paused, and mutes audio
 * while the app lacks focus.
 */
using UnityEngine;
using System;

/// <summary>
/// 心跳管理器
/// </summary>
public class HeartBeatMgr : MonoBehaviour
{
    HeartBeatRequest_6008 data;

    void Start()
    {
        data = new HeartBeatRequest_6008()
        {
            roleName = AppPool.GData.RoleName,
            roleId = AppPool.GData.RoleId
        };

        //立即更新本地接受心跳时间为就程序启动时间
        AppPool.LastReceiveHeartBeatTime = AppPool.ServerUTCTime;
    }

    //发送心跳倒计时
    float interval = 1000;

    void Update()
    {
        interval += Time.deltaTime;

        // interval starts at 1000 and is set back to 1000 on resume, so a heartbeat goes out on
        // the first frame and right after a pause, then every 30 seconds.
        if (interval >= 30f)
        {
            interval = 0;

            AppPool.WSGameAction.Send(WebProtocol.HeartBeat_6008, data);
        }
    }

    #region 游戏暂停时关闭长连接

    bool isPause;//游戏是否暂停
    DateTime pauseTime;

    void OnEnable()
    {
        isPause = false;
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            pauseTime = DateTime.Now;
            isPause = true;
        }
        else if (isPause)
        {
            isPause = false;

            double pausedSeconds = (DateTime.Now - pauseTime).TotalSeconds;

            if (pausedSeconds > 0)
            {
                // Paused time is truncated to whole seconds; for example, 12.7 s advances the
                // clock by 12.
                AppPool.UpdateServerUTCTime(AppPool.ServerUTCTime + (int)pausedSeconds);

                // A pause longer than 580 seconds closes the socket and announces it, but only in
                // the Lobby scene.
                if (pausedSeconds > 580 && Application.loadedLevelName == "Lobby")
                {
                    AppPool.WSGameAction.Close();
                    AppPool.Dispatch("WEBSOCKET_CLOSED", EScoketCloseType.Close);
                }

                interval = 1000;
            }
        }
    }

    #endregion

    void OnApplicationFocus(bool focus)
    {
        if (!focus)
        {
            AudioHelper.AudioToggle(false);
        }
        else
        {
            AudioHelper.AudioToggle(CacheData.Data.OnAudio);
        }
    }
}
