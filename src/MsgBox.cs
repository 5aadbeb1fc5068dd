/*
 * Shows a short text popup. The text is always logged. When the main UI root exists, the popup
 * prefab from Resources is added under it, its labContent child gets the text and pivot, and the
 * popup is destroyed on click or after three seconds.
 */
using UnityEngine;

/// <summary>
/// 提示消息: 在UI根节点上显示一段文字, 几秒后或点击后消失
/// </summary>
public static class MsgBox
{
    private const string PATH = "UI/CommUI/MsgBoxUI";
    private const float SHOW_TIME = 3f;

    public static void Show(string text)
    {
        Show(text, UIWidget.Pivot.Center);
    }

    public static void Show(string text, UIWidget.Pivot pivot)
    {
        Debuger.Log("MsgBox: " + text);
        // Without a UI or a live root, Unity's null check fails and the message is only logged.
        if (MainUIWidget.UI == null || !MainUIWidget.UI.Root)
            return;
        GameObject box = NGUITools.AddChild(MainUIWidget.UI.Root.gameObject, Resources.Load(PATH) as GameObject);
        UILabel lab = box.transform.Find("labContent").GetComponent<UILabel>();
        lab.pivot = pivot;
        lab.text = text;
        UIEventListener.Get(box).onClick = go => Object.Destroy(go);
        Object.Destroy(box, SHOW_TIME);
    }
}
