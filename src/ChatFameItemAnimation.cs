/*
 * Plays a frame animation on an NGUI sprite by treating its atlas sprite as a grid of oneImgWidth
 * by oneImgHeight frames. Start measures the sheet, sets the sprite to a single frame drawn as a
 * tiled sprite, and scales the object to showWidth by showHeight. OnEnable restarts a coroutine
 * that waits one frame, so that Start has run, then shifts the sprite's border values to the next
 * frame at fps frames per second. When IsPressAnim is on, a collider and a scale tween are added:
 * a press enlarges the object, and a release inserts a "[:n]" face code into insertTextInput and
 * raises onSelect.
 */
using UnityEngine;
using System.Collections;

public class ChatFameItemAnimation : MonoBehaviour {

    public delegate void OnSelectCallback();
    public OnSelectCallback onSelect;

    public static ChatFameItemAnimation current;

    public int showWidth = 60;
    public int showHeight = 60;

    public int oneImgWidth = 60;
    public int oneImgHeight = 60;

    public int fps = 3;

    public UIInput insertTextInput;


    private int _imgWidth = 60;
    private int _imgHeight = 60;

    private int _xNum = 1;
    private int _yNum = 1;
    private int _currIndex = 0;


    private UISprite _sprite;
    private UISpriteData _spriteData;
    private BoxCollider selBoxColl;

    private bool _isPressAnim = false;
    private bool isPressed;
    private TweenScale twScale;

    void Start() {
        _sprite = gameObject.GetComponent<UISprite>();
        _sprite.SetDimensions(oneImgWidth, oneImgHeight);
        _sprite.type = UIBasicSprite.Type.Tiled;

        _spriteData = _sprite.GetAtlasSprite();
        // The full sheet size includes padding on both sides, so it is the whole grid and not one
        // frame.
        _imgWidth = _spriteData.width + _spriteData.paddingLeft + _spriteData.paddingRight;
        _imgHeight = _spriteData.height + _spriteData.paddingTop + _spriteData.paddingBottom;

        // Integer division gives the grid size; for example, a 240 by 120 sheet with 60 by 60
        // frames gives 4 columns and 2 rows.
        _xNum = _imgWidth / oneImgWidth;
        _yNum = _imgHeight / oneImgHeight;
        
        // The scale maps one frame to the display size; for example, showWidth 90 with oneImgWidth
        // 60 gives 1.5.
        gameObject.transform.localScale = new Vector3(((float)showWidth) / oneImgWidth, ((float)showHeight) / oneImgHeight, 1);
    }

    void OnEnable() {
        StopAllCoroutines();
        StartCoroutine(SetSpriteImg());
    }

    /// <summary>
    /// 开启动画
    /// </summary>
    IEnumerator SetSpriteImg() {
        yield return null;
        _currIndex = 0;
        while (true) {
            // Frames are read row by row: with 4 columns, index 5 is column 1, row 1.
            int xIndex = _currIndex % _xNum;
            int yIndex = _currIndex / _xNum;
            _spriteData.borderLeft = xIndex * oneImgWidth - _spriteData.paddingLeft;
            // The bottom border is counted up from the bottom of the sheet, so row 0 is the top
            // row of frames.
            _spriteData.borderBottom = (_imgHeight - (yIndex + 1) * oneImgHeight - _spriteData.paddingTop);
            _sprite.MarkAsChanged();
            _currIndex++;
            // Wraps back to frame 0 after the last cell; with 4 by 2 frames, index 8 becomes 0.
            _currIndex = _currIndex % (_xNum * _yNum);
            // At fps 3, each frame stays about 0.33 seconds.
            yield return new WaitForSeconds(1f / fps);
        }
    }

    public string SpriteName {
        get {
            return _spriteData == null ? string.Empty : _spriteData.name;
        }
    }
    
    //是否事件动画
    public bool IsPressAnim {
        get {
            return _isPressAnim;
        }
        set {
            if (_isPressAnim != value) {
                _isPressAnim = value;
                // The collider is sized from _imgWidth and _imgHeight as they are at this moment,
                // which are the 60 defaults until Start has measured the sheet.
                if (_isPressAnim && selBoxColl == null) {
                    selBoxColl = gameObject.AddComponent<BoxCollider>();
                    selBoxColl.size = new Vector3(_imgWidth, _imgHeight);
                    if (twScale == null) {
                        twScale = gameObject.AddComponent<TweenScale>();
                        twScale.from = Vector3.one;
                        twScale.to = Vector3.one * 1.5f;
                        twScale.duration = 0.05f;
                        // The tween plays once from scale 1 to 1.5 over 0.05 seconds and stays
                        // disabled until OnPress plays it.
                        twScale.style = UITweener.Style.Once;
                        twScale.enabled = false;
                    }
                }
                else if (!_isPressAnim && selBoxColl != null) {
                    Destroy(selBoxColl);
                    selBoxColl = null;
                    if (twScale != null) {
                        Destroy(twScale);
                    }
                    twScale = null;
                }
            }
        }
    }

    /// <summary>
    /// NGUI sends this on press and on release; nothing happens unless IsPressAnim has added the
    /// tween.
    /// </summary>
    void OnPress(bool pressed) {
        if (!IsPressAnim) {
            return;
        }
        isPressed = pressed;
        twScale.enabled = true;
        // On release the face code is inserted first, the tween then shrinks the item back from
        // 1.5, and onSelect runs last.
        if (!isPressed) {
            SelectFaceEvent();
            twScale.ResetToBeginning();
            twScale.PlayReverse();
            if (onSelect != null) onSelect();
        }
        else {
            twScale.PlayForward();
        }
    }

    public void SelectFaceEvent() {
        // Strips "Face" from the sprite name and parses the rest, so "Face12" gives 12; a name
        // that is not of that form makes int.Parse throw.
        int faceIndex = int.Parse(SpriteName.Replace("Face", string.Empty));
        if (insertTextInput != null) {
            UIInput.selection = insertTextInput;
            int selectStart = insertTextInput.cursorPosition;
            // The cursor position is clamped to the text length, so the code is inserted at the
            // cursor, or at the end if the cursor is past it.
            selectStart = Mathf.Clamp(selectStart, 0, insertTextInput.value.Length);
            insertTextInput.value = insertTextInput.value.Insert(selectStart, "[:" + faceIndex + "]");
        }
    }
}
