/*
 * Loads one asset through a coroutine on AppThread. A bundle LoadAsset already holds is used after
 * one frame. Otherwise the bundle is downloaded from LoadAsset.GetURL, with progress and close-UI
 * events, and registered through LoadAsset.AddBundle. The result goes to onLoaded or onError. With
 * no onError, the error is logged and one of two RESOURCE message events is raised. Load starts at
 * most once per instance.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// 从资源服务器(GameSettings.AssetURL)加载AssetBundle path, 取出其中名为assetName的资源(为空时取整个包),
/// 在帧循环中回调. 下载过程派发RESOURCE_*事件.
/// </summary>
public class AssetObject
{
    public string path;
    public string assetName;
    public UnityEngine.Object asset;
    public string error;

    Action<AssetObject> _onLoaded;
    Action<AssetObject> _onError;
    WWW _www;
    bool _started;
    bool _done;
    /// <summary>
    /// Static, so every instance shares it and the mobile-data prompt is raised at most once per
    /// run.
    /// </summary>
    static bool _prompted;

    public AssetObject(string path, string assetName, Action<AssetObject> onLoaded, Action<AssetObject> onError = null, bool loadNow = true)
    {
        this.path = path;
        this.assetName = assetName;
        _onLoaded = onLoaded;
        _onError = onError;
        if (loadNow)
        {
            Load();
        }
    }

    /// <summary>
    /// 加载进度 0..1
    /// </summary>
    public float Progress
    {
        get
        {
            // Once loading finishes, progress reads 1, whether the load came from cache, succeeded
            // or failed.
            if (_done) return 1f;
            return _www != null ? _www.progress : 0f;
        }
    }

    public void Load()
    {
        if (_started)
        {
            return;
        }
        _started = true;
        AppThread.AppStartCoroutine(load());
    }

    IEnumerator load()
    {
        AssetBundle bundle = LoadAsset.GetBundle(path);
        bool canRetry = false;
        if (bundle == null)
        {
            if (!_prompted && Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                // 非WiFi网络下载前提示一次
                _prompted = true;
                AppPool.Dispatch("RESOURCE_PROMPTMESSAGE", AppPool.Lang.Res_Loading, (int)Application.internetReachability);
            }
            // 提示确认前不下载
            while (_prompted && UIFrameUtil.GetFrame<DownloadPromptFrame>(FrameID.DownloadPrompt).Actived) yield return null;
            // Reached only after the prompt frame closes, so nothing downloads while the user is
            // still deciding.
            _www = new WWW(LoadAsset.GetURL(path));
            AppPool.Dispatch("RESOURCE_DOWNLOADPROGRESSINFO", AppPool.Lang.Res_Loading, 0f);
            while (!_www.isDone)
            {
                AppPool.Dispatch("RESOURCE_DOWNLOADPROGRESSVALUE", _www.progress);
                yield return null;
            }
            error = _www.error;
            // An error with no response headers counts as retryable; an error the server answered
            // with headers does not.
            canRetry = !string.IsNullOrEmpty(error) && _www.responseHeaders.Count == 0;
            if (string.IsNullOrEmpty(error))
            {
                bundle = _www.assetBundle;
                // A successful download that isn't an AssetBundle becomes an error; otherwise
                // AddBundle's returned bundle is the one used.
                if (bundle == null)
                {
                    error = "Not an AssetBundle: " + path;
                }
                else
                {
                    bundle = LoadAsset.AddBundle(path, bundle);
                }
            }
            AppPool.Dispatch("RESOURCE_DOWNLOADPROGRESSVALUE", 1f);
            AppPool.Dispatch("RESOURCE_CLOSEDOWNLOADUI");
        }
        else
        {
            // The cached path still waits one frame, so callbacks never run inside the
            // constructor's Load call.
            yield return null;
        }

        if (bundle != null)
        {
            // An empty assetName yields the bundle itself as the asset.
            asset = string.IsNullOrEmpty(assetName) ? bundle : bundle.LoadAsset(assetName);
            if (asset == null)
            {
                error = "Asset " + assetName + " not found in " + path;
            }
        }
        // Set before the callbacks, so Progress reads 1 inside them.
        _done = true;

        if (string.IsNullOrEmpty(error))
        {
            if (_onLoaded != null) _onLoaded(this);
        }
        else if (_onError != null)
        {
            _onError(this);
        }
        else
        {
            Debug.LogError("AssetObject " + path + ": " + error);
            if (canRetry)
            {
                // 网络错误或超时: 可重试
                AppPool.Dispatch("RESOURCE_MESSAGE", AppPool.Lang.Res_LoadError);
            }
            else
            {
                AppPool.Dispatch("RESOURCE_ERRORMESSAGE", error);
            }
        }
    }
}
