// Stand-in for NGUI: the drawn things (UIRect, UIWidget, UILabel, UISprite, UITexture, UIPanel); they keep what the code reads back, nothing is drawn.
using System.Text.RegularExpressions;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	Transform mAnchor;
	Vector3 mAnchorOffset;

	public abstract float alpha { get; set; }

	public float finalAlpha
	{
		get
		{
			for (Transform t = transform.parent; t != null; t = t.parent)
			{
				UIRect r = NGUITools.Find<UIRect>(t.gameObject);
				if (r != null) return alpha * r.finalAlpha;
			}
			return alpha;
		}
	}

	public void SetAnchor(Transform t)
	{
		mAnchor = t;
		if (t != null) mAnchorOffset = transform.position - t.position;
	}

	public void SetAnchor(GameObject go) { SetAnchor(go != null ? go.transform : null); }
	/// <summary>
	/// Unlike NGUI, where the four numbers set each side's distance from the target, they are
	/// ignored here, and the widget keeps its present offset.
	/// </summary>
	public void SetAnchor(GameObject go, int left, int bottom, int right, int top) { SetAnchor(go); }

	public void UpdateAnchors() { if (mAnchor != null) transform.position = mAnchor.position + mAnchorOffset; }

	public void Update() { if (mAnchor != null) UpdateAnchors(); }
}

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	Color mColor = Color.white;
	int mWidth = 100, mHeight = 100, mDepth;
	Pivot mPivot = Pivot.Center;

	public Color color { get { return mColor; } set { mColor = value; } }
	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
	/// <summary>
	/// Unlike NGUI, which holds width and height at the widget's minimum size or above, this setter
	/// keeps any value.
	/// </summary>
	public int width { get { return mWidth; } set { mWidth = value; } }
	public int height { get { return mHeight; } set { mHeight = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }
	/// <summary>
	/// Unlike NGUI, clipping by a panel plays no part in this check.
	/// </summary>
	public bool isVisible { get { return enabled && gameObject.activeInHierarchy && finalAlpha > 0.001f; } }

	public void SetDimensions(int w, int h) { mWidth = w; mHeight = h; }
	// Nothing is drawn, so there is no geometry to rebuild.
	public virtual void MarkAsChanged() { }
	public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline, Outline8 }

	string mText = "";
	public int fontSize = 16;
	public Effect effectStyle = Effect.None;
	public Color effectColor = Color.black;
	public bool supportEncoding = true;
	public int spacingX, spacingY;

	public string text { get { return mText; } set { mText = value ?? ""; } }

	public void UpdateNGUIText()
	{
		NGUIText.fontSize = fontSize;
		NGUIText.spacingX = spacingX;
		NGUIText.spacingY = spacingY;
		NGUIText.encoding = supportEncoding;
	}

	// Without layout the point can't pick a character: the first link of the text is the one under it.
	public string GetUrlAtPosition(Vector3 worldPos)
	{
		Match m = Regex.Match(mText, @"\[url=([^\]]*)\]");
		return m.Success ? m.Groups[1].Value : null;
	}

	public string printedText { get { return supportEncoding ? NGUIText.StripSymbols(mText) : mText; } }
}

public class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }

	public Type type = Type.Simple;
	float mFillAmount = 1f;
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UISprite : UIBasicSprite
{
	UIAtlas mAtlas;
	string mSpriteName;
	[System.NonSerialized] UISpriteData mBlank;

	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }

	// A sprite without its atlas (blank art) answers with a blank entry of its own size.
	public UISpriteData GetAtlasSprite()
	{
		UISpriteData sd = mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
		if (sd != null) return sd;
		if (mBlank == null) { mBlank = new UISpriteData(); mBlank.SetRect(0, 0, width, height); }
		mBlank.name = mSpriteName;
		return mBlank;
	}

	public override void MakePixelPerfect()
	{
		UISpriteData sd = mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
		if (sd == null || type == Type.Sliced || type == Type.Tiled) return;
		SetDimensions(sd.width + sd.paddingLeft + sd.paddingRight, sd.height + sd.paddingTop + sd.paddingBottom);
	}
}

public class UITexture : UIBasicSprite
{
	Texture mTexture;
	public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }

	public override void MakePixelPerfect()
	{
		if (mTexture != null) SetDimensions(mTexture.width, mTexture.height);
	}
}

public class UIPanel : UIRect
{
	float mAlpha = 1f;
	public int depth;
	public Vector4 baseClipRegion;
	public Vector2 clipSoftness;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}
