/*
 * Scene references for the bonus result screen: bet, percentage and win labels, return button,
 * exit countdown and titles.
 */
using UnityEngine;

public class SmallGameClosingUI : MonoBehaviour 
{
    public UILabel labBetMoney;
    public UILabel labMutl;
    public UILabel labGetMoney;

    public UIButton btnReturn;

    public UILabel labAutoExit;



    public UILabel TitleResult;
    public UILabel TitleBetMoney;
    public UILabel TitleMult;

    public UILabel TitleTotal;

}
