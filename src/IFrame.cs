/*
 * Declares what a UI frame exposes to its manager: its id, name, state flags, root GameObject, a
 * settable Hashtable of data and a settable frame id. It also declares calls for loading,
 * releasing, initializing, activating, disabling, refreshing, per-frame updates and application
 * focus or pause.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 界面接口, UIMgr通过它管理界面
/// </summary>
public interface IFrame
{
    FrameID ID { get; }
    string Name { get; }
    bool Loaded { get; }
    bool Actived { get; }
    bool IsDisabled { get; }
    bool IsInHistory { get; }
    bool IsUILayer { get; }
    bool IsWWWLoad { get; }
    GameObject FrameObj { get; }
    FrameID DeActiveEnabledFrame { get; set; }
    Hashtable HTData { get; set; }
    bool HasUIOpenAudio { get; }
    bool HasUICloseAudio { get; }

    void Load();
    void Release();
    void InitOnce();
    void Init();
    void InitLang();
    void InitControl();
    void DeInit();
    void Active();
    void DeActive();
    void SetDisable();
    void SetEnabled();
    void SetUILayer(bool isuilayer);
    void Refresh();
    void Update();
    void LateUpdate();
    void OnApplicationFocus();
    void OnApplicationPause();
}
