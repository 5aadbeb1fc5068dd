/*
 * Holds inspector-assigned references for the double-or-nothing screen: current and collectible
 * money labels, win-count sprites, the collect button, the two chests with their flash tweens and
 * open or error states, and the all-win effect.
 */
using UnityEngine;

/// <summary>
/// One-大小挑战界面
/// </summary>
public class PatBigSmallUI : MonoBehaviour
{
    #region 1、2 大小问答界面
    public UITexture Background;
    public LabelMoney lblCurrMoney;
    public LabelMoney lblGetMoney;
    public UISprite[] arrImgWinNum;
    public UIButton btnGetMoney;
    //宝箱
    public GameObject leftBox;
    public GameObject rightBox;
    public TweenAlpha twLeftBoxFlash;
    public TweenAlpha taRightBoxFlash;
    public GameObject leftOpen;
    public GameObject leftError;
    public GameObject rightOpen;
    public GameObject rightError;
    //全胜特效
    public GameObject allWinEffect;
    public UILabel labWinMoneyEff;

    /// <summary>
    /// Localized title labels for this screen.
    /// </summary>
    public UILabel TitleTop;
    public UILabel TitleBetMoney;
    public UILabel TitleWinMoney;
    public UILabel TitleGetMoney;
    #endregion
}
