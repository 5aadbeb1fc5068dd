/*
 * One cell of the Mary ring. It shows its symbol, plus a choice image that MaryGameMgr lights
 * either as the running trail or as a landing, and it holds the tween and extra objects of the
 * landing effect. A selected cell ignores trail updates, so a landing stays lit while the trail
 * passes over it. ChangeMode swaps sprites between normal and crazy mode.
 */
using UnityEngine;

public class MarySymbolItem : MonoBehaviour {
    public UISprite imgSymbol;
    public UISprite imgChioce;
    public UITweener twSelectEff;
    public TweenRotation trSelect;
    public GameObject goMultiWinSelEffect;
    public GameObject goMultiWinSelEffectT;

    private UISprite _spParent;
    private int _index;
    private bool _selected;
    private EMarySymbolType _symbolType = EMarySymbolType.S01;

    /// <summary>
    /// Parents the view under its cell sprite with a zero local transform; index must equal the
    /// cell's position in MaryGameMgr.RollSymbolItems.
    /// </summary>
    public void Initialize(UISprite spParent, int index, EMarySymbolType pSymbolType)
    {
        _spParent = spParent;
        _index = index;
        symbolType = pSymbolType;
        this.transform.parent = spParent.transform;
        this.transform.localPosition = Vector3.zero;
        this.transform.localRotation = Quaternion.identity;
        this.transform.localScale = Vector3.one;
        this.name = "Symbol" + index.ToString("00");
        this.gameObject.SetActive(true);
    }

    public EMarySymbolType symbolType
    {
        set
        {
            _symbolType = value;
            imgSymbol.spriteName = _symbolType.ToString().ToLower() ;
        }
        get
        {
            return _symbolType;
        }
    }

    public int Index
    {
        get
        {
            return _index;
        }
    }

    public void ChangeMode()
    {
        string imgSpritName = _symbolType.ToString().ToLower();
        // The "g" suffix applies only in crazy mode and only to types declared at or before Bar.
        if (_symbolType <= EMarySymbolType.Bar && MaryGameDataPool.isCrazyMode)
        {
            imgSpritName += "g";
        }
        imgSymbol.spriteName = imgSpritName;
        _spParent.spriteName = MaryGameDataPool.isCrazyMode ? "cellg" : "cell";
        imgChioce.spriteName = MaryGameDataPool.isCrazyMode ? "bar_star" : "bar_light_select";
        if (MaryGameDataPool.isCrazyMode)
        {
            trSelect.PlayForward();
        }
        else
        {
            // Disabling the rotation tween stops it where it is, so the rotation is reset by hand.
            trSelect.enabled = false;
            trSelect.transform.rotation = Quaternion.identity;
        }
        // The two choice sprites differ, so the image is resized to the new sprite's native size.
        imgChioce.MakePixelPerfect();
    }

    public void SetTrail(bool val)
    {
        if (!_selected)
        {
            imgChioce.gameObject.SetActive(val);
        }
    }

    public bool Selected
    {
        set
        {
            _selected = value;
            imgChioce.gameObject.SetActive(value);
        }
        get
        {
            return _selected;
        }
    }

    /// <summary>
    /// A mulitShwoType of 1 shows the Train effect object and 2 shows the multi-win one, matching
    /// the values MaryGameMgr passes; 0 plays only the tween and the sound.
    /// </summary>
    public void SetSelectEffect(bool isPlay, int mulitShwoType = 0)
    {
        if (isPlay)
        {
            twSelectEff.ResetToBeginning();
            twSelectEff.PlayForward();
            AudioHelper.PlayEffectAudio(EAudioEffect.Tingdong);
            if (mulitShwoType == 1)
            {
                goMultiWinSelEffectT.SetActive(true);
            }
            else if (mulitShwoType == 2)
            {
                goMultiWinSelEffect.SetActive(true);
            }
            
        }
        else
        {
            // Turning off restores full alpha on the choice image and hides both extra effects,
            // whichever one was shown.
            twSelectEff.enabled = false;
            imgChioce.alpha = 1f;
            goMultiWinSelEffect.SetActive(false);
            goMultiWinSelEffectT.SetActive(false);
        }
    }
}
