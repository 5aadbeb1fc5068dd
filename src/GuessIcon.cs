/*
 * One card of the bonus pick game. Initialize parents it under a grid and shows the closed face.
 * OpenIcon tweens its rotation to 90 degrees about Y, swaps to the open face showing the
 * multiplier and a random symbol for it, then turns back.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System;
using UnityEngine;

public class GuessIcon : MonoBehaviour 
{
    public UITexture imgGuessIcon;
    public GameObject CloseState;
    public GameObject OpenState;
    public UILabel lblMultiple;

    /// <summary>
    /// Set as soon as OpenIcon is called, not when the flip ends, so a second click during the
    /// animation is already refused.
    /// </summary>
    public bool isOpen = false;

    public void Initialize(GameObject parent)
    {
        this.transform.parent = parent.transform;
        this.transform.localPosition = Vector3.zero;
        this.transform.localRotation = Quaternion.identity;
        this.transform.localScale = Vector3.one;
        
        this.gameObject.SetActive(true);

        CloseState.SetActive(true);
        OpenState.SetActive(false);
    }

    public void OpenIcon(int mult)
    {
        Sequence seq = new Sequence(new SequenceParms());

        seq.Append(HOTween.To(this.gameObject.transform,0.25f,new TweenParms().Prop("rotation",(Vector3.up*90)).Ease(EaseType.Linear)));
        seq.AppendCallback(delegate {
            CloseState.SetActive(false);
            OpenState.SetActive(true);
            lblMultiple.text = mult.ToString();
            lblMultiple.gameObject.SetActive(true);
            // The multiplier is clamped into 1..5 only to pick the symbol set, so 7 uses key 5
            // while the label above still shows 7.
            SymbolType[] arrSymbols = AppSettings.DicSmallGameMultiple[Mathf.Clamp(mult,1,5)];
            imgGuessIcon.mainTexture = ThemeResources.GetSymbol(arrSymbols[UnityEngine.Random.Range(0,arrSymbols.Length)]);
            imgGuessIcon.gameObject.SetActive(true);
        });
        seq.Append(HOTween.To(this.gameObject.transform,0.25f,new TweenParms().Prop("rotation",(Vector3.zero)).Ease(EaseType.Linear).Delay(0.25f)));

        seq.Play();

        isOpen = true;
    }
}
