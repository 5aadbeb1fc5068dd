/*
 * Scene references for the money wheel: spin, close and buy controls, the wheel and cursor
 * collider, prize and title labels, and the worship panel.
 */
using UnityEngine;


public class WheelUI : MonoBehaviour
{
	public GameObject goBuy;
	public UIButton btnClose;
	public UIButton btnSpin;
	public GameObject goWhele;
	public BoxCollider2D bcWheelCursor;
	public UILabel[] labAwardList;
	public UILabel labLeftNum;
	public UIPopupList listBuy;
	public UIButton btnCloleBuy;
	public UIButton btnBuy;
	public UILabel TitleBtnBuy;
	public UILabel TitleLeftNum;
	public UILabel TitleBuyTitle;
	public UILabel TitleBuyCost;


    public WheelWorship worship;
}
