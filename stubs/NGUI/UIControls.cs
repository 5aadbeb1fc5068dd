// Stand-in for NGUI: the controls (UIButton, UIToggle, UIInput, UIPopupList, UIProgressBar, UISlider, UIScrollBar), driven by the messages NGUIHost sends.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only the pressed sprite is swapped in: NGUI's UIButton also tweens colors and handles hover and
/// disabled sprites.
/// </summary>
public class UIButton : MonoBehaviour
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();
	public string pressedSprite;
	bool mEnabled = true;
	string mNormalSprite;

	public bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider c = NGUITools.Find<Collider>(gameObject);
			return c != null ? c.enabled : mEnabled;
		}
		set
		{
			mEnabled = value;
			Collider c = NGUITools.Find<Collider>(gameObject);
			if (c != null) c.enabled = value;
		}
	}

	public string normalSprite
	{
		get
		{
			if (mNormalSprite == null) { UISprite sp = NGUITools.Find<UISprite>(gameObject); if (sp != null) mNormalSprite = sp.spriteName; }
			return mNormalSprite;
		}
		set { mNormalSprite = value; SetSprite(value); }
	}

	void SetSprite(string name)
	{
		UISprite sp = NGUITools.Find<UISprite>(gameObject);
		if (sp != null && !string.IsNullOrEmpty(name)) sp.spriteName = name;
	}

	void OnPress(bool isPressed)
	{
		if (isEnabled && !string.IsNullOrEmpty(pressedSprite)) SetSprite(isPressed ? pressedSprite : normalSprite);
	}

	void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		try { EventDelegate.Execute(onClick); }
		finally { current = null; }
	}
}

/// <summary>
/// Keeps only the state and its group; NGUI's UIToggle also fades its active sprite and plays an
/// animation.
/// </summary>
public class UIToggle : MonoBehaviour
{
	public static List<UIToggle> list = new List<UIToggle>();
	public static UIToggle current;

	public int group;
	public bool startsActive;
	public bool optionCanBeNone;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[System.NonSerialized] bool mIsActive = true;
	[System.NonSerialized] bool mStarted;

	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted) startsActive = value;
			else if (group == 0 || value || optionCanBeNone) Set(value);
		}
	}

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	void Start()
	{
		if (mStarted) return;
		mStarted = true;
		mIsActive = !startsActive;
		Set(startsActive);
	}

	void OnClick()
	{
		Collider c = NGUITools.Find<Collider>(gameObject);
		if (enabled && (c == null || c.enabled)) value = !value;
	}

	public void Set(bool state)
	{
		if (!mStarted) { mIsActive = state; startsActive = state; return; }
		if (mIsActive == state) return;
		if (group != 0 && state)
		{
			foreach (UIToggle t in list.ToArray())
				if (t != this && t.group == group) t.Set(false);
		}
		mIsActive = state;
		if (current == null)
		{
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = null; }
		}
	}
}

// Shows the activate objects while the toggle on the same object is on (a prefab's tab contents).
public class UIToggledObjects : MonoBehaviour
{
	public List<GameObject> activate = new List<GameObject>();

	void Awake() { EventDelegate.Add(GetComponent<UIToggle>().onChange, Toggle); }

	public void Toggle()
	{
		bool val = UIToggle.current.value;
		if (!enabled) return;
		foreach (GameObject g in activate) if (g != null) g.SetActive(val);
	}
}

/// <summary>
/// There is no keyboard, caret, validation or character limit as in NGUI's UIInput: text only
/// arrives through value.
/// </summary>
public class UIInput : MonoBehaviour
{
	public static UIInput current;
	public static UIInput selection;

	public List<EventDelegate> onChange = new List<EventDelegate>();
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	string mValue = "";
	int mCursor;

	public string value
	{
		get { return mValue; }
		set
		{
			value = value ?? "";
			if (mValue == value) return;
			mValue = value;
			mCursor = value.Length;
			if (current == null)
			{
				current = this;
				try { EventDelegate.Execute(onChange); }
				finally { current = null; }
			}
		}
	}

	public int cursorPosition { get { return mCursor; } set { mCursor = Mathf.Clamp(value, 0, mValue.Length); } }

	public void Submit()
	{
		if (current != null) return;
		current = this;
		try { EventDelegate.Execute(onSubmit); }
		finally { current = null; }
	}
}

/// <summary>
/// Opens no list on click, unlike NGUI's UIPopupList; a selection only comes through value.
/// </summary>
public class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;

	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string mSelectedItem;

	public string value
	{
		get { return mSelectedItem; }
		set
		{
			mSelectedItem = value;
			if (mSelectedItem != null) TriggerCallbacks();
		}
	}

	public void Clear() { items.Clear(); }
	public void AddItem(string text) { items.Add(text); }

	void Start()
	{
		if (string.IsNullOrEmpty(mSelectedItem) && items.Count > 0) mSelectedItem = items[0];
		if (!string.IsNullOrEmpty(mSelectedItem)) TriggerCallbacks();
	}

	void TriggerCallbacks()
	{
		if (current == this) return;
		UIPopupList old = current;
		current = this;
		try { EventDelegate.Execute(onChange); }
		finally { current = old; }
	}
}

public class UIProgressBar : MonoBehaviour
{
	public static UIProgressBar current;

	public UIWidget foregroundWidget;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	protected float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			mValue = v;
			ForceUpdate();
			if (current == null)
			{
				current = this;
				try { EventDelegate.Execute(onChange); }
				finally { current = null; }
			}
		}
	}

	public virtual void ForceUpdate()
	{
		UIBasicSprite sp = foregroundWidget as UIBasicSprite;
		if (sp != null && sp.type == UIBasicSprite.Type.Filled) sp.fillAmount = mValue;
	}
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UISlider
{
	float mSize = 1f;
	public float barSize { get { return mSize; } set { mSize = Mathf.Clamp01(value); } }
}
