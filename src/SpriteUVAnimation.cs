/*
 * Plays a sprite sheet through a tiled NGUI sprite. Start sizes the sprite to one frame, counts
 * the frames across and down the atlas image, and scales the object to the display size. A
 * coroutine, restarted on every enable, shows one frame every 1/fps seconds by shifting borderLeft
 * and borderBottom. Frames advance left to right, then move down a row, and wrap back to the first
 * frame.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Sprite animator -- attach to a sprite to automatically treat it as a tiled sprite.
/// </summary>

[ExecuteInEditMode]
public class SpriteUVAnimation : MonoBehaviour
{
	public int showWidth = 60;
	public int showHeight = 60;
	public int oneImgWidth = 60;
	public int oneImgHeight = 60;
	public int fps = 3;

	int _currIndex;

	int _imgWidth = 60;
	int _imgHeight = 60;
	int _xNum = 1;
	int _yNum = 1;

	UISprite _sprite;
	UISpriteData _spriteData;


	void Start ()
	{
		_sprite = gameObject.GetComponent<UISprite>();

		_sprite.SetDimensions(oneImgWidth, oneImgHeight) ;
		_sprite.type = UIBasicSprite.Type.Tiled;

		_spriteData = _sprite.GetAtlasSprite();
		_imgWidth = _spriteData.width + _spriteData.paddingLeft + _spriteData.paddingRight;
		_imgHeight = _spriteData.height + _spriteData.paddingTop + _spriteData.paddingBottom;

		// A partial column or row still counts as a frame: an image 130 wide with 60-wide frames
		// gives 3 columns.
		_xNum = (int)Mathf.Ceil( (float)_imgWidth / (float)oneImgWidth) ;
		_yNum = (int)Mathf.Ceil( (float)_imgHeight / (float)oneImgHeight);
		// Displaying 120x120 from 60x60 frames gives a scale of (2, 2, 1).
		gameObject.transform.localScale = new Vector3( (float)showWidth / (float)oneImgWidth, (float)showHeight / (float)oneImgHeight, 1);
		
	}


	void OnEnable ()
	{
		// Stops any earlier coroutine, so re-enabling restarts the animation at frame 0 rather
		// than running two loops.
		StopAllCoroutines();
		StartCoroutine( SetSpriteImg() );
	}


	IEnumerator SetSpriteImg()
	{
		// Wait a frame for the frame to be initialized
		yield return null;

		_currIndex = 0;


		while (enabled)
		{
			int xIndex = _currIndex % _xNum;
			int yIndex = _currIndex / _xNum;
			// With 3 columns, frame 4 gives xIndex 1 and yIndex 1; the border shifts the visible
			// window to that column and row.
			_spriteData.borderLeft = xIndex * _sprite.width - _spriteData.paddingLeft;
			_spriteData.borderBottom = _imgHeight - ((yIndex + 1) * _sprite.height + _spriteData.paddingTop);
			_sprite.MarkAsChanged();

			++_currIndex;
			_currIndex = _currIndex % (_xNum*_yNum);
			yield return new WaitForSeconds(1f / fps);
		}
	}
}
