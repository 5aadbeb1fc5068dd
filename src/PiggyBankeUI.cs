/*
 * Holds the piggy bank window's inspector-assigned buttons and labels.
 */
using UnityEngine;

public class PiggyBankeUI : MonoBehaviour
{
    public UIButton btnClose;
    public UIButton btnBuy;
    public UILabel labMoney;
    public UILabel TitlePiggy;
    public UILabel TitleTotalAward;
}
