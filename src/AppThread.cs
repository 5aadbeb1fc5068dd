/*
 * Keeps one persistent AppThread object that runs coroutines for static code; AppStartCoroutine
 * creates it on first use. Each frame it compares the server-time hour with the hour last seen.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 常驻对象: 为静态代码运行协程, 整点派发"Comm_SystmeHourUpdate"
/// </summary>
public class AppThread : BaseWidget
{
    private static AppThread _instance;

    private int _lastHour = -1;

    /// <summary>
    /// 初始化(可重复调用)
    /// </summary>
    public static void AppInit()
    {
        if (_instance != null)
            return;

        GameObject go = new GameObject("AppThread");
        DontDestroyOnLoad(go);
        _instance = go.AddComponent<AppThread>();
    }

    public static Coroutine AppStartCoroutine(IEnumerator routine)
    {
        AppInit();
        return _instance.StartCoroutine(routine);
    }

    public static void Clear()
    {
        if (_instance != null)
        {
            _instance.StopAllCoroutines();
            Destroy(_instance.gameObject);
            _instance = null;
        }
    }

    void Update()
    {
        int hour = AppPool.ServerTime.Hour;
        // -1 skips the first frame, so no hour event fires at startup.
        if (_lastHour != -1 && _lastHour != hour)
        {
            AppPool.Dispatch("Comm_SystmeHourUpdate");
        }
        _lastHour = hour;
    }
}
