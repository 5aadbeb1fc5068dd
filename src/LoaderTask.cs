using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// 加载任务: 内置资源从Resources加载, 其他用WWW下载
/// </summary>
public class LoaderTask : ResourceTask
{
    LoaderManager _manager;
    string _path;
    WWW _www;
    UnityEngine.Object _asset;

    public LoaderTask(LoaderObject obj, LoaderRoot root, string path, LoaderManager manager)
        : base(obj, root)
    {
        _path = path;
        _manager = manager;
    }

    public UnityEngine.Object Asset
    {
        get { return _asset; }
    }

    public WWW LoadedWWW
    {
        get { return _www; }
    }

    public void StartLoad(bool isBuildIn)
    {
        if (isBuildIn)
        {
            if (_obj.IsAsync)
            {
                _root.StartCoroutine(loadBuildInAsync());
            }
            else
            {
                // In the synchronous case OnLoaded runs before StartLoad returns, so the manager
                // must be ready for completion inside this call.
                _asset = Resources.Load(_path, assetType());
                _manager.OnLoaded(this, _asset != null);
            }
        }
        else
        {
            _root.StartCoroutine(loadWWW());
        }
    }

    IEnumerator loadBuildInAsync()
    {
        ResourceRequest request = Resources.LoadAsync(_path, assetType());
        yield return request;
        _asset = request.asset;
        _manager.OnLoaded(this, _asset != null);
    }

    IEnumerator loadWWW()
    {
        // Relative paths get the asset server prefix, and full URLs are used unchanged.
        _www = new WWW(LoadAsset.GetURL(_path));
        yield return _www;
        // The WWW is not disposed here, so its data stays readable through LoadedWWW after
        // OnLoaded.
        _manager.OnLoaded(this, string.IsNullOrEmpty(_www.error));
    }

    /// <summary>
    /// Maps the load type to the type Resources should return: Text and Bytes both load as
    /// TextAsset, and General and any other type load as Object.
    /// </summary>
    Type assetType()
    {
        switch (_obj.LoadType)
        {
            case LoadObjectType.Text:
            case LoadObjectType.Bytes:
                return typeof(TextAsset);
            case LoadObjectType.GameObject:
                return typeof(GameObject);
            case LoadObjectType.Animation:
                return typeof(Animation);
            case LoadObjectType.Audio:
                return typeof(AudioClip);
            case LoadObjectType.Texture:
                return typeof(Texture);
            case LoadObjectType.Mesh:
                return typeof(Mesh);
            case LoadObjectType.Animator:
                return typeof(RuntimeAnimatorController);
            default:
                return typeof(UnityEngine.Object);
        }
    }

    /// <summary>
    /// Both fields are nulled, so a second call disposes nothing further.
    /// </summary>
    public void Dispose()
    {
        if (_www != null)
        {
            _www.Dispose();
            _www = null;
        }
        _asset = null;
    }
}
