/*
 * Shows one achievement category as a tab. Initialize reads the category's config by type to set
 * the name, icon and symbol marker, and shows the daily marker when task_type is 1. A click either
 * redraws from data already fetched or asks the controller for that type's list. RefState shows or
 * hides the claim marker from the type's isAchievementType flag.
 */
using System;
using UnityEngine;

public class AchieveTypeItem : MonoBehaviour 
{
	public UIToggle togBackground;
	public UILabel labTypeName;
	public UISprite spIconIsDay;
	public UISprite spAcIcon;
	public UISprite spSymbolIcon;
	public UISprite spIconIsGetState;

	private AchievementType _data;
	public void Initialize(GameObject parent, AchievementType data)
	{
		_data = data;
		AchievementTypeConfig ac = ConfigDataPool.Select<AchievementTypeConfig>(data.type);
		transform.parent = parent.transform;
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		transform.localScale = Vector3.one;
		// Without a config entry the name is just "AchieveTypeItem_".
		name = "AchieveTypeItem_"+(ac != null ? ac.sort.ToString() : string.Empty);
		gameObject.SetActive(true);
		spIconIsDay.gameObject.SetActive(data.task_type == 1);
		if(ac != null)
		{
			labTypeName.text = ac.name;			
			spSymbolIcon.gameObject.SetActive(ac.isSymbol);
			spAcIcon.spriteName = ac.icon;
		}
		else
		{
			labTypeName.text = string.Empty;
		}
		UIEventListener.Get(togBackground.gameObject).onClick = go => 
		{
			AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
			// haveRequestType lists the types whose achievements were already requested. Those
			// types only change SelectType and redraw; any other type is requested through the
			// controller.
			if(AchievementDataPool.haveRequestType.Contains(data.type))
			{
				AchievementDataPool.SelectType = data.type;
				AppPool.GetController<RoleMainController>().RefreshContent();
			}
			else
			{
				AppPool.GetController<RoleMainController>().RequestAchieveInfoList(data.type);
			}
		};
		RefState();
	}

	public int Id
	{
		get { return _data.type; }
	}


	public void RefState()
	{
		spIconIsGetState.gameObject.SetActive(_data.isAchievementType);
	}
}
