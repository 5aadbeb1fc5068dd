/*
 * Scene references for a shop purchase log popup: close button, scrolling grid, row prefab and
 * column title labels.
 */
using UnityEngine;

public class ShopItemBuyLogUI : MonoBehaviour 
{
    public UIButton btnClose;
    public UIScrollView scrollView;
    public UIGrid gridList;
    public ShopItemBuyLogItem itemBuyLogItemPrefab;


    public UILabel TitleYMD;
    public UILabel TitleHM;
    public UILabel TitleUseMoney;
    public UILabel TitleConvent;
    public UILabel TitleNum;
 }
