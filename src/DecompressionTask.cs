/*
 * Extracts a requested asset from the AssetBundle stored in LoaderObject.Asset and reports it to
 * DecompressionManager. StartDecompress picks one of three paths: an empty bundle name reports the
 * stored object itself, async requests of non-General types run LoadAsync as a coroutine on the
 * LoaderRoot, and the rest load synchronously. Each successful path ends in OnDecompressed, which
 * lets the manager pass the asset to Loader and drop this task. A separate helper totals the
 * runtime memory of materials and main textures reachable from a GameObject's renderers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DecompressionTask : ResourceTask
{
    /// <summary>
    /// Owner notified on completion; it removes this task from its list.
    /// </summary>
    DecompressionManager _DecompressionMgr;

    public DecompressionTask(LoaderObject obj, LoaderRoot script, DecompressionManager decompressionMgr)
        : base(obj, script)
    {
        _DecompressionMgr = decompressionMgr;
    }

    internal void StartDecompress()
    {
        // Setting Decompression first makes Loader.LoadResource queue later callbacks for the same
        // id instead of invoking them early.
        _obj.Status = LoadStatus.Decompression;
        // BundleName is used as the asset name inside the bundle; when it is empty the bundle
        // object itself is reported. LoadGeneral always passes an empty name, so its requests end
        // here.
        if (string.IsNullOrEmpty(_obj.BundleName))
        {
            OnDecompressed(_obj.Asset);
        }
        else if (_obj.IsAsync && _obj.LoadType != LoadObjectType.General)
        {
            _root.StartCoroutine(LoadAsync());
        }
        else
        {
            UnityEngine.Object asset = null;
            switch (_obj.LoadType)
            {
                case LoadObjectType.Texture:
                    asset = _obj.Asset.LoadAsset(_obj.BundleName, typeof(UnityEngine.Texture));
                    break;
                case LoadObjectType.Animation:
                    asset = _obj.Asset.LoadAsset(_obj.BundleName, typeof(UnityEngine.Animation));
                    break;
                case LoadObjectType.Audio:
                    asset = _obj.Asset.LoadAsset(_obj.BundleName, typeof(UnityEngine.AudioClip));
                    break;
                case LoadObjectType.GameObject:
                    asset = _obj.Asset.LoadAsset(_obj.BundleName, typeof(UnityEngine.GameObject));
                    break;
                case LoadObjectType.Mesh:
                    asset = _obj.Asset.LoadAsset(_obj.BundleName, typeof(UnityEngine.Mesh));
                    break;
                case LoadObjectType.Animator:
                    asset = _obj.Asset.LoadAsset(_obj.BundleName, typeof(UnityEngine.RuntimeAnimatorController));
                    break;
                case LoadObjectType.General:
                    // Loads every asset in the bundle and reports mainAsset instead of a named
                    // asset.
                    _obj.Asset.LoadAllAssets();
                    asset = _obj.Asset.mainAsset;
                    break;
                default:
                    // Text, Bytes and other unlisted types land here and return without reporting.
                    Debug.LogError("The resource with type:" + _obj.LoadType.ToString() + " does not need to be decompress!!");
                    return;
            }
            OnDecompressed(asset);
        }
    }

    /// <summary>
    /// Mirrors the synchronous switch; yielding the AssetBundleRequest suspends the coroutine until
    /// Unity finishes the load, then request.asset is reported.
    /// </summary>
    IEnumerator LoadAsync()
    {
        AssetBundleRequest request = null;
        switch (_obj.LoadType)
        {
            case LoadObjectType.Texture:
                request = _obj.Asset.LoadAssetAsync(_obj.BundleName, typeof(UnityEngine.Texture));
                break;
            case LoadObjectType.Animation:
                request = _obj.Asset.LoadAssetAsync(_obj.BundleName, typeof(UnityEngine.Animation));
                break;
            case LoadObjectType.Audio:
                request = _obj.Asset.LoadAssetAsync(_obj.BundleName, typeof(UnityEngine.AudioClip));
                break;
            case LoadObjectType.GameObject:
                request = _obj.Asset.LoadAssetAsync(_obj.BundleName, typeof(UnityEngine.GameObject));
                break;
            case LoadObjectType.Mesh:
                request = _obj.Asset.LoadAssetAsync(_obj.BundleName, typeof(UnityEngine.Mesh));
                break;
            case LoadObjectType.Animator:
                request = _obj.Asset.LoadAssetAsync(_obj.BundleName, typeof(UnityEngine.RuntimeAnimatorController));
                break;
            default:
                Debug.LogError("The resource with type:" + _obj.LoadType.ToString() + " does not need to be decompress!!");
                yield break;
        }
        yield return request;
        OnDecompressed(request.asset);
    }

    private void OnDecompressed(UnityEngine.Object asset)
    {
        _DecompressionMgr.OnDecompressed(this, asset);
    }

    /// <summary>
    /// Collects distinct materials and their main textures from the root renderer and every child
    /// renderer, keyed by instance ID so each object is counted once, logs unsupported shaders,
    /// then sums Profiler.GetRuntimeMemorySize over them. GetComponentsInChildren includes the
    /// root, so the first renderer is visited twice, but the ID checks keep it from being counted
    /// twice; likewise a material shared by three child renderers adds its size once.
    /// </summary>
    private int GetRuntimeMemorySize(UnityEngine.GameObject asset)
    {
        Dictionary<int, UnityEngine.Object> hashList = new Dictionary<int, UnityEngine.Object>();
        UnityEngine.Renderer render = asset.GetComponent<UnityEngine.Renderer>();
        if (render != null)
        {
            foreach (UnityEngine.Material m in render.sharedMaterials)
            {
                if (!hashList.ContainsKey(m.GetInstanceID()))
                {
                    //if shader is not supported
                    if (m.shader != null && !m.shader.isSupported)
                    {
                        Debug.LogError("Shader " + m.shader.name + " is not supported!");
                    }
                    hashList.Add(m.GetInstanceID(), m);
                }
                if (!hashList.ContainsKey(m.mainTexture.GetInstanceID()))
                {
                    hashList.Add(m.mainTexture.GetInstanceID(), m.mainTexture);
                }
            }
        }

        UnityEngine.Renderer[] rs = asset.GetComponentsInChildren<Renderer>();
        foreach (UnityEngine.Renderer r in rs)
        {
            foreach (UnityEngine.Material m in r.sharedMaterials)
            {
                if (!hashList.ContainsKey(m.GetInstanceID()))
                {
                    //if shader is not supported
                    if (!m.shader.isSupported)
                    {
                        Debug.LogError("Shader " + m.shader.name + " is not supported!");
                    }
                    hashList.Add(m.GetInstanceID(), m);
                }
                if (!hashList.ContainsKey(m.mainTexture.GetInstanceID()))
                {
                    hashList.Add(m.mainTexture.GetInstanceID(), m.mainTexture);
                }
            }
        }

        int size = 0;
        //Calculate runtime memory size
        foreach (UnityEngine.Object o in hashList.Values)
        {
            size += UnityEngine.Profiler.GetRuntimeMemorySize(o);
        }
        return size;
    }
}
