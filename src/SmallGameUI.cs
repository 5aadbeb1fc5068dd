/*
 * Scene references for the bonus round: background, the card grid and the GuessIcon template
 * cloned into it, the claim and return buttons, the end-of-round result panel, and the countdown
 * and title labels.
 */
using UnityEngine;

public class SmallGameUI : MonoBehaviour 
{
    public UITexture Background;

    public UIGrid gridList;
    public GuessIcon guessIcon;

    public UIEventListener btnGetMoney;

    public GameObject gameBody;

    public GameObject goEndInfo;
    public UILabel labBetMoney;
    public UILabel labMutl;
    public UILabel labGetMoney;

    public UIButton btnReturn;

    public UILabel labAutoOpen;
    public UILabel labAutoGet;
    public UILabel labAutoExit;

    public UILabel Title;
    public UILabel TitleResult;
    public UILabel TitleBetMoney;
    public UILabel TitleMult;

    public UILabel TitleTotal;

}
