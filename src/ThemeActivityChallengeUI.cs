/*
 * Inspector-wired NGUI references for the challenge popup; the frame uses index i of each array
 * for area or challenge type i + 1.
 */
using UnityEngine;

public class ThemeActivityChallengeUI : MonoBehaviour
{
    public UIButton btnClose;
    public UISprite[] spMaxAwardIcon;
    public UILabel[] labMaxAward;
    public UILabel[] labBatMoney;
    public UIButton[] btnChallenges;

    public UILabel TitleSayInfo;
    public UILabel[] TitleZoneName;
    public UILabel[] TitleMaxAward;
    public UILabel[] TitleBatMoney;
}
