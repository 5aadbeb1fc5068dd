using UnityEngine;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// load resources from disk, www, server directly.
/// </summary>
public static class Loader
{
    //if the loader is initilziaed
    static bool _initilized = false;

    /// <summary>
    /// Loader root node
    /// </summary>
    public static LoaderRoot Root = null;
    
    /// <summary>
    /// Loader object cache
    /// </summary>
    public static LoaderObjectCache Cache = null;
    
    /// <summary>
    /// prefab dependencies
    /// </summary>
    static Dictionary<string, List<string>> _dependencies = null;

    static LoaderManager _loaderManager;
    static DecompressionManager _decompressionManager;
    public static float DisposeTimer = 3f;
    public static float PollTimer = 3f;
    static float _clearTimerTick = 0f;
    public static bool LogEnable = false;

    /// <summary>
    /// If the unused taxture will be removed from pacakge automatically
    /// </summary>
    public static bool UnloadAssetImmediately = true;

    /// <summary>
    /// Initilize loader
    /// </summary>
    public static void Initilize()
    {
        if (_initilized)
        {
            return;
        }

        _initilized = true;
        _clearTimerTick = 0f;

        GameObject go = new GameObject("Loader");
        Root = go.AddComponent<LoaderRoot>();
        GameObject.DontDestroyOnLoad(go);

        Cache = new LoaderObjectCache();
        _dependencies = new Dictionary<string, List<string>>();
        _loaderManager = new LoaderManager();
        _decompressionManager = new DecompressionManager();
    }

    /// <summary>
    /// load binary array
    /// </summary>
    /// <param name="id"></param>
    /// <param name="resPath"></param>
    /// <param name="bundleName"></param>
    /// <param name="callback"></param>
    /// <param name="isAsync"></param>
    /// <param name="isBuildin"></param>
    /// <returns></returns>
    public static string LoadBytes(string id, string resPath, string bundleName, BytesCallback callback, bool isAsync = true, bool isBuildin = true)
    {
        return LoadResource(id, LoadObjectType.Bytes, resPath, bundleName, callback, isAsync, isBuildin);
    }

    /// <summary>
    /// load text from resource path
    /// </summary>
    /// <param name="id"></param>
    /// <param name="resPath"></param>  
    /// <param name="bundleName"></param>
    /// <param name="callback"></param>
    /// <param name="isAsync"></param>
    /// <param name="isBuildin"></param>
    /// <returns></returns>
    public static string LoadText(string id, string resPath, string bundleName, TextCallback callback, bool isAsync = true, bool isBuildin = true)
    {
        return LoadResource(id, LoadObjectType.Text, resPath, bundleName, callback, isAsync, isBuildin);
    }

    /// <summary>
    /// load game object from resource path
    /// </summary>
    /// <param name="id"></param> 
    /// <param name="resPath"></param>
    /// <param name="bundleName"></param>
    /// <param name="callback"></param>
    /// <param name="isAsync"></param>
    /// <param name="isBuildin"></param>
    /// <returns></returns>
    public static string LoadGameObject(string id, string resPath, string bundleName, GameObjectCallback callback, bool isAsync = true, bool isBuildin = true)
    {
        return LoadResource(id, LoadObjectType.GameObject, resPath, bundleName, callback, isAsync, isBuildin);
    }

    /// <summary>
    /// load animation from resource path
    /// </summary>
    /// <param name="id"></param>
    /// <param name="resPath"></param>
    /// <param name="bundleName"></param>
    /// <param name="callback"></param>
    /// <param name="isAsync"></param>
    /// <param name="isBuildin"></param>
    /// <returns></returns>
    public static string LoadAnimation(string id, string resPath, string bundleName, AnimationCallback callback, bool isAsync = true, bool isBuildin = true)
    {
        return LoadResource(id, LoadObjectType.Animation, resPath, bundleName, callback, isAsync, isBuildin);
    }

    /// <summary>
    /// load audio from resource path
    /// </summary>
    /// <param name="id"></param>
    /// <param name="resPath"></param>
    /// <param name="bundleName"></param>
    /// <param name="callback"></param>
    /// <param name="isAsync"></param>
    /// <param name="isBuildin"></param>
    /// <returns></returns>
    public static string LoadAudio(string id, string resPath, string bundleName, AudioCallback callback, bool isAsync = true, bool isBuildin = true)
    {
        return LoadResource(id, LoadObjectType.Audio, resPath, bundleName, callback, isAsync, isBuildin);
    }

    /// <summary>
    /// load texture from resource path
    /// </summary>
    /// <param name="id"></param>
    /// <param name="resPath"></param>
    /// <param name="bundleName"></param>
    /// <param name="callback"></param>
    /// <param name="isAsync"></param>
    /// <param name="isBuildin"></param>
    /// <returns></returns>
    public static string LoadTexture(string id, string resPath, string bundleName, TextureCallback callback, bool isAsync = true, bool isBuildin = true)
    {
        return LoadResource(id, LoadObjectType.Texture, resPath, bundleName, callback, isAsync, isBuildin);
    }

    public static string LoadAnimatorController(string id, string resPath, string bundleName, AnimatorControllerCallBack callback, bool isAsync = true, bool isBuildin = true)
    {
        return LoadResource(id, LoadObjectType.Animator, resPath, bundleName, callback, isAsync, isBuildin);
    }

    /// <summary>
    /// load general resource
    /// </summary>
    /// <param name="id"></param>
    /// <param name="resPath"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public static string LoadGeneral(string id, string resPath, GeneralCallBack callback)
    {
        return LoadResource(id, LoadObjectType.General, resPath, string.Empty, callback, false, false);
    }

    /// <summary>
    /// load resource
    /// </summary>
    /// <param name="type"></param>
    /// <param name="resPath"></param>
    static string LoadResource(string id, LoadObjectType type, string resPath, string bundleName, System.Delegate callback, bool isAsync, bool isBuildin)
    {
        if (!_initilized)
        {
            Initilize();
        }

        LoaderObject loadObject = Cache.GetObject(id);
        string requestID = string.Empty;
        if (loadObject != null)
        {
            if (loadObject.Status == LoadStatus.Loading
                || loadObject.Status == LoadStatus.Decompression)
            {
                requestID = Cache.AddCallbackToResourceObject(id, callback);
            }
            else if (loadObject.Status == LoadStatus.Complete)
            {
                requestID = Cache.AddCallbackToResourceObject(id, callback);
                loadObject.InvokeCallback();
            }
            else
            {
                if (loadObject.Status == LoadStatus.Invalid)
                {
                    Debug.LogError("loadObject Invalid");
                }
                else
                {
                    Debug.LogError("unkowon error");
                }
            }
        }
        else
        {
            loadObject = new LoaderObject(type, id, resPath, bundleName);
            loadObject.IsAsync = isAsync;
            loadObject.IsBuildIn = isBuildin;
            Cache.AddObject(loadObject);
            requestID = Cache.AddCallbackToResourceObject(id, callback);

            _loaderManager.LoadResource(loadObject, resPath);
        }

        return requestID;
    }

    /// <summary>
    /// Cancel load resource
    /// </summary>
    /// <param name="type"></param>
    /// <param name="resPath"></param>
    /// <param name="requestID"></param>
    public static void CancelReqResource(string id, string requestID)
    {
        Cache.RemoveCallbackFromResourceObject(id, requestID);
    }

    public static bool CheakReqResource(string id, string requestID)
    {
        if (!Cache.Objects.ContainsKey(id))
        {
            return false;
        }

        return Cache.Objects[id].HasCallBack(requestID);
    }

    /// <summary>
    /// load resource complete
    /// </summary>
    /// <param name="loadPath"></param>
    /// <param name="resObj"></param>
    public static void OnLoadedComplete(LoaderTask task, bool isScuess)
    {
        LoaderObject resObj = task.Obj;
        switch (resObj.LoadType)
        {
            case LoadObjectType.GameObject:
            case LoadObjectType.Texture:
            case LoadObjectType.Audio:
            case LoadObjectType.Animation:
            case LoadObjectType.Mesh:
            case LoadObjectType.Animator:
            case LoadObjectType.General:
                if (resObj.IsBuildIn)//builtIn 
                {
                    Cache.OnHandlerComplete(resObj.ID, task.Asset);
                }
                else if (isScuess)
                {
                    resObj.Asset = task.LoadedWWW.assetBundle;
                    _decompressionManager.DeCompress(resObj);
                }
                else
                {
                    OnDecompressionComplete(task.Obj.ID, null);
                }
                break;
            case LoadObjectType.Text:
                if (resObj.IsBuildIn)
                {
                    resObj.ResText = task.Asset != null ? ((TextAsset)task.Asset).text : string.Empty;
                }
                else
                {
                    Debug.Log("load = " + System.Text.Encoding.UTF8.GetString(task.LoadedWWW.bytes, 0, task.LoadedWWW.bytes.Length));
                    if (isScuess)
                    {
                        resObj.ResText = System.Text.Encoding.UTF8.GetString(task.LoadedWWW.bytes, 0, task.LoadedWWW.bytes.Length);
                    }
                    else
                    {
                        resObj.ResText = string.Empty;
                    }
                }
                resObj.Status = LoadStatus.Complete;
                resObj.InvokeCallback();
                break;
            case LoadObjectType.Bytes:
                if (resObj.IsBuildIn)
                {
                    resObj.ResBytes = task.Asset != null ? ((TextAsset)task.Asset).bytes : new byte[0];
                }
                else
                {
                    if (isScuess)
                    {
                        resObj.ResBytes = task.LoadedWWW.bytes;
                    }
                    else
                    {
                        resObj.ResBytes = new byte[0];
                    }
                }
                resObj.Status = LoadStatus.Complete;
                resObj.InvokeCallback();
                break;
        }
    }

    public static void OnDecompressionComplete(string id, UnityEngine.Object asset)
    {
        Cache.OnHandlerComplete(id, asset);
    }

    /// <summary>
    /// Clear unused resource immediately, just force to release one time
    /// </summary>        
    public static void ClearUnusedResourceImmediately()
    {
        _clearTimerTick = Time.time;
        Cache.ClearUnUsedResouce(true);
    }

    /// <summary>
    /// add a record, mark the GameObject is loaded by path name
    /// </summary>
    /// <param name="id"></param>
    /// <param name="dependencyID"></param>
    public static void RecordDpendencies(string id, string dependency)
    {
        if (!_dependencies.ContainsKey(id))
        {
            _dependencies[id] = new List<string>();
        }

        if (!_dependencies[id].Contains(dependency))
        {
            _dependencies[id].Add(dependency);
        }
    }

    /// <summary>
    /// prefab will add refCount
    /// </summary>
    /// <param name="id"></param>
    public static void Get(string id)
    {
        if (_dependencies.ContainsKey(id))
        {
            List<string> dependenceids = _dependencies[id];
            for (int i = 0; i < dependenceids.Count; ++i)
            {
                addRef(dependenceids[i]);
            }
        }
        else
        {
            addRef(id);
        }
    }

    static void addRef(string id)
    {
        LoaderObject loader = Cache.GetObject(id);
        if (loader != null)
        {
            loader.AddRef();
        }
    }

    public static void Return(string id)
    {
        if (_dependencies.ContainsKey(id))
        {
            List<string> dependenceids = _dependencies[id];
            for (int i = 0; i < dependenceids.Count; ++i)
            {
                cutRef(dependenceids[i]);
            }

            LoaderObject loader = Cache.GetObject(id);
            if (loader != null && loader.RefCount == 0)
            {
                _dependencies.Remove(id);
            }
        }
        else
        {
            cutRef(id);
        }
    }

    static void cutRef(string id)
    {
        LoaderObject loader = Cache.GetObject(id);
        if (loader != null)
        {
            loader.CutRef();
        }
    }

    public static void Log()
    {
        Cache.Log();
    }

    /// <summary>
    /// clear unused resource
    /// </summary>
    public static void Update(float tick)
    {
        if (Time.time - _clearTimerTick > PollTimer)
        {
            _clearTimerTick = Time.time;
            Cache.ClearUnUsedResouce(false);
        }
    }
}
