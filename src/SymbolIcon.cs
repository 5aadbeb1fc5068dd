/*
 * Drives one reel symbol tile. Initialize attaches it under a slot column and sets its symbol, and
 * the symbolType setter swaps its picture and its BONUS, WILD or scatter caption. SetSelect shows
 * a numbered line frame with scale and rotation tweens plus the matching special effect, and the
 * selection clears itself when the scale tween finishes. The effect and selection methods return
 * early when the Unity object has been destroyed.
 */
using UnityEngine;

public class SymbolIcon : MonoBehaviour
{
    public UITexture imgSymbol;
    public UISprite imgChioce;
    public TweenScale tsImgChiose;
    public TweenRotation trImgSymbol;
    public GameObject effBN;
    public GameObject effSC;
    public GameObject effWD;
    public GameObject effBoon;

    public UISprite spWD;

    private BaseSlotColumn _column;
    private SymbolType _symbolType = SymbolType.S01;
    private int _lineNum = -1;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Initialize(BaseSlotColumn column, int index, SymbolType pSymbolType)
    {
        _column = column;
        symbolType = pSymbolType;
        transform.parent = column.transform;
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
        // The index is padded to two digits, so index 7 names the tile Symbol07.
        name = "Symbol" + index.ToString("00");
        gameObject.SetActive(true);

        // Kept as a persistent handler, so each selection highlight lasts one play of the scale
        // tween before SetSelect(false) runs.
        EventDelegate.Add(tsImgChiose.onFinished, new EventDelegate(() =>
        {
            SetSelect(false);
        }), false);
    }

    /// <summary>
    /// 图标id
    /// </summary>
    public SymbolType symbolType
    {
        get { return _symbolType; }
        set
        {
            _symbolType = value;
            imgSymbol.mainTexture = ThemeResources.GetSymbol(value);

            // Net effect: the caption sprite is shown with the matching sprite name for BN, WD and
            // SC and hidden for all other symbols; MakePixelPerfect then sizes it to that sprite.
            spWD.gameObject.SetActive(symbolType == SymbolType.WD);
            switch (symbolType)
            {
                case SymbolType.BN:
                    spWD.gameObject.SetActive(true);
                    spWD.spriteName = "BOUNS";
                    break;
                case SymbolType.WD:
                    spWD.gameObject.SetActive(true);
                    spWD.spriteName = "WILD";
                    break;
                case SymbolType.SC:
                    spWD.gameObject.SetActive(true);
                    spWD.spriteName = "scatter";
                    break;
            }
            spWD.MakePixelPerfect();
        }
    }

    /// <summary>
    /// 位置
    /// </summary>
    public Vector3 LocalPosition
    {
        get { return transform.localPosition; }
        set { transform.localPosition = value; }
    }

    public int LineNum
    {
        get { return _lineNum; }
        set { _lineNum = value; }
    }

    /// <summary>
    /// 显示元宝
    /// </summary>
    public void ShowBoon()
    {
        // Unity's overloaded == makes a destroyed component compare equal to null, so calls on a
        // destroyed tile do nothing.
        if (this == null) return;
        effBoon.SetActive(true);
        var tws = effBoon.GetComponents<UITweener>();
        foreach (var item in tws)
        {
            item.ResetToBeginning();
            item.PlayForward();
        }
    }

    public void HindBoon()
    {
        if (this == null) return;
        effBoon.SetActive(false);
    }

    /// <summary>
    /// 设置选择状态
    /// </summary>
    public void SetSelect(bool isSelect, int lineNum = 0)
    {
        if (this == null) return;
        imgChioce.gameObject.SetActive(isSelect);

        switch (symbolType)
        {
            case SymbolType.BN:
                spWD.gameObject.SetActive(!isSelect);
                effBN.SetActive(isSelect);
                break;
            case SymbolType.WD:
                spWD.gameObject.SetActive(!isSelect);
                effWD.SetActive(isSelect);
                break;
            case SymbolType.SC:
                spWD.gameObject.SetActive(!isSelect);
                effSC.SetActive(isSelect);
                break;
        }

        if (isSelect)
        {
            imgChioce.spriteName = "box" + lineNum.ToString("00");
            tsImgChiose.ResetToBeginning();
            tsImgChiose.PlayForward();
            trImgSymbol.ResetToBeginning();
            trImgSymbol.PlayForward();
        }
        else
        {
            // Deselecting sets the symbol upright again and stops the rotation tween, so a
            // selection interrupted mid-spin does not stay tilted.
            imgSymbol.transform.rotation = Quaternion.identity;
            trImgSymbol.enabled = false;
        }
    }
}
