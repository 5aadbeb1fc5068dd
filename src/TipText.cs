/*
 * Creates one tooltip object from a Resources prefab under the UI root on first use and reuses it
 * after that. Show sets the label's pivot, optional width and text, places the tooltip at the last
 * UI raycast hit plus a local offset, and activates it; Hide only deactivates it.
 */
using UnityEngine;

/// <summary>
/// 说明浮框: 按下时显示在点击位置附近, 松开时隐藏
/// </summary>
public static class TipText
{
    private const string PATH = "UI/CommUI/TipTextUI";
    private static GameObject _tip;

    public static void Show(string text, NGUIText.Alignment alignment, int offsetX, int offsetY, int width)
    {
        if (MainUIWidget.UI == null || !MainUIWidget.UI.Root)
            return;
        if (_tip == null)
            _tip = NGUITools.AddChild(MainUIWidget.UI.Root.gameObject, Resources.Load(PATH) as GameObject);
        UILabel lab = _tip.transform.Find("labContent").GetComponent<UILabel>();
        lab.pivot = alignment == NGUIText.Alignment.Right ? UIWidget.Pivot.Right
            : alignment == NGUIText.Alignment.Left ? UIWidget.Pivot.Left : UIWidget.Pivot.Center;
        // A width of 0 or less keeps the label's current width.
        if (width > 0)
            lab.width = width;
        lab.text = text;
        _tip.transform.position = UICamera.lastHit.point;
        _tip.transform.localPosition += new Vector3(offsetX, offsetY, 0);
        _tip.SetActive(true);
    }

    public static void Hide()
    {
        if (_tip != null)
            _tip.SetActive(false);
    }
}
