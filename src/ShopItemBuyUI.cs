/*
 * Holds the purchase form's widgets for ShopItemBuyFrame: close and buy buttons, goods name and
 * image, name and email inputs, the remember toggle, and title labels filled by InitLang.
 */
using UnityEngine;

public class ShopItemBuyUI : MonoBehaviour
{
    /**关闭按钮**/
    public UIButton btnClose;
    /**商品名称**/
    public UILabel labGoodsName;
    /**商品图片**/
    public UITexture imgGoods;
    /**姓**/
    public UIInput inputFirstName;
    /**名**/
    public UIInput inputLastName;
    /**邮箱**/
    public UIInput inputEmail;
    /**记住姓名和邮箱**/
    public UIToggle toggleRemember;
    /**购买按钮**/
    public UIButton btnBuy;
    /**购买标签**/
    public UILabel labBtnBuy;
    public UILabel TitleFirstName;
    public UILabel TitleLastName;
    public UILabel TitleEmail;
    public UILabel TitleToggleRemember;
    public UILabel TitleNote;
}
