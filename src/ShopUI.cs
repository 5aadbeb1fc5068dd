/*
 * Shop screen widgets: an advertisement texture, close, info and left/right buttons, a diamond
 * label, a scrolling grid of goods types, and a paged, centered grid of shop items, plus prefabs
 * for type entries, item pages and items.
 */
using UnityEngine;

public class ShopUI : MonoBehaviour
{
    //广告
    public UITexture advertisement;
    public UIButton closeBtn;
    public UILabel closeBtnLabel;
    public GameObject offset;

    public UIButton btnClose;
    public UIButton btnBuyInfo;
    public UIButton btnLeft;
    public UIButton btnRight;
    public UILabel labDiamond;

    //商品类型
    public ShopTypeItem goodsTypeItemPrefab;
    public UIGrid typeGrid;
    public UIScrollView typeScrollView;

    //商品分页
    public ShopItemPage shopItemPagePrefab;
    public ShopItem showItemPrefab;
    public UIGrid gridShopPage;
    public UIScrollView scrollViewShop;
    public UICenterOnChild pageCenterOnChild;
}
