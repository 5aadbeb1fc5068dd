/*
 * Drives one shared confirm box. Show stores its arguments in static fields. It then shows the box
 * at once if the prefab is already loaded; otherwise it loads the prefab synchronously from
 * Resources, or starts an asynchronous AssetObject load whose success callback shows it. Calls
 * made while a load is pending only replace the stored arguments, so the box opens with the latest
 * ones. The box is created once under MainUIWidget's root and reused, and any visible button hides
 * it before running its callback.
 */
using UnityEngine;

/// <summary>
/// 确认框: 文字 + 确定(可选取消, 关闭)按钮. 预制首次使用时加载, 加载中isLoading为true.
/// </summary>
public static class Confirm
{
    private const string PATH = "UI/CommUI/ConfirmUI";

    private static GameObject _prefab;
    private static AssetObject _loader;
    private static GameObject _box;

    private static string _text;
    private static EventDelegate _onOk;
    private static EventDelegate _onCancel;
    private static bool _isMask;
    private static UIWidget.Pivot _pivot;
    private static bool _hasCancel;
    private static bool _hasClose;

    public static bool isLoading
    {
        // True only between starting an asynchronous load and either of its callbacks, both of
        // which clear _loader.
        get { return _loader != null; }
    }

    public static float loadProgress
    {
        get { return _loader != null ? _loader.Progress : 1f; }
    }

    public static void Show(string text, EventDelegate onOk, EventDelegate onCancel = null, bool isMask = true,
        UIWidget.Pivot pivot = UIWidget.Pivot.Center, bool hasCancel = false, bool hasClose = false)
    {
        _text = text;
        _onOk = onOk;
        _onCancel = onCancel;
        _isMask = isMask;
        _pivot = pivot;
        _hasCancel = hasCancel;
        _hasClose = hasClose;

        if (_prefab != null)
        {
            show();
        }
        else if (_loader == null)
        {
            if (GameSettings.isWWWLoadRes)
            {
                _loader = new AssetObject(PATH, "ConfirmUI", (assobj) =>
                {
                    _loader = null;
                    _prefab = assobj.asset as GameObject;
                    show();
                }, (assobj) =>
                {
                    _loader = null;
                    // _prefab stays null, so the next Show starts a new load.
                    AppPool.Dispatch("RESOURCE_ERRORMESSAGE", assobj.error);
                }, true);
            }
            else
            {
                _prefab = Resources.Load(PATH) as GameObject;
                show();
            }
        }
    }

    private static void show()
    {
        // Without a UI root nothing appears, and the arguments stay stored for a later Show.
        if (MainUIWidget.UI == null || !MainUIWidget.UI.Root)
            return;
        if (_box == null)
            _box = NGUITools.AddChild(MainUIWidget.UI.Root.gameObject, _prefab);
        _box.SetActive(true);
        Transform t = _box.transform;

        t.Find("goMask").gameObject.SetActive(_isMask);
        UILabel lab = t.Find("labContent").GetComponent<UILabel>();
        lab.pivot = _pivot;
        lab.text = _text;

        setButton(t.Find("btnOk").gameObject, true, AppPool.Lang.Comm_Button_Confirm, _onOk);
        setButton(t.Find("btnCancel").gameObject, _hasCancel, AppPool.Lang.Comm_Button_Cancel, _onCancel);
        // The close button runs the cancel callback and keeps the prefab's own caption, because
        // caption is null here.
        setButton(t.Find("btnClose").gameObject, _hasClose, null, _onCancel);
    }

    private static void setButton(GameObject btn, bool isShow, string caption, EventDelegate callback)
    {
        btn.SetActive(isShow);
        if (!isShow)
            return;
        if (caption != null)
            BaseFrame.LabelValue(btn.GetComponentInChildren<UILabel>(), caption);
        // Assigning onClick, rather than adding to it, drops the previous Show's handler on the
        // reused buttons.
        UIEventListener.Get(btn).onClick = go =>
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            // The box is hidden before the callback runs, so a callback that calls Show again
            // reopens it.
            _box.SetActive(false);
            if (callback != null)
                callback.Execute();
        };
    }
}
