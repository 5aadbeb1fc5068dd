/*
 * One bet button per symbol on the Mary bet panel. Initialize parents the view under its button,
 * hooks click and press handlers that raise this symbol's bet through MaryGameDataPool, and shows
 * the bet count and odds. Holding the button past 0.35 s repeats the increase from Update. Crazy
 * mode swaps the sprites and disables the button.
 */
using UnityEngine;
using System;

public class MarySymbolBetItem : MonoBehaviour
{
    public UISprite imgSymbol;
    public UILabel labBetNum;
    public UILabel labWinVal;

    private UIButton _btnParent;
    private EMarySymbolType _symbolType = EMarySymbolType.S01;
    private int _index;
    private bool _isCanBet = true;
    /// <summary>
    /// Set by the press handler and read each frame by Update for hold-to-repeat.
    /// </summary>
    private bool _ispress;
    private DateTime _pressTime = DateTime.Now;
    /// <summary>
    /// Frame time accumulated between repeated increases while the button is held.
    /// </summary>
    private float presstiem;

    public void Initialize(UIButton btnParent, int index, EMarySymbolType pSymbolType)
    {
        _btnParent = btnParent;
        _index = index;
        symbolType = pSymbolType;
        this.transform.parent = btnParent.transform;
        this.transform.localPosition = Vector3.zero;
        this.transform.localRotation = Quaternion.identity;
        this.transform.localScale = Vector3.one;
        this.name = "Symbol" + index.ToString("00");
        this.gameObject.SetActive(true);
        UIEventListener.Get(btnParent.gameObject).onClick = (go) =>
        {
            // Plays the decrease sound when the bet already sits at the BetNum ceiling and the add
            // sound otherwise; AddBetOne is called in both cases.
            if (MaryGameDataPool.BetNum[index] == MaryGameMgr.BetNum)
            {
               
                AudioHelper.PlayButtonAudio(EAudioButton.Decrease);

            }
            else
            {
                
                AudioHelper.PlayButtonAudio(EAudioButton.Add);

            }
            MaryGameDataPool.AddBetOne(_index);
            UpdateBetNum();
        };
        UIEventListener.Get(btnParent.gameObject).onPress = (go, isPress) =>
        {
            _ispress = isPress;
            if (isPress)
                _pressTime = DateTime.Now;
        };
        UpdateBetOdds();
        UpdateBetNum();
    }

    public EMarySymbolType symbolType
    {
        set
        {
            _symbolType = value;
            imgSymbol.spriteName = _symbolType.ToString().ToLower() ;
            // Bar50 hides its symbol image, and ChangeMode does not show it again.
            if (_symbolType == EMarySymbolType.Bar50)
            {
                imgSymbol.gameObject.SetActive(false);
            }
            
        }
        get
        {
            return _symbolType;
        }
    }

    /// <summary>
    /// Crazy mode appends "g" to the sprite name for symbol types declared at or before Bar and
    /// switches to the g button sprites; setBetEnabled then disables the button.
    /// </summary>
    public void ChangeMode()
    {
        string imgSpritName = _symbolType.ToString().ToLower();
        if (MaryGameDataPool.isCrazyMode)
        {
            if (_symbolType <= EMarySymbolType.Bar)
            {
                imgSpritName += "g";
            }
            _btnParent.normalSprite = "bet_upg";
            _btnParent.pressedSprite = "bet_downg";
        }
        else
        {
            _btnParent.normalSprite = "bet_up";
            _btnParent.pressedSprite = "bet_down";
        }
        imgSymbol.spriteName = imgSpritName;
        UpdateBetOdds();
        setBetEnabled();
    }

    public void IsCanBet(bool val)
    {
        _isCanBet = val;
        setBetEnabled();
    }

    /// <summary>
    /// Betting needs both the IsCanBet flag and normal mode.
    /// </summary>
    private void setBetEnabled()
    {
        if (_isCanBet && !MaryGameDataPool.isCrazyMode)
        {
            _btnParent.isEnabled = true;
        }
        else
        {
            _btnParent.isEnabled = false;
        }
    }

    public void UpdateBetNum()
    {
        labBetNum.text = MaryGameDataPool.BetNum[_index].ToString();
    }

    public void UpdateBetOdds()
    {
        labWinVal.text = MaryGameDataPool.GetBetOdds(_index).ToString();
    }

    void Update()
    {
        if (_ispress)
        {
            // Repeats only after 0.35 s of holding and while the bet is below the ceiling. It adds
            // one per 0.05 s of accumulated frame time, which at 60 fps is about every third or
            // fourth frame.
            if ((DateTime.Now - _pressTime).TotalSeconds > 0.35f && MaryGameDataPool.BetNum[_index]<MaryGameMgr.BetNum)
            {
                presstiem += Time.deltaTime;
                if (presstiem > 0.05f)
                {
                    presstiem = 0f;
                    AudioHelper.PlayButtonAudio(EAudioButton.Add);
                    MaryGameDataPool.AddBetOne(_index);
                    UpdateBetNum();
                }
            }
        }
    }
}
