/*
 * Scene references for the purchase result popup's button and labels.
 */
using UnityEngine;

public class ShopItemBuyMessageUI : MonoBehaviour 
{
    public UIButton btnClose;
    public UILabel labContent;
    public UILabel labContinueTitle;


}
