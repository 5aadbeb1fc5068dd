/*
 * Builds the achievement panel from AchievementDataPool. Init creates the item maps and asks the
 * controller for the type list, but does not call Refresh itself. Refresh rebuilds the category
 * tabs and then calls RefreshContent, which rebuilds the rows for the selected type. RefreshState
 * updates one row and every tab marker. Both maps are keyed by the Id of each item.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementUI : BaseUIContent 
{
	public AchieveTypeItem achieveTypeItemPrefab;
	public AchieveInfoItem achieveInfoItemPrefab;
	public 	UIScrollView 		scrollType;
	public 	UIGrid 				gridType;
	public 	UIScrollView 		scrollInfo;
	public 	UIGrid 				gridInfo;

	private RoleMainController 	_controller;
	private Dictionary<int,AchieveInfoItem> _listAchieveItem;
	private Dictionary<int,AchieveTypeItem> _listTypeItem;

	public override void Init()
	{
		if(!isInited)
		{
			_controller = AppPool.GetController<RoleMainController>();
			_listAchieveItem = new Dictionary<int, AchieveInfoItem>();
			_listTypeItem = new Dictionary<int, AchieveTypeItem>();
			_controller.RequestAchieveTypeList();
			isInited = true;
		}
	}

	public override void Refresh()
	{
		foreach (AchieveTypeItem type in _listTypeItem.Values) 
		{
			// DestroyImmediate removes old items at once. Destroy waits until the end of the
			// frame, so Reposition would still lay out the old children.
			DestroyImmediate(type.gameObject);
		}
		_listTypeItem.Clear();
		foreach (AchievementType AcType in AchievementDataPool.typeList) 
		{
			AchieveTypeItem infoObj = Instantiate(achieveTypeItemPrefab);
			infoObj.Initialize(gridType.gameObject,AcType); 
			// Dictionary.Add throws if two types share the same Id.
			_listTypeItem.Add(infoObj.Id,infoObj);
		}
		gridType.Reposition();
		scrollType.ResetPosition();
		RefreshContent();
	}

	public override void RefreshContent()
	{
		foreach (AchieveInfoItem ac in _listAchieveItem.Values) 
		{
			DestroyImmediate(ac.gameObject);
		}
		_listAchieveItem.Clear();
		foreach (Achievement ach in AchievementDataPool.GetSelectAchievementList()) {
			AchieveInfoItem infoObj = Instantiate (achieveInfoItemPrefab);
			infoObj.Initialize (gridInfo.gameObject, ach);
			_listAchieveItem.Add (infoObj.Id, infoObj);
		}
		gridInfo.Reposition();
		scrollInfo.ResetPosition();
	}

	public override void RefreshState(int aid = 0)
	{
        // An aid with no matching row, such as the default 0, skips the row update, but the tabs
        // are still refreshed.
        if(_listAchieveItem.ContainsKey(aid))
        {
            _listAchieveItem[aid].UpdateState();
        }

		foreach (AchieveTypeItem type in _listTypeItem.Values) 
		{
			type.RefState();
		}
	}
}
