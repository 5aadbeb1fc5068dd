// Stand-in for NGUI: the host's entry (UICamera's part): delivers click, press, release, drag and typed text to an object as NGUI messages, and describes what an object shows.
using System.Globalization;
using UnityEngine;

public static class NGUIHost
{
	// An inactive object, a disabled collider or a disabled button takes no touch.
	static bool TakesTouch(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		Collider c = NGUITools.Find<Collider>(go);
		if (c != null && !c.enabled) return false;
		foreach (UIButton b in go.GetComponents<UIButton>()) if (!b.isEnabled) return false;
		return true;
	}

	static void Send(GameObject go, string message, object arg = null)
	{
		if (go != null) go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
	}

	static GameObject pressed;

	public static void Press(GameObject go)
	{
		if (!TakesTouch(go)) return;
		pressed = go;
		UICamera.lastHit.point = go.transform.position;
		Send(go, "OnPress", true);
	}

	// As in NGUI, the release of a press on the same object, not dragged, is a click.
	public static void Release(GameObject go)
	{
		if (go == null) return;
		Send(go, "OnPress", false);
		if (go != pressed || !TakesTouch(go)) return;
		pressed = null;
		if (UICamera.onClick != null) UICamera.onClick(go);
		Send(go, "OnClick");
	}

	public static void Click(GameObject go)
	{
		if (!TakesTouch(go)) return;
		Press(go);
		Release(go);
	}

	public static void Drag(GameObject go, Vector2 delta)
	{
		if (!TakesTouch(go)) return;
		Press(go);
		pressed = null;
		Send(go, "OnDragStart");
		Send(go, "OnDrag", delta);
		Send(go, "OnDragEnd");
		Release(go);
	}

	// Typed text: the input's value (onChange), then submit (onSubmit). A popup list takes one of its items.
	public static void Type(GameObject go, string text)
	{
		if (go == null || !go.activeInHierarchy) return;
		UIInput input = NGUITools.Find<UIInput>(go);
		if (input != null)
		{
			UIInput.selection = input;
			input.value = text;
			input.Submit();
			return;
		}
		UIPopupList popup = NGUITools.Find<UIPopupList>(go);
		if (popup != null && popup.items.Contains(text)) popup.value = text;
	}

	public static string Describe(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return null;
		UIWidget w = NGUITools.Find<UIWidget>(go);
		if (w != null && !w.isVisible) return null;
		UIInput input = Enabled(NGUITools.Find<UIInput>(go));
		if (input != null) return "input " + Quote(input.value);
		UIPopupList popup = Enabled(NGUITools.Find<UIPopupList>(go));
		if (popup != null) return "popup " + Quote(popup.value) + " [" + string.Join(", ", popup.items) + "]";
		UIToggle toggle = Enabled(NGUITools.Find<UIToggle>(go));
		if (toggle != null) return "toggle " + (toggle.value ? "on" : "off");
		UIProgressBar bar = Enabled(NGUITools.Find<UIProgressBar>(go));
		if (bar != null && !(bar is UIScrollBar))
			return (bar is UISlider ? "slider " : "progress ") + bar.value.ToString("0.###", CultureInfo.InvariantCulture);
		UILabel label = Enabled(NGUITools.Find<UILabel>(go));
		UIButton button = Enabled(NGUITools.Find<UIButton>(go));
		if (button != null) return "button" + (label != null ? " " + Quote(label.printedText) : "") + (button.isEnabled ? "" : " (disabled)");
		if (label != null) return "label " + Quote(label.printedText);
		return null;
	}

	static T Enabled<T>(T c) where T : MonoBehaviour { return c != null && c.enabled ? c : null; }

	static string Quote(string s) { return "\"" + (s ?? "").Replace("\r", "").Replace("\n", "\\n") + "\""; }
}
