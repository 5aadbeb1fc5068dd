/*
 * Scene references for the free wheel: buttons, wheel and cursor collider, per-slot labels and
 * icons, and the gained-award table.
 */
using UnityEngine;


public class FreeWheelUI : MonoBehaviour
{
	public UIButton btnClose;
	public UIButton btnSpin;
	public GameObject goWhele;
	public BoxCollider2D bcWheelCursor;
	public UILabel[] labAwardList;
	public UISprite[] spAwardImgList;
	public UILabel labLeftNum;
	public UILabel TitleLeftNum;

	public UITable tabAddAward;
	public UISprite spAddAwardIcon;
	public UILabel labAddAward;
}
