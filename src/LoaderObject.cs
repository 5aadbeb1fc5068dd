/*
 * Tracks one cached resource for the loader: its id, type, paths, load status, downloaded bundle,
 * loaded object, text or bytes, reference count and pending callbacks. A caller registers a
 * delegate with AddCallback and receives a request id that can cancel it. When loading ends,
 * InvokeCallback casts each delegate to the signature matching LoadType and calls it once with the
 * id and the result. AddRef and CutRef count users, and UnusedTime records when that count last
 * reached zero so the cache can age idle entries.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loader缓存中的一个资源, 保存等待的回调与引用计数
/// </summary>
public class LoaderObject
{
    /// <summary>
    /// A static counter shared by every instance, so request ids are unique across resources. If it
    /// is the third request overall for id "ui/a", the request id is "ui/a#3".
    /// </summary>
    static int _requestIndex = 0;

    List<KeyValuePair<string, System.Delegate>> _callbacks = new List<KeyValuePair<string, System.Delegate>>();
    int _refCount = 0;

    public LoaderObject(LoadObjectType type, string id, string resPath, string bundleName)
    {
        LoadType = type;
        ID = id;
        ResPath = resPath;
        BundleName = bundleName;
        Status = LoadStatus.Loading;
        // Creation time also counts as the start of idleness, so an object that is never
        // referenced still ages toward eviction.
        UnusedTime = Time.time;
    }

    public string ID { get; private set; }
    public LoadObjectType LoadType { get; private set; }
    public string ResPath { get; private set; }
    public string BundleName { get; private set; }
    public LoadStatus Status { get; set; }
    public bool IsAsync { get; set; }
    public bool IsBuildIn { get; set; }

    /// <summary>
    /// 下载的AssetBundle (解压前)
    /// </summary>
    public AssetBundle Asset { get; set; }

    /// <summary>
    /// 加载完成的资源
    /// </summary>
    public UnityEngine.Object Resource { get; set; }
    public string ResText { get; set; }
    public byte[] ResBytes { get; set; }

    /// <summary>
    /// 引用计数降到0的时间
    /// </summary>
    public float UnusedTime { get; private set; }

    public int RefCount
    {
        get { return _refCount; }
    }

    public string AddCallback(System.Delegate callback)
    {
        string requestID = ID + "#" + (++_requestIndex);
        _callbacks.Add(new KeyValuePair<string, System.Delegate>(requestID, callback));
        return requestID;
    }

    public void RemoveCallback(string requestID)
    {
        // Removes every entry with this request id and does nothing when none matches, so
        // cancelling twice does no harm.
        _callbacks.RemoveAll(c => c.Key == requestID);
    }

    public bool HasCallBack(string requestID)
    {
        return _callbacks.Exists(c => c.Key == requestID);
    }

    public int CallbackCount
    {
        get { return _callbacks.Count; }
    }

    /// <summary>
    /// 调用并清空等待的回调, 每个回调只调用一次
    /// </summary>
    public void InvokeCallback()
    {
        List<KeyValuePair<string, System.Delegate>> callbacks = _callbacks;
        // Swapping in a new list before the loop means callbacks registered during invocation go
        // to the new list and wait for the next InvokeCallback rather than running now. It also
        // keeps the loop's list from changing underneath it.
        _callbacks = new List<KeyValuePair<string, System.Delegate>>();
        for (int i = 0; i < callbacks.Count; i++)
        {
            System.Delegate cb = callbacks[i].Value;
            if (cb == null)
            {
                continue;
            }
            // The delegate must match LoadType. For example, a TextCallback stored on a GameObject
            // load makes this cast throw InvalidCastException.
            switch (LoadType)
            {
                case LoadObjectType.Text:
                    ((TextCallback)cb)(ID, ResText);
                    break;
                case LoadObjectType.Bytes:
                    ((BytesCallback)cb)(ID, ResBytes);
                    break;
                case LoadObjectType.GameObject:
                    ((GameObjectCallback)cb)(ID, Resource as GameObject);
                    break;
                case LoadObjectType.Animation:
                    ((AnimationCallback)cb)(ID, Resource as Animation);
                    break;
                case LoadObjectType.Audio:
                    ((AudioCallback)cb)(ID, Resource as AudioClip);
                    break;
                case LoadObjectType.Texture:
                    ((TextureCallback)cb)(ID, Resource as Texture);
                    break;
                case LoadObjectType.Animator:
                    ((AnimatorControllerCallBack)cb)(ID, Resource as RuntimeAnimatorController);
                    break;
                default:
                    // Mesh and General loads land here and are called late-bound with (ID,
                    // Resource).
                    cb.DynamicInvoke(ID, Resource);
                    break;
            }
        }
    }

    public void AddRef()
    {
        _refCount++;
    }

    public void CutRef()
    {
        // The count never goes below zero, and UnusedTime is set only on the step to zero. Counts
        // 2 then 1 leave it unchanged, 1 then 0 sets it, and a further CutRef at 0 is ignored.
        if (_refCount > 0 && --_refCount == 0)
        {
            UnusedTime = Time.time;
        }
    }
}
