/*
 * Holds the inspector references BuyMoneyFrame uses: close button, grid and scroll view for the
 * rows, row prefab, and activity banner widgets.
 */
using UnityEngine;

public class BuyMoneyUI : MonoBehaviour {

    public UIButton btnClose;

    public UIGrid listGrid;

    public UIScrollView scrollView;

    public BuyMoneyItem buyMoneyItemPrefab;

    public GameObject goActivity;

    public UILabel labActivityName;

    public UILabel labLeftTiem;

    public UITable tabMoney;

    public UILabel labActivityMoney;

    public UILabel labActivityZZL;

    public UIButton btnActivityBuy;

    public UILabel labBtnActivityBuy;
}
