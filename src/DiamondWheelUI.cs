/*
 * Scene references the diamond wheel frame drives: spin and close buttons, the wheel and cursor
 * collider, prize labels, and the multi-spin result list.
 */
using UnityEngine;


public class DiamondWheelUI : MonoBehaviour
{
	public UIButton btnClose;
	public UIButton btnSpin;
	public UIButton btnSpinMore;
	public GameObject goWhele;
	public BoxCollider2D bcWheelCursor;
	public UILabel[] labAwardList;
	public UILabel labLeftNum;
	public UILabel TitleLeftNum;

	public GameObject goMoreSpinList;
	public GameObject btnCloseMoreList;
	public GameObject listMoreAward;//列表
	public UILabel labMoreAllTotal;
    public UILabel labMoreTitle;
    public AddMoneyEff addMoneyEff;
}
