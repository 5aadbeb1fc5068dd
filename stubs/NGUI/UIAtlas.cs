// Stand-in for NGUI: UIAtlas and UISpriteData, the sprite table of an atlas texture.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteData
{
	public string name = "Sprite";
	public int x, y, width, height;
	public int borderLeft, borderRight, borderTop, borderBottom;
	public int paddingLeft, paddingRight, paddingTop, paddingBottom;

	public void SetRect(int x, int y, int width, int height)
	{
		this.x = x; this.y = y; this.width = width; this.height = height;
	}
}

/// <summary>
/// There is no replacement atlas: NGUI's UIAtlas forwards lookups to its replacement, while this
/// stub only searches its own list.
/// </summary>
public class UIAtlas : MonoBehaviour
{
	Material mMaterial;
	List<UISpriteData> mSprites = new List<UISpriteData>();

	public Material spriteMaterial { get { return mMaterial; } set { mMaterial = value; } }
	public Texture texture { get { return mMaterial != null ? mMaterial.mainTexture : null; } }
	public List<UISpriteData> spriteList { get { return mSprites; } set { mSprites = value; } }

	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		foreach (UISpriteData s in mSprites) if (s != null && s.name == name) return s;
		return null;
	}
}
