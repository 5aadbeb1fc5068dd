/*
 * Scrolls a tiled NGUI sprite's image vertically by advancing borderBottom at spend pixels per
 * second. The offset wraps within 0 to the image height minus the sprite's height. Scrolling runs
 * only if a UISprite was found in Start and moveDirection is Vertical.
 */
using UnityEngine;

/// <summary>
/// Sprite animator -- attach to a sprite to automatically treat it as a tiled sprite.
/// </summary>

[ExecuteInEditMode]
public class SpriteUVMove : MonoBehaviour
{
	public int spend = 100;

	int _imgWidth = 60;
	int _imgHeight = 60;

	UISprite _sprite;
	UISpriteData _spriteData;
	bool isMove = false;
	public UVMoveDirection moveDirection = UVMoveDirection.Vertical;
	float borderval = 0.0f;

	void Start ()
	{
		_sprite = gameObject.GetComponent<UISprite>();
		if (_sprite != null) {
			_sprite.type = UIBasicSprite.Type.Tiled;

			_spriteData = _sprite.GetAtlasSprite ();
			_imgWidth = _spriteData.width + _spriteData.paddingLeft + _spriteData.paddingRight;
			_imgHeight = _spriteData.height + _spriteData.paddingTop + _spriteData.paddingBottom;
			isMove = true;
		}
		
	}
	void Update(){
		if (isMove && moveDirection == UVMoveDirection.Vertical) {
			borderval += spend * Time.deltaTime;
			// With an image 300 high and a sprite 100 high, the offset wraps to 0 at 200; a
			// negative spend wraps it to 200 instead.
			if (borderval >= _imgHeight - _sprite.height) {
				borderval = 0;
			} else if (borderval < 0) {
				borderval = _imgHeight - _sprite.height;
			}
			// The fractional offset is kept in borderval and only truncated when written, so slow
			// speeds still add up.
			_spriteData.borderBottom = (int)borderval;
			_sprite.MarkAsChanged ();
		}
	}
}
