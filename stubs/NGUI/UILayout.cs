// Stand-in for NGUI: the layout classes (UIGrid, UITable, UIScrollView, UICenterOnChild); they keep their children in order, no drawing or dragging.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public enum Sorting { None, Alphabetic, Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	// The game names grid items so that sorting by name orders them, as its prefabs' grids do.
	public Sorting sorting = Sorting.Alphabetic;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;
	public bool repositionNow;

	void Start() { Reposition(); }

	void Update() { if (repositionNow) { repositionNow = false; Reposition(); } }

	public List<Transform> GetChildList()
	{
		List<Transform> list = NGUITools.Children(transform, hideInactive);
		if (sorting == Sorting.Alphabetic) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		else if (sorting == Sorting.Horizontal) list.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
		else if (sorting == Sorting.Vertical) list.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
		return list;
	}

	public Transform GetChild(int index)
	{
		List<Transform> list = GetChildList();
		return index >= 0 && index < list.Count ? list[index] : null;
	}

	public int GetIndex(Transform t) { return GetChildList().IndexOf(t); }

	public void Reposition()
	{
		repositionNow = false;
		List<Transform> list = GetChildList();
		for (int i = 0; i < list.Count; ++i)
		{
			int x = maxPerLine > 0 ? i % maxPerLine : i, y = maxPerLine > 0 ? i / maxPerLine : 0;
			Transform t = list[i];
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, t.localPosition.z)
				: new Vector3(cellWidth * y, -cellHeight * x, t.localPosition.z);
			t.SetSiblingIndex(i);
		}
	}
}

public class UITable : MonoBehaviour
{
	public int columns;
	public Vector2 padding;
	public UIGrid.Sorting sorting = UIGrid.Sorting.Alphabetic;
	public bool hideInactive = true;
	public bool repositionNow;

	void Start() { Reposition(); }

	void Update() { if (repositionNow) { repositionNow = false; Reposition(); } }

	public void Reposition()
	{
		repositionNow = false;
		List<Transform> list = NGUITools.Children(transform, hideInactive);
		if (sorting == UIGrid.Sorting.Alphabetic) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		float x = 0f, y = 0f, rowHeight = 0f;
		for (int i = 0; i < list.Count; ++i)
		{
			Transform t = list[i];
			UIWidget w = NGUITools.Find<UIWidget>(t.gameObject);
			float width = w != null ? w.width : 0f, height = w != null ? w.height : 0f;
			t.localPosition = new Vector3(x + padding.x, y - padding.y, t.localPosition.z);
			t.SetSiblingIndex(i);
			rowHeight = Mathf.Max(rowHeight, height + padding.y * 2f);
			if (columns <= 0 || (i + 1) % columns != 0) { x += width + padding.x * 2f; continue; }
			x = 0f; y -= rowHeight; rowHeight = 0f;
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	public UIProgressBar verticalScrollBar;
	[System.NonSerialized] Vector3 mStartPos;
	[System.NonSerialized] bool mStarted;

	void Start() { if (!mStarted) { mStarted = true; mStartPos = transform.localPosition; } }

	// Back to the top: the view's own place and its scroll bar at 0.
	public void ResetPosition()
	{
		Start();
		transform.localPosition = mStartPos;
		if (verticalScrollBar != null) verticalScrollBar.value = 0f;
	}

	// Content bounds are not measured, so the scroll bar has nothing to move.
	public void UpdatePosition() { }
}

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public OnCenterCallback onCenter;
	[System.NonSerialized] GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } }

	/// <summary>
	/// Unlike NGUI, which springs the panel so the target slides to the center, this only records
	/// the target and calls onCenter, and nothing moves.
	/// </summary>
	public void CenterOn(Transform target)
	{
		if (target == null) return;
		mCenteredObject = target.gameObject;
		if (onCenter != null) onCenter(mCenteredObject);
	}
}
