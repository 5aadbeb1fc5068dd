// Stand-in for NGUI: UIEventListener (per-object event delegates) and UICamera's statics as the game reads them.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	public VoidDelegate onClick;
	public BoolDelegate onPress;
	public BoolDelegate onHover;
	public VectorDelegate onDrag;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	void OnHover(bool isOver) { if (onHover != null) onHover(gameObject, isOver); }
	void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = NGUITools.Find<UIEventListener>(go);
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}
}

/// <summary>
/// Nothing here raycasts or dispatches events, so onClick and lastHit change only when the game
/// sets them, unlike NGUI's UICamera, which raycasts and fires its static events itself.
/// </summary>
public class UICamera : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public static VoidDelegate onClick;
	public static RaycastHit lastHit;
}
