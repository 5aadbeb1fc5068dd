/*
 * Holds the inspector references for the VIP panel in three groups: the main comparison view, the
 * level table, and the level carousel with its arrows. VipFrame reads all of them and instantiates
 * the item prefabs.
 */
using UnityEngine;

public class VipUI : MonoBehaviour
{
    public UIButton btnClose;
    public UISlider progressVipExp;
    public UILabel labTitle;
    public UIButton btnVipList;
    public UIButton btnPay;
    public GameObject btnExplain;
    //主对比
    public GameObject MainInfo;
    public UILabel TitleLeftLevel;
    public UILabel TitleLeftLevelName;
    public UISprite vipLeftLevelIcon;
    public UIGrid gridLeftList;
    public UILabel TitleRightLevel;
    public UILabel TitleRightLevelName;
    public UISprite vipRightLevelIcon;
    public UIGrid gridRightList;
    public VipTypeItem typeItemPrefab;

    //列表
    public GameObject ListInfo;
    public UILabel TitleVipLevel;
    /// <summary>
    /// setListPageData fills one icon per entry, computing its level as page * 5 + slot.
    /// </summary>
    public UISprite[] spIconList;
    public GameObject CurrLevelMask;
    public UIScrollView listScrollView;
    public UIGrid listGrid;
    public VipListItem listItemPrefab;

    //ItemList
    public UIButton leftBtn;
    public UIButton rightBtn;
    public UICenterOnChild centerOnChild;
    public VipTurnPageItem turnPrefab;
    public UIGrid turnGird;
    public VipTypeItem turnTypePrefab;
}
