/*
 * Shows one achievement as a list row. Initialize parents the row under a given object, fills the
 * name, icon and goal from the achievement's config entry, lays out the money and diamond rewards,
 * and wires the claim button to the role controller. UpdateState shows the state background that
 * matches the status, greys the reward icons while the achievement is not done, and plays the
 * reward effect when a later update finds the award given. Initialize must run first, because Id
 * and UpdateState both read the stored data.
 */
using UnityEngine;

public class AchieveInfoItem : MonoBehaviour
{
	public UILabel labName;
	public UISprite iconMoney;
	public UISprite iconDiamond;
	public UILabel labMoney;
	public UILabel labDiamond;
	public UIButton btnGetAward;
	public AddMoneyEff addMoneyEff;
	public UILabel		TitleHaveGet;
	public UILabel      TitleAward;
	public UISprite[] spStateBG;
	public UISprite[] spAcIcon;
	public UILabel[] labValue;
	private Achievement _data;
	public void Initialize(GameObject parent, Achievement data)
	{
		_data = data;
		transform.parent = parent.transform;
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		transform.localScale = Vector3.one;
		// The id is padded to three digits, so id 7 gives the name "AchieveInfoItem007".
		name = "AchieveInfoItem"+_data.id.ToString("000");
		gameObject.SetActive(true);
		AchievementConfig ac = ConfigDataPool.Select<AchievementConfig>(data.id);
		if(ac != null)
		{
			labName.text = ac.name;
			// spAcIcon and labValue need at least three entries each, one for each state
			// background. Every entry gets the same icon, goal text and height.
			for (int i = 0; i < 3; i++) 
			{
				spAcIcon[i].spriteName = ac.icon;
				labValue[i].text = ac.goal.ToString();
                labValue[i].transform.localPosition = Vector3.up * ac.labY;
			}
		}
		else
		{
			labName.text = string.Empty;
		}
		labMoney.text = "+"+_data.award.ToMoney();	
		labDiamond.text = "+"+_data.diamond.ToMoney();
		// With no money reward, the diamond icon is unanchored and moved into the money icon's
		// place. Otherwise labMoney is updated first, so the anchor sees the label's new text
		// size.
		if (_data.award == 0)
		{
			iconMoney.gameObject.SetActive(false);
			iconDiamond.SetAnchor((GameObject)null);
			iconDiamond.transform.localPosition = iconMoney.transform.localPosition;
		}
		else
		{
			iconMoney.gameObject.SetActive(true);
			labMoney.UpdateNGUIText();
			iconDiamond.SetAnchor(labMoney.transform);
		}
		iconDiamond.gameObject.SetActive(_data.diamond>0);
		// Passing true stops the reward effect from playing while the row is being built.
		UpdateState(true);
		UIEventListener.Get(btnGetAward.gameObject).onClick = go => {	
			AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            AppPool.GetController<RoleMainController>().RequestAchieveGetAward(_data.id); 
        };

        BaseFrame.LabelValue(btnGetAward.GetComponentInChildren<UILabel>(), AppPool.Lang.Achievement_Button_ClickGet);
        BaseFrame.LabelValue(TitleHaveGet, AppPool.Lang.Achievement_Button_Received);         
        BaseFrame.LabelValue(TitleAward, AppPool.Lang.Comm_Title_Award + ":");
    }

    public int Id
    {
        get { return _data.id; }
    }

	public void UpdateState(bool isInitupdate = false)
	{
		for (int i = 0; i < 3; i++) 
		{
			// The status is used directly as an index from 0 to 2. A status outside that range
			// hides all three backgrounds.
			spStateBG[i].gameObject.SetActive(i == _data.status);
		}
		if(_data.status == (int)EAchievementState.NotDone)
		{
			iconMoney.color = CommonFunc.GrayColor;
			iconDiamond.color = CommonFunc.GrayColor;
		}
		else
		{
			iconMoney.color = Color.white;
			iconDiamond.color = Color.white;
		}
		// The effect plays only on updates that come after Initialize, such as RefreshState after
		// a claim.
		if(_data.status == (int)EAchievementState.GiveAward && !isInitupdate)
		{
			addMoneyEff.Show(_data.award,_data.diamond);
		}
	}
}
