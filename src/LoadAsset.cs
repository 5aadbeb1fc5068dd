/*
 * Keeps the asset server base URL and a cache of downloaded AssetBundles keyed by path. It turns
 * relative paths into full URLs and loads web images into UITextures through ImageObject.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 资源服务器的地址与已下载AssetBundle的缓存
/// </summary>
public static class LoadAsset
{
    static string _assetUrl = string.Empty;
    static Dictionary<string, AssetBundle> _bundles = new Dictionary<string, AssetBundle>();

    public static void Initilize(string assetUrl)
    {
        _assetUrl = assetUrl ?? string.Empty;
        if (_assetUrl.Length > 0 && !_assetUrl.EndsWith("/"))
        {
            _assetUrl += "/";
        }
    }

    /// <summary>
    /// 相对路径加上资源服务器地址, 完整地址不变
    /// </summary>
    public static string GetURL(string path)
    {
        return path.Contains("://") ? path : _assetUrl + path;
    }

    public static bool IsCached(string path)
    {
        return _bundles.ContainsKey(path);
    }

    public static AssetBundle GetBundle(string path)
    {
        AssetBundle bundle;
        _bundles.TryGetValue(path, out bundle);
        return bundle;
    }

    public static AssetBundle AddBundle(string path, AssetBundle bundle)
    {
        // The first bundle stored for a path wins: a later call returns the cached bundle and does
        // not store the one passed in.
        AssetBundle cached = GetBundle(path);
        if (cached != null)
        {
            return cached;
        }
        _bundles[path] = bundle;
        return bundle;
    }

    /// <summary>
    /// 下载网络图片显示到UITexture
    /// </summary>
    public static void LoadImg(string url, UITexture target)
    {
        if (string.IsNullOrEmpty(url) || target == null)
        {
            return;
        }
        new ImageObject(url, img =>
        {
            // The download finishes later, so the target is checked again with Unity's null check.
            // On error no callback is given, and the texture stays as it was.
            if (target != null)
            {
                target.mainTexture = img.texture;
            }
        });
    }
}
