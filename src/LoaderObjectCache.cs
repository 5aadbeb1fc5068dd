/*
 * Keeps LoaderObjects in a dictionary keyed by resource id and forwards callback registration and
 * removal to them. When a load completes it stores the asset, marks the entry Complete or Invalid
 * and fires its callbacks. ClearUnUsedResouce evicts finished entries that have no references or
 * waiting callbacks, unloading any AssetBundle they hold.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loader的资源缓存, 以资源ID为键
/// </summary>
public class LoaderObjectCache
{
    Dictionary<string, LoaderObject> _objects = new Dictionary<string, LoaderObject>();

    public Dictionary<string, LoaderObject> Objects
    {
        get { return _objects; }
    }

    public LoaderObject GetObject(string id)
    {
        LoaderObject obj;
        _objects.TryGetValue(id, out obj);
        return obj;
    }

    public void AddObject(LoaderObject obj)
    {
        // Replaces any entry with the same id, and the replaced object's pending callbacks are no
        // longer reachable through the cache.
        _objects[obj.ID] = obj;
    }

    public string AddCallbackToResourceObject(string id, System.Delegate callback)
    {
        LoaderObject obj = GetObject(id);
        // With no cached object the caller gets an empty request id, and its callback is never
        // stored or invoked.
        return obj == null ? string.Empty : obj.AddCallback(callback);
    }

    public void RemoveCallbackFromResourceObject(string id, string requestID)
    {
        LoaderObject obj = GetObject(id);
        if (obj != null)
        {
            obj.RemoveCallback(requestID);
        }
    }

    /// <summary>
    /// 资源加载(解压)完成, 保存资源并回调; 失败时资源为空, 状态为Invalid
    /// </summary>
    public void OnHandlerComplete(string id, UnityEngine.Object asset)
    {
        LoaderObject obj = GetObject(id);
        if (obj == null)
        {
            return;
        }
        obj.Resource = asset;
        // A null asset still fires the callbacks, with the state set to Invalid and a null result.
        obj.Status = asset != null ? LoadStatus.Complete : LoadStatus.Invalid;
        obj.InvokeCallback();
    }

    /// <summary>
    /// 移除没有引用的资源; force为false时只移除闲置超过Loader.DisposeTimer的资源
    /// </summary>
    public void ClearUnUsedResouce(bool force)
    {
        // Ids are collected first because removing from the dictionary while enumerating its
        // Values would throw.
        List<string> ids = new List<string>();
        foreach (LoaderObject obj in _objects.Values)
        {
            // Entries that are referenced, still awaited by callbacks, or still loading or
            // decompressing are kept even when force is true.
            if (obj.RefCount > 0 || obj.CallbackCount > 0
                || obj.Status == LoadStatus.Loading || obj.Status == LoadStatus.Decompression)
            {
                continue;
            }
            // If DisposeTimer were 30, an entry idle since time 100 would be kept at 130 and
            // removed at 131, since 31 > 30.
            if (force || Time.time - obj.UnusedTime > Loader.DisposeTimer)
            {
                ids.Add(obj.ID);
            }
        }
        for (int i = 0; i < ids.Count; i++)
        {
            LoaderObject obj = _objects[ids[i]];
            if (obj.Asset != null)
            {
                // Unload(false) frees the bundle's data but leaves objects already loaded from it
                // alive.
                obj.Asset.Unload(false);
            }
            _objects.Remove(ids[i]);
        }
    }

    public void Log()
    {
        foreach (LoaderObject obj in _objects.Values)
        {
            Debug.Log(string.Format("Loader: {0} {1} {2} ref={3}", obj.ID, obj.LoadType, obj.Status, obj.RefCount));
        }
    }
}
