/*
 * Drives the loading screen's progress bar. Active(bool) starts a scene load whose progress comes
 * from LoaderLevelHelper, or, when false, from values pushed through ChangeProgressValue;
 * Active(AssetObject) follows one asset's Progress instead. Update eases the bar toward the chosen
 * source each frame while isloading is set. DeActive resets text, asset and progress for the next
 * use.
 */
using System;
using UnityEngine;

public class SceneResLoadFrame : BaseFrame
{
    #region vars

    #region private

    /// <summary>
    /// Highest value given to ChangeProgressValue; the bar's target when neither an asset nor a
    /// scene is tracked.
    /// </summary>
    private float preprogress;

    private bool isloading;
    private bool isLoadScene = true;

    private string title = string.Empty;

    private AssetObject _loadAssetObj;

    #endregion

    #endregion

    public SceneResLoadFrame()
        : base(FrameID.SceneResLoad, "SceneResLoad/SceneResLoadUI", false, false)
    {

    }

    SceneResLoadUI ui
    {
        get
        {
            return FrameObj ? FrameObj.GetComponent<SceneResLoadUI>() : null;
        }
    }

    /// <summary>
    /// 从login开始加载
    /// </summary>
    public void Active(bool isScene)
    {
        // The title is stored first; Refresh copies it into InfoLabel.
        title = AppPool.Lang.Res_Loading;
        base.Active();

        this.isloading = true;
        isLoadScene = isScene;
    }
    /// <summary>
    /// 使用单一资源加载
    /// </summary>
    /// <param name="assetobj"></param>
    public void Active(AssetObject assetobj)
    {

        base.Active();

        this.isloading = true;
        ui.ProgressBar.value = 0f;

        // A non-null asset takes priority over both other sources in Update.
        _loadAssetObj = assetobj;

    }

    public override void Refresh()
    {
        preprogress = 0f;
        ui.ProgressBar.value = 0f;
        ui.ProgressBar.ForceUpdate();
        ui.InfoLabel.text = title;
    }

    public override void DeActive()
    {
        title = string.Empty;
        this._loadAssetObj = null;
        if (ui != null)
        {
            ui.ProgressBar.value = 0;
        }
        preprogress = 0;
        base.DeActive();

    }

    public override void Init()
    {
        preprogress = 0;
        base.Init();
    }

    /// <summary>
    /// 变化显示文本
    /// </summary>
    /// <param name="txt"></param>
    public void ChangeProgressText(string txt)
    {
        if (ui != null)
        {
            ui.InfoLabel.text = txt;
        }
        title = txt;
    }
    /// <summary>
    /// 变化进度值
    /// </summary>
    /// <param name="value"></param>
    public void ChangeProgressValue(float value)
    {
        // Keeps the maximum so the bar never moves back: 0.6 followed by 0.4 leaves the target at
        // 0.6.
        preprogress = Mathf.Max(preprogress, value);
    }

    public override void Update()
    {
        if (!isloading) return;

        //总资源加载
        if (_loadAssetObj != null)
        {
            // Each frame closes Time.deltaTime*10 of the gap; at 60 fps about a sixth, and at 10
            // fps or less the bar jumps straight to the target.
            ui.ProgressBar.value = Mathf.Lerp(ui.ProgressBar.value, _loadAssetObj.Progress, Time.deltaTime * 10f);
        }
        else if (isLoadScene)
        {
            if (LoaderLevelHelper.isDone)
            {
                // After the level is activated isloading turns off, so this branch runs once per
                // Active call.
                ui.ProgressBar.value = 1;
                LevelHelper.LevelActiced = true;
                LoaderLevelHelper.ActiveLevel(LevelHelper.LevelActiced);
                isloading = false;
            }
            else
            {
                ui.ProgressBar.value = Mathf.Lerp(ui.ProgressBar.value, LoaderLevelHelper.progress, Time.deltaTime * 10f);
            }
        }
        else ui.ProgressBar.value = Mathf.Lerp(ui.ProgressBar.value, preprogress, Time.deltaTime * 10f);
    }

    #region 加载资源

    public void LoadAsset()
    {
    }

    #endregion
}
