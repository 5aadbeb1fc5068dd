/*
 * Holds the widget references WinEffectFrame uses: big, normal and crazy effect objects, the logo,
 * the money labels, the buttons and the button grid.
 */
using UnityEngine;

public class WinEffectUI : MonoBehaviour {
	
	public GameObject goWinEff;
	
	public GameObject goNormalWinEff;
	
	public GameObject goWinCrazy;
	
	public UISprite spWinEffLogo;
	
	public UIButton btnWinEffClose;
	
	public UILabel labWinEffMoney;
	
	public UIButton btnWinEffectShare;
	
	public UILabel btnWinEffectShareTitle;
	
	public UIButton btnWinEffectAgain;
	
	public UILabel btnWinEffectAgainTitle;
	
	public UILabel labNormalWinEff;
	
	public UITweener twNormalWin;

	public UIGrid btnGrid;
}
