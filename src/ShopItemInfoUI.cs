/*
 * Scene references for the goods detail popup: image and text labels, the explanation and terms
 * links, the accept-terms toggle and the Get button.
 */
using UnityEngine;

public class ShopItemInfoUI : MonoBehaviour 
{
    public UIButton btnClose;

    public UILabel labBlockTitle;
    public UITexture imgGoods;
    public UILabel labGoodsName;
    public UILabel labDescription;
    public UILabel labNotice;
    public UILabel labValue;

    public UILabel labExplainLink;
    public UILabel labClauseLink;

    public UILabel TitleAccept;
    public UIToggle toggleAcceptClause;


    public UIButton btnGet;
}
