/*
 * Keeps the player settings and the shop buyer details in two static records, stored in
 * PlayerPrefs as LitJson text under separate keys. Load replaces both with their saved copies or
 * with fresh defaults, and Save writes both back and flushes PlayerPrefs.
 */
using System;
using LitJson;
using UnityEngine;

/// <summary>
/// 本地缓存数据, 存于设备(PlayerPrefs)
/// </summary>
public static class CacheData
{
    private const string DataKey = "CacheData";
    private const string ShopDataKey = "CacheShopData";

    public static CacheUserData Data = new CacheUserData();
    public static CacheShopData ShopData = new CacheShopData();

    public static void Load()
    {
        Data = read<CacheUserData>(DataKey) ?? new CacheUserData();
        ShopData = read<CacheShopData>(ShopDataKey) ?? new CacheShopData();
    }

    public static void Save()
    {
        PlayerPrefs.SetString(DataKey, JsonMapper.ToJson(Data));
        PlayerPrefs.SetString(ShopDataKey, JsonMapper.ToJson(ShopData));
        PlayerPrefs.Save();
    }

    private static T read<T>(string key) where T : class
    {
        string json = PlayerPrefs.GetString(key, string.Empty);
        if (json == string.Empty)
            return null;
        try
        {
            return JsonMapper.ToObject<T>(json);
        }
        catch (Exception ex)
        {
            // A parse failure is logged and treated as nothing saved, so Load falls back to
            // defaults.
            Debuger.LogError("CacheData:" + ex.Message);
            return null;
        }
    }
}
