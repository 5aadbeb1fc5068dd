/*
 * Base for scene-level widgets. Construction registers the widget as AppPool.CurrentLevel and runs
 * OnPreAwake. Unity's Awake then either redirects to the VersionCheck scene or runs
 * OnPreLoadResource and then OnAwake. GotoScene and Refresh both go through TransScene, which
 * shows the loading frame, records the target in LevelHelper, calls UIFrameUtil.DeActiveAll and
 * starts a built-in or asset-bundle load.
 */
using UnityEngine;

public abstract class LevelWidget : BaseWidget
{
    protected static bool hasVersionChecked = false;
    protected LevelWidget()
    {
        AppPool.CurrentLevel = this;
        // OnPreAwake runs from this base constructor, before any derived constructor body, so
        // overrides can't use fields a subclass assigns in its own constructor.
        OnPreAwake();
    }

    protected virtual void OnAwake()
    {

    }

    protected virtual void onUpdate()
    {

    }

    protected virtual void OnPreAwake()
    {

    }

    protected virtual bool AutoLogin
    {
        get
        {
            return false;
        }
    }

    protected virtual void OnPreLoadResource()
    {

    }

    public virtual void OnCloseUI()
    {
        UIFrameUtil.DeActive(FrameID.SceneResLoad);
    }

    void Awake()
    {
        AppThread.AppInit();

        // Redirects only when the version has not been checked and the subclass opts in through
        // AutoLogin. Otherwise the scene starts normally.
        if (!hasVersionChecked && AutoLogin)
          Application.LoadLevel("VersionCheck");
        else
        {
          OnPreLoadResource();
          OnAwake();
        }
    }

    public void GotoScene(string path, LoadType loadType = LoadType.BuiltIn)
    {
        string childPath = string.Empty;
        string newScene = path;
        // Example: "Scenes/Lobby" gives childPath "Scenes/" and newScene "Lobby". A path without
        // '/' keeps an empty childPath.
        int idx = path.LastIndexOf('/');
        if (idx != -1)
        {
            childPath = path.Substring(0, idx + 1);
            newScene = path.Substring(idx + 1);
        }

        // Asking for the scene that is already loaded does nothing.
        if (Application.loadedLevelName != newScene)
        {
            TransScene(newScene, childPath, loadType);
        }
    }

    void TransScene(string sceneName, string scenePath, LoadType loadType = LoadType.BuiltIn)
    {
        LevelHelper.LevelPathType = loadType;

        UIFrameUtil
        .GetFrame<SceneResLoadFrame>(FrameID.SceneResLoad)
        .Active(true);

        LevelHelper.LoadingLevel = sceneName;
        LevelHelper.LoadingChildPath = scenePath;
        LevelHelper.LevelActiced = false;

        UIFrameUtil.DeActiveAll();

        switch (LevelHelper.LevelPathType)
        {
            case LoadType.BuiltIn:
                LoaderLevelHelper.LoadAsync(LevelHelper.LoadingLevel);
                break;
            case LoadType.AssetBundle:
                // The bundle URL is AssetURL + child path + scene name, for example AssetURL +
                // "Scenes/" + "Lobby".
                LoaderLevelHelper.LoadFromAssetAsync(GameSettings.AssetURL + LevelHelper.LoadingChildPath + LevelHelper.LoadingLevel, LevelHelper.LoadingLevel);
                break;
        }
    }

    public virtual void Refresh()
    {
        // Reloads the current scene with the last child path, always with the default BuiltIn load
        // type.
        TransScene(Application.loadedLevelName, LevelHelper.LoadingChildPath);
    }

    void LateUpdate()
    {
        onUpdate();
    }
}
