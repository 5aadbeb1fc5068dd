/*
 * Holds two asset bundles loaded through AssetObject callbacks: the current theme's skin bundle,
 * whose path ends in the theme id, and the shared theme icon bundle. Each callback stores its
 * bundle, and the skin callback then raises LoadThemeComplete. The getters load named Texture2D
 * assets from the stored bundle; they return null while the bundle is unset, when the name is
 * empty, or when no such asset exists.
 */
using UnityEngine;
using System;

/// <summary>
/// 主题资源: 当前主题皮肤包(Themes/Theme+id)中的图标, 背景, 边框; 主题图标包(Themes/ThemeIcon)
/// </summary>
public static class ThemeResources
{
    private const string THEME_PATH = "Themes/Theme";
    private const string THEME_ICON_PATH = "Themes/ThemeIcon";

    private static AssetBundle _themeBundle;
    private static AssetBundle _iconBundle;

    /// <summary>
    /// 主题皮肤加载完成
    /// </summary>
    public static Action LoadThemeComplete;

    /// <summary>
    /// 加载主题皮肤, 完成后调用LoadThemeComplete
    /// </summary>
    public static void Initialize(int themeId)
    {
        // Theme id 3 loads "Themes/Theme3"; a later call replaces _themeBundle once its own load
        // finishes.
        new AssetObject(THEME_PATH + themeId, null, (assobj) =>
        {
            _themeBundle = assobj.asset as AssetBundle;
            if (LoadThemeComplete != null)
                LoadThemeComplete();
        }, null, true);
    }

    /// <summary>
    /// 加载大厅的主题图标
    /// </summary>
    public static void LoadThemeIcon()
    {
        new AssetObject(THEME_ICON_PATH, null, (assobj) =>
        {
            _iconBundle = assobj.asset as AssetBundle;
        }, null, true);
    }

    public static Texture GetSymbol(SymbolType type)
    {
        // Uses the enum member name, so SymbolType.WD looks up the asset named "WD".
        return GetSymbol(type.ToString());
    }

    public static Texture GetSymbol(string name)
    {
        return getTexture(_themeBundle, name);
    }

    public static Texture GetBackground()
    {
        return getTexture(_themeBundle, "Background");
    }

    public static Texture GetFrame()
    {
        return getTexture(_themeBundle, "Frame");
    }

    public static Texture GetThemeIcon(string name)
    {
        return getTexture(_iconBundle, name);
    }

    private static Texture getTexture(AssetBundle bundle, string name)
    {
        if (bundle == null || string.IsNullOrEmpty(name))
            return null;
        return bundle.LoadAsset(name, typeof(Texture2D)) as Texture;
    }
}
