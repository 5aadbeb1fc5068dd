/*
 * Packs textures into NGUI atlases built at run time, one numbered series of 1024x1024 atlases per
 * type string, and reports through a callback which atlas holds each sprite. CreateAtlas maps a
 * type-and-name key to the type's current atlas, reserves a rectangle with addSpriteRect, and
 * moves to the type's next atlas when the rectangle does not fit. The pixel copy and the matching
 * mask copy run later in the addSprite coroutine. Three static dictionaries, shared by every call,
 * hold the atlases by index, the current atlas number per type, and the atlas index for each key.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class NGUIAtlasRuntimeHelper {

	/// <summary>
	/// Atlas index such as Icon_2 to atlas; per type, the current atlas number, starting at 1; and
	/// key such as Icon_Atlas_a to atlas index.
	/// </summary>
	private static Dictionary<string, UIAtlas> _dicAtlas = new Dictionary<string, UIAtlas>();
	private static Dictionary<string, int> _dicAtlasTypeNum = new Dictionary<string, int>();
	private static Dictionary<string, string> _dicSpriteForAtlas = new Dictionary<string, string>();

	public static void CreateAtlas(Texture2D srcTex, string type, object obj, Transform parent, System.Action<string, object, UIAtlas> action) {
		string spriteName = srcTex.name;
		// A texture already mapped skips packing and gets its callback at once, even while the
		// pixels of the first request are still waiting in the coroutine.
		if (HasAtlas(spriteName, type)) {
			if (action!=null) {
				action(spriteName, obj, GetAtlas(spriteName, type));
			}
			return;
		}
		string spkey = getSpriteForAtlasKey(spriteName, type);
		string atlasIndex = addAtlasIndex(type, spkey, parent);
		UIAtlas atlas = _dicAtlas[atlasIndex];

		Rect tarRect = new Rect();
		tarRect = addSpriteRect(atlas, spriteName, srcTex.width, srcTex.height, atlasIndex, type, spkey, parent);
		// Both coordinates at -1 mean the current atlas is full: the type moves to its next atlas
		// number and the key is remapped before one more try.
		if (tarRect.x<0 && tarRect.y<0) {
			_dicAtlasTypeNum[type] += 1;
			_dicSpriteForAtlas.Remove(spkey);
			atlasIndex = addAtlasIndex(type, spkey, parent);
			atlas = _dicAtlas[atlasIndex];
			tarRect = addSpriteRect(atlas, spriteName, srcTex.width, srcTex.height, atlasIndex, type, spkey, parent);
		}

		// The sprite entry is already in spriteList, so later calls pack around it before its
		// pixels are copied.
		AppThread.AppStartCoroutine(addSprite(tarRect, atlas, srcTex, obj, action));
	}

	private static string addAtlasIndex(string type, string spkey, Transform parent) {
		if (!_dicAtlasTypeNum.ContainsKey(type)) {
			_dicAtlasTypeNum.Add(type, 1);
		}
		int atlasTypeNum = _dicAtlasTypeNum[type];
		string atlasIndex = getAtlasIndex(type, atlasTypeNum);
		if (!_dicSpriteForAtlas.ContainsKey(spkey)) {
			_dicSpriteForAtlas.Add(spkey, atlasIndex);
		}
		if (!_dicAtlas.ContainsKey(atlasIndex)) {
			_dicAtlas.Add(atlasIndex, newAtlasMono(atlasIndex, parent));
		}
		return atlasIndex;
	}

	/// <summary>
	/// Row packing with a 1-pixel gap; start_x and start_y are bottom-left pixel coordinates as
	/// SetPixels uses, while the sprite data stores y from the top. Example on a 1024 atlas: after
	/// a sprite at x 900, width 100, a 64x64 sprite needs 900+100+1+64=1065 &gt; 1024, so it starts
	/// a new row at x 1; with a row whose tallest sprite is 128 at y 1, it lands at y 130, stored
	/// as 1024-(130+64)=830.
	/// </summary>
	private static Rect addSpriteRect(UIAtlas atlas, string spriteName, int width, int height, string atlasIndex, string type, string spkey, Transform parent) {
		int start_x = 1;
		int start_y = 1;
		int max_height = 0;
		int gap = 1;
		Rect info = new Rect();
		UISpriteData data = new UISpriteData();
		Texture2D atlasTex = (Texture2D)atlas.texture;
		data.name = spriteName;
		if (atlas.spriteList.Count>0) {
			UISpriteData tarData = atlas.spriteList[atlas.spriteList.Count-1];
			// Walks back through the current row, which begins at the sprite placed at x 1, to
			// find the row's tallest height.
			for (int i = atlas.spriteList.Count-1; i >= 0; i--) {
				max_height = Mathf.Max(max_height, atlas.spriteList[i].height);
				if (atlas.spriteList[i].x<=gap) {
					break;
				}
			}
			start_y = atlasTex.height-tarData.y-tarData.height;
			if (tarData.x+tarData.width+gap+width>atlasTex.width) {
				start_x = gap;
				start_y += max_height+gap;
			}
			else {
				start_x = tarData.x+tarData.width+gap;
			}
			if (start_y+height>atlasTex.height) {
				start_x = start_y = -1;
			}
		}
		if (start_x>-1 && start_y>-1) {
			data.SetRect(start_x, atlasTex.height-(start_y+height), width, height);
			atlas.spriteList.Add(data);
			info.x = start_x;
			info.y = start_y;
			info.width = data.width;
			info.height = data.height;
			_dicAtlas[atlasIndex] = atlas;
		}
		else {
			info.x = info.y = -1;
			info.height = info.width = 0;
		}
		return info;
	}

	private static IEnumerator addSprite(Rect rect, UIAtlas atlas, Texture2D srcTex, object obj, System.Action<string, object, UIAtlas> action) {
		yield return new WaitForFixedUpdate();
		Texture2D tex = (Texture2D)atlas.texture;
		string name = srcTex.name;
		if (rect.x>=0 && rect.y>=0) {
			lock(tex) {
				tex.SetPixels((int)rect.x, (int)rect.y, (int)rect.width, (int)rect.height, srcTex.GetPixels());
				tex.Apply();

				Texture2D iconMask = (Texture2D)atlas.spriteMaterial.GetTexture("_IconMaskTex");
				Texture2D mask = (Texture2D)atlas.spriteMaterial.GetTexture("_MaskTex");
				// A sprite larger than the mask gets a temporary texture of its own size holding
				// the centred part of the mask; otherwise the centred sprite-sized part is copied,
				// e.g. 64x64 from a 128x128 mask starts at 32,32.
				if (rect.width>mask.width || rect.height>mask.height) {
					Texture2D mk = new Texture2D((int)rect.width, (int)rect.height, mask.format, false, false);
					int w = Mathf.Min(mk.width, mask.width);
					int h = Mathf.Min(mk.height, mask.height);
					int x = (mk.width - w)/2;
					int y = (mk.height - h)/2;
					mk.SetPixels(x, y, w, h, mask.GetPixels((mask.width - w)/2, (mask.height - h)/2, w, h));
					iconMask.SetPixels((int)rect.x, (int)rect.y, (int)rect.width, (int)rect.height, mk.GetPixels());
					Object.Destroy(mk);
				}
				else {
					iconMask.SetPixels((int)rect.x, (int)rect.y, (int)rect.width, (int)rect.height,
						mask.GetPixels((mask.width - (int)rect.width)/2, (mask.height - (int)rect.height)/2, (int)rect.width, (int)rect.height));
				}
				iconMask.Apply();

				iconMask = null;
				mask = null;
			}

			srcTex = null;
		}
		if (action!=null) {
			action(name, obj, atlas);
		}
	}

	public static UIAtlas GetAtlas(string spriteName, string type) {
		UIAtlas atlas = null;
		string spkey = getSpriteForAtlasKey(spriteName, type);
		// Two lookups, key to atlas index and then index to atlas; the result is null if either is
		// missing.
		if (_dicSpriteForAtlas.ContainsKey(spkey)) {
			spkey = _dicSpriteForAtlas[spkey];
			atlas = _dicAtlas.ContainsKey(spkey)?_dicAtlas[spkey]:null;
		}
		return atlas;
	}

	public static bool HasAtlas(string spriteName, string type) {
		return _dicSpriteForAtlas.ContainsKey(getSpriteForAtlasKey(spriteName, type));
	}

	private static string getSpriteForAtlasKey(string spriteName, string type) {
		return string.Format("{0}_Atlas_{1}", type, spriteName);
	}

	private static string getAtlasIndex(string type, int num) {
		return string.Format("{0}_{1}", type, num);
	}

	private static UIAtlas newAtlasMono(string atlasIndex, Transform parent) {
        GameObject go = new GameObject(atlasIndex);
		go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		UIAtlas atlas = go.AddComponent<UIAtlas>();
		// Each atlas gets its own copy of the material and two cleared 1024x1024 ARGB32 textures
		// without mipmaps, the main texture and _IconMaskTex.
		Material source = Resources.Load<Material>("Material/AtlasMat");
		atlas.spriteMaterial = Object.Instantiate<Material>(source);
		Texture2D tex = new Texture2D(1024, 1024, TextureFormat.ARGB32, false, false);
		Texture2D iconMask = new Texture2D(1024, 1024, TextureFormat.ARGB32, false, false);
		Color[] colors = new Color[1024*1024];
		for (int i = 0; i < colors.Length; i++) {
			colors[i] = Color.clear;
		}
		tex.SetPixels(colors);
		tex.Apply();
		atlas.spriteMaterial.mainTexture = tex;
		iconMask.SetPixels(colors);
		iconMask.Apply();
		atlas.spriteMaterial.SetTexture("_IconMaskTex", iconMask);
		GameObject.DontDestroyOnLoad(go);
		return atlas;
	}
}
