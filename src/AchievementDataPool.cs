/*
 * Caches achievement types and per-type achievement lists from server responses and tracks which
 * type is selected and which types have been requested. UpdateAchievementType must run first,
 * because it is the only place infoList is created and the default type is set. Later list
 * responses fill or replace entries in that dictionary. Claiming an achievement updates the "can
 * claim" flag on each type and the global flag in AppPool.GData.
 */
using UnityEngine;
using System.Collections.Generic;

public static class AchievementDataPool {

    public static List<AchievementType> typeList{ get; private set; }//成就类型
    public static Dictionary<int, List< Achievement >> infoList { get; private set; }//成就数据
    public static int defaultType { get; private set; }//默认成就类型
    public static List<int>haveRequestType=new List<int>();//已请求过的成就类型
    public static int SelectType=0;

    public static void UpdateAchievementType(AchievementTypeResponse_5301 data) {
        typeList = data.list;
        infoList = new Dictionary<int, List<Achievement>>();
        // The response's type list must not be empty, because the first type becomes the default
        // and selected type.
        defaultType = typeList[0].type;
        SelectType = defaultType;
        infoList.Add(SelectType, data.defaultList);
    }
    //重置信息
    public static void ResetRequestInfo() {
        SelectType = defaultType;
        haveRequestType.Clear();
    }
    public static void UpdateAchievementInfo(AchievementListResponse_5302 data) {
        // No duplicate check, so a type fetched twice is recorded twice.
        haveRequestType.Add(data.type);
        SelectType = data.type;
        if (infoList.ContainsKey(data.type)) {
            infoList[data.type] = data.list;
        }
        else {
            infoList.Add(data.type, data.list);
        }
    }
    
    //获取选中数据
    public static List<Achievement> GetSelectAchievementList() {
        if (infoList.ContainsKey(SelectType)) {
            return infoList[SelectType];
        }
        return null;
    }
	
    /// <summary>
    /// 设置可领取状态
    /// </summary>
    public static void SetAchieveHaveGetState(int aid) {

        foreach (var item in infoList) {
            bool canGet = false;
            foreach (var info in item.Value) {
                if (info.id == aid) {
                    info.status = (int)EAchievementState.GiveAward;
                }
                if (info.status == (int)EAchievementState.CanGet) {
                    canGet = true;
                }
            }
            foreach (var info in typeList) {
                if (info.type == item.Key) {
                    info.isAchievementType = canGet;
                }
            }
        }
        // The global flag is true if any type's flag is set.
        bool value = false;
        foreach (var info in typeList) {
            if (info.isAchievementType) {
                value = true;
                break;
            }
        }
        AppPool.GData.isAchievement = value;
    }
}
