/*
 * Shows the current worship entry from WheelDataPool (name, level, score, rank sprite and reward).
 * Its worship button calls WheelFrame.Worship only when it is time, the reward is not yet received
 * and WorshipBuootnEnable is true. Update refreshes the countdown about once a second. A change in
 * whether it is time to claim re-runs UpdateWorshipInfo, which swaps the countdown for the button
 * title. A reward of type 3 is shown as a description that opens an image panel when clicked.
 */
using UnityEngine;

public class WheelWorship : MonoBehaviour
{	
	public UILabel labName;
	public UILabel labLevel;
	public UISprite spRank;
	public UITexture imgFace;
	public LabelMoney labScore;
	public UISprite iconAward;
	public UILabel labAwardMoney;
	public UILabel labEntityAward;
	public UISprite btnWorship;
	public UILabel TitleBtnWorship;
	public UILabel lblTime;
	public GameObject btnExplain;
		
	public GameObject goEntityAward;
	public UIButton btnCloseEntityAward;
	public UITexture imgEntityAward;

	private ThemeActRankingData _data;
	private bool _WorshipBuootnEnable = true;
	public bool WorshipBuootnEnable{
		get{
			return _WorshipBuootnEnable;
		}
		set{
			_WorshipBuootnEnable = value;
		}
	}
	private void Start ()
	{

		UIEventListener.Get (labEntityAward.gameObject).onClick = delegate(GameObject go) {
			AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
			if (_data != null) {
				goEntityAward.SetActive (true);
				LoadAsset.LoadImg(_data.image,imgEntityAward);
			}
		};

		UIEventListener.Get (btnCloseEntityAward.gameObject).onClick = delegate(GameObject go) {
			AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
			imgEntityAward.mainTexture=null;
			goEntityAward.SetActive (false);
		};

		UIEventListener.Get (btnWorship.gameObject).onClick = delegate(GameObject go) {
			// Messages take priority in this order: not yet time, then already received; with
			// WorshipBuootnEnable false a click does nothing.
			if(!IsGetTime)
				MsgBox.Show(AppPool.Lang.WheelWorship_Title_NotTime);
			else if(WheelDataPool.IsWorshipReceived)
				MsgBox.Show(AppPool.Lang.WheelWorship_Title_Received);
			else if(WorshipBuootnEnable)
				UIFrameUtil.GetFrame<WheelFrame>(FrameID.Wheel).Worship();
		};
		// One handler serves both press and hover, showing the tip on true and hiding it on false.
		UIEventListener.Get (btnExplain).onPress = showExplain;
		UIEventListener.Get (btnExplain).onHover = showExplain;

		BaseFrame.LabelValue (TitleBtnWorship, AppPool.Lang.WheelWorship_Title_ShareLuck);
		UpdateWorshipInfo ();
	}

	private void showExplain(GameObject go,bool isPress)
	{
		if (isPress) {
			TipText.Show(AppPool.Lang.WheelWorship_Title_Explain, NGUIText.Alignment.Left, 50, 0, 380);
		} else {
			TipText.Hide();
		}
	}

			
	private float _timeCount;
	private bool _isGetTime;
	private bool isgetTime;
	void Update ()
	{
		// Frame time accumulates and one second is taken off per refresh. Example: on the first
		// frame 0 + 0.016 > 0 updates the label at once and leaves -0.984, which next exceeds 0
		// about a second later.
		_timeCount += Time.deltaTime;
		if (_timeCount > 0) {
			_timeCount--;
			lblTime.text = CommonFunc.SecondToString (WheelDataPool.GetWorshipLeftTime (out isgetTime));
			IsGetTime = isgetTime;
		}
	}
	
	public bool IsGetTime {
		get {
			return _isGetTime;
		} set {
			// Only a real change calls UpdateWorshipInfo, so the per-second refresh does not
			// rebuild the entry each time.
			if (_isGetTime != value) {
				_isGetTime = value;
				UpdateWorshipInfo ();
			}
		}
	}
		
	public void UpdateWorshipInfo ()
	{
		// Unity's overloaded == makes a destroyed component equal null, so calls that arrive after
		// destruction stop here.
		if (this == null) {
			return;
		}
		updateWorshipRonkInfo ();
		// The button title shows only while claiming is open and the reward is unclaimed;
		// otherwise the countdown shows.
		if (!WheelDataPool.IsWorshipReceived && IsGetTime) {
			lblTime.gameObject.SetActive(false);
			TitleBtnWorship.gameObject.SetActive (true);

		} else {
			lblTime.gameObject.SetActive(true);
			TitleBtnWorship.gameObject.SetActive (false);
		}
	}
	
	private void updateWorshipRonkInfo ()
	{
		_data = WheelDataPool.GetCurrWorshipRole ();
		// With no current entry the whole widget is hidden.
		gameObject.SetActive (_data != null);
		if (_data == null){
			return;
		}
		// Reset to the money label first, because type 3 below swaps the two labels and the widget
		// is reused for later entries.
		labEntityAward.gameObject.SetActive(false);
		labAwardMoney.gameObject.SetActive(true);
		labName.text = _data.roleName;
		labLevel.text = _data.level.ToString ();
		labScore.SetValue (_data.integral, ELabelMoneyType.Score, 6);
		labAwardMoney.text = _data.prize.ToMoney ();
		// Example: rank 3 formats as "rank03".
		spRank.spriteName = "rank" + _data.rank.ToString ("00");
		// Types 1 and 2 choose the money or diamond icon; any other value leaves the icon as it
		// was.
		switch (_data.type) {
		case 1:
			iconAward.spriteName = CommonFunc.GetMoneySpriteName(EMoneyType.Money);
			break;
		case 2:
			iconAward.spriteName = CommonFunc.GetMoneySpriteName(EMoneyType.Diamond);
			break;
		case 3:
			labAwardMoney.gameObject.SetActive(false);
			labEntityAward.gameObject.SetActive(true);

			BaseFrame.LabelValue(labEntityAward,_data.description);
			break;
		}

		FacebookHelper.GetUserFace (_data.userId, imgFace);
	}
	
	
}
