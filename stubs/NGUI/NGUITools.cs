// Stand-in for NGUI: NGUITools, NGUIText (text measure without a font) and NGUIDebug.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public static class NGUITools
{
	// Looks a component up without growing one on a placeholder object.
	internal static T Find<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		T[] all = go.GetComponents<T>();
		return all != null && all.Length > 0 ? all[0] : null;
	}

	internal static List<Transform> Children(Transform t, bool activeOnly)
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform c = t.GetChild(i);
			if (!activeOnly || c.gameObject.activeSelf) list.Add(c);
		}
		return list;
	}

	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject("GameObject");
		Attach(parent, go);
		return go;
	}

	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go == null) return null;
		go.name = prefab.name;
		Attach(parent, go);
		return go;
	}

	static void Attach(GameObject parent, GameObject go)
	{
		if (parent == null) return;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
	}

	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; ++i) SetLayer(t.GetChild(i).gameObject, layer);
	}

	// Activating also activates the children when none of them is active, all the way down.
	public static void SetActive(GameObject go, bool state)
	{
		if (go == null) return;
		if (state) Activate(go.transform);
		else go.SetActive(false);
	}

	static void Activate(Transform t)
	{
		t.gameObject.SetActive(true);
		for (int i = 0; i < t.childCount; ++i) if (t.GetChild(i).gameObject.activeSelf) return;
		for (int i = 0; i < t.childCount; ++i) Activate(t.GetChild(i));
	}
}

public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right, Justified }

	public static int fontSize = 16;
	public static float spacingX, spacingY;
	public static bool encoding = true;

	// NGUI refreshes its cached font metrics here; this stand-in keeps none.
	public static void Update(bool request) { }

	// Without a font: half the font size for a narrow character, the full size for a wide one.
	public static Vector2 CalculatePrintedSize(string text)
	{
		if (string.IsNullOrEmpty(text)) return Vector2.zero;
		if (encoding) text = StripSymbols(text);
		string[] lines = text.Split('\n');
		float width = 0f;
		foreach (string line in lines)
		{
			float w = 0f;
			foreach (char c in line) w += (c < 0x2E80 ? fontSize * 0.5f : fontSize) + spacingX;
			width = Mathf.Max(width, w);
		}
		return new Vector2(width, lines.Length * fontSize + (lines.Length - 1) * spacingY);
	}

	public static string StripSymbols(string text)
	{
		return text == null ? null : Regex.Replace(text, @"\[([0-9a-fA-F]{6}([0-9a-fA-F]{2})?|-|/?[bisuc]|/?sub|/?sup|url=[^\]]*|/url)\]", "");
	}
}

public static class NGUIDebug
{
	// The log goes to standard output: there is no on-screen list to clear.
	public static void Clear() { }

	public static void Log(params object[] objs)
	{
		StringBuilder sb = new StringBuilder();
		foreach (object o in objs) { if (sb.Length > 0) sb.Append(", "); sb.Append(o); }
		Debug.Log(sb.ToString());
	}
}
