/*
 * Queues theme skin asset loads and runs them one at a time, always starting the lowest queued
 * theme id next. Callers must report LoadSuccess or LoadFailure after each load. Either call
 * removes the current entry and starts the next one, so without it the queue stalls.
 */
using UnityEngine;
using System.Collections.Generic;

public static class ThemeSkinDataPool
{
    private static Dictionary<int, AssetObject> _themeAssetLoadList = new Dictionary<int, AssetObject>();
    /// <summary>
    /// -1 means nothing is loading; any other value is the key of the entry now loading.
    /// </summary>
    private static int _currLoadingId = -1;

    /// <summary>
    /// 加载一个主题皮肤
    /// </summary>
    /// <param name="themeid"></param>
    /// <param name="assetObj"></param>
    public static void AddLoadAsset(int themeid, AssetObject assetObj)
    {
        // A theme that is already queued keeps its first AssetObject, and the new one is ignored.
        if (!_themeAssetLoadList.ContainsKey(themeid))
        {
            _themeAssetLoadList.Add(themeid, assetObj);
        }

        startLoad();
    }

    /// <summary>
    /// 获取加载返回的皮肤资源信息
    /// </summary>
    /// <param name="themeid"></param>
    /// <returns></returns>
    public static AssetObject GetLoadAsset(int themeid)
    {
        if (_themeAssetLoadList.ContainsKey(themeid))
        {
            return _themeAssetLoadList[themeid];
        }

        return null;
    }

    private static void startLoad()
    {
        if (-1 == _currLoadingId && _themeAssetLoadList.Count > 0)
        {
            // Picks the smallest key: with themes 7 and 3 queued, 3 loads first.
            foreach (int id in _themeAssetLoadList.Keys)
            {
                if (-1 == _currLoadingId)
                {
                    _currLoadingId = id;
                }
                else
                {
                    _currLoadingId = Mathf.Min(_currLoadingId, id);
                }
            }

            _themeAssetLoadList[_currLoadingId].Load();
        }
    }

    public static void LoadSuccess()
    {
        _themeAssetLoadList.Remove(_currLoadingId);
        _currLoadingId = -1;

        startLoad();
    }

    public static void LoadFailure()
    {
        _themeAssetLoadList.Remove(_currLoadingId);
        _currLoadingId = -1;

        startLoad();
    }
}
