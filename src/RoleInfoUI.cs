/*
 * Fills the role information tab from AppPool data and ActivityDataPool. It shows name, level,
 * money, diamonds, experience, a level-based head frame and up to two activity posters. Init asks
 * the ActivityController for the activity list only on the first call, then redraws everything
 * each time the tab is opened.
 */
using UnityEngine;

//信息
public class RoleInfoUI : BaseUIContent {

    public UITexture spHeadIcon; //头像
    public UISprite spHeadFrame; //边框
    public UILabel labName;     //姓名
    public UISprite spLevelIcon; //等级图标
    public UILabel labLevel;    //等级
    public LabelMoney labLeftMoney; //金币
    public LabelMoney labLeftDiamond;   //钻石
    public UIProgressBar levelProgressBar;  //等级经验条
    public UILabel labProgressBar;  //经验文本
    //活动海报
    public UITexture imgActivity1, imgActivity2;

    public UILabel TitleRoleLevel;
    public UILabel TitleLeftMoney;
    public UILabel TitleLeftDiamond;
    public UILabel TitleLevelProgress;

    public override void Init() {
        if (!isInited) {
            AppPool.GetController<ActivityController>().RequestActivityList();
        }
        isInited = true;
        // Refresh and InitLang run on every Init, so reopening the tab redraws the current values.
        Refresh();
        InitLang();
    }
    public override void Refresh() {
        labName.text = AppPool.GData.RoleName;
        labLevel.text = AppPool.GData.Level.ToString();
        labLeftMoney.SetValue(AppPool.MData.Gold1, ELabelMoneyType.Money, 6);
        labLeftDiamond.SetValue(AppPool.MData.Gold2, ELabelMoneyType.Diamond, 6);
        // ExpPercent is on a 0-100 scale. The bar takes 0-1 and the label keeps at most two
        // decimals; for example, 45.5 gives 0.455 and "45.5%".
        levelProgressBar.value = AppPool.GData.ExpPercent / 100f;
        labProgressBar.text = AppPool.GData.ExpPercent.ToString("0.##") + "%";

        // The frame sprite steps every ten levels. Level 37 gives 37/10*10+10 = 40, so "P40";
        // level 0 gives "P10"; level 99 and above give "P100".
        if (AppPool.GData.Level >= 100) {
            spHeadFrame.spriteName = "P100";
        } else {
            spHeadFrame.spriteName = "P" + (AppPool.GData.Level / 10 * 10 + 10);
        }

        FacebookHelper.GetPicture(spHeadIcon);
        // Posters are cleared first so that a shorter activity list leaves no old picture. Only
        // the first two entries are used, and each opens its url when clicked.
        imgActivity1.mainTexture = null;
        imgActivity2.mainTexture = null;
        if (ActivityDataPool.activityList != null) {
            //获取图片
            if (ActivityDataPool.activityList.Length > 0) {
                UIEventListener.Get(imgActivity1.gameObject).onClick = (GameObject go) => {
                    AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
                    CommonFunc.OpenURL(ActivityDataPool.activityList[0].url, FrameID.Begin);
                };
                LoadAsset.LoadImg(ActivityDataPool.activityList[0].image, imgActivity1);
            }
            if (ActivityDataPool.activityList.Length > 1) {
                UIEventListener.Get(imgActivity2.gameObject).onClick = (GameObject go) => {
                    AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
                    CommonFunc.OpenURL(ActivityDataPool.activityList[1].url, FrameID.Begin);
                };
                LoadAsset.LoadImg(ActivityDataPool.activityList[1].image, imgActivity2);
            }
        }
    }

    public void InitLang() {
        BaseFrame.LabelValue(TitleRoleLevel, AppPool.Lang.RoleInfo_Title_RoleLevel);
        BaseFrame.LabelValue(TitleLeftMoney, AppPool.Lang.RoleInfo_Title_LeftMoney);
        BaseFrame.LabelValue(TitleLeftDiamond, AppPool.Lang.RoleInfo_Title_LeftDiamond);
        BaseFrame.LabelValue(TitleLevelProgress, AppPool.Lang.RoleInfo_Title_LevelProgress);
    }
}
