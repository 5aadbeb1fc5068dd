/*
 * Displays the theme-activity ranking tab: three top-rank rows, the player's own row, and a
 * scrollable list of every ranking entry. RankingItem and RankingListItem fill these rows from
 * ThemeActRankingData. RankingUI keeps the chosen ranking kind in _type and asks
 * RoleMainController for that kind's data. RefreshContent then redraws from
 * ThemeActivityDataPool.thisRankingData or lastRankingData. Rows with a physical prize call back
 * into RankingUI.ShowEntityAward. Update calls setLeftTime about once a second, which refreshes
 * the countdown and, through the thisActivityState setter, forces a new request when the activity
 * opens or closes.
 */
using System.Collections.Generic;
using UnityEngine;
public class RankingItem : MonoBehaviour {
    public UILabel labName;
    public UISprite spLevelIcon;
    public UILabel labLevel;
    public UITexture imgFace;
    public LabelMoney labScore;
    public UISprite iconAward;
    public UILabel labAwardMoney;
    public UILabel labRank;

    public UILabel labEntityAward;
    /// <summary>
    /// Rows are reused, so each call first restores the money label and hides the entity label. A
    /// null data clears the row to dashes, a money icon and no face.
    /// </summary>
    public void UpdateData(bool isOneself, ThemeActRankingData data, RankingUI rankUI) {
        labEntityAward.gameObject.SetActive(false);
        labAwardMoney.gameObject.SetActive(true);
        if (data == null)
        {
            labName.text = "---";
            labLevel.text = "--";
            labScore.TextValue = "-";
            labAwardMoney.text = "-";
            iconAward.spriteName = CommonFunc.GetMoneySpriteName(EMoneyType.Money);
            imgFace.mainTexture = null;
        }
		else
        {
            labName.text = data.roleName;
            labLevel.text = data.level.ToString();
            labScore.SetValue(data.integral, ELabelMoneyType.Score, 6);            
            labAwardMoney.text = data.prize.ToMoney();
			// Gold1 and Gold2 pick the money or diamond icon. Enity replaces the amount with the
			// prize description, which opens the prize picture when clicked. Any other type keeps
			// the icon from the previous call.
			switch((EThemeRankingPrizeType)data.type)
            {
                case EThemeRankingPrizeType.Gold1:
                    iconAward.spriteName = CommonFunc.GetMoneySpriteName(EMoneyType.Money);
                    break;
                case EThemeRankingPrizeType.Gold2:
                    iconAward.spriteName = CommonFunc.GetMoneySpriteName(EMoneyType.Diamond);
                    break;
                case EThemeRankingPrizeType.Enity:
                    labAwardMoney.gameObject.SetActive(false);
                    labEntityAward.gameObject.SetActive(true);
                    BaseFrame.LabelValue(labEntityAward, data.description);
                    UIEventListener.Get(labEntityAward.gameObject).onClick = (GameObject go) =>
                    {
                        AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
                        rankUI.ShowEntityAward(data.image);
                    };
                    break;
            }
            // The player's own face is fetched with the signed-in Facebook user id rather than
            // data.userId.
            if (isOneself) {
                FacebookHelper.GetUserFace(FacebookHelper.UserId, imgFace);
            }
            else {
            	FacebookHelper.GetUserFace(data.userId, imgFace);
            }
        }
        // Only the player's own row writes its rank here; the top-three rows leave labRank
        // untouched.
        if (isOneself) {
            labRank.text = data == null ? "-" : data.rank.ToString();
        }
    }
}

public class RankingListItem : MonoBehaviour {
    public UILabel labRank;
    public UILabel labLevel;
    public UILabel labName;
    public UITexture imgFace;
    public LabelMoney labScore;
    public UILabel labAward;
    public UISprite iconAward;
    public UILabel labEntityAward;
	/// <summary>
	/// Places the new row under the grid with a reset local transform so that the grid alone
	/// decides its position, then fills it from data, which must not be null.
	/// </summary>
	public void Initialize(GameObject parent, ThemeActRankingData data, RankingUI rankUI) {
        transform.parent 		= parent.transform;
        transform.localPosition	= Vector3.zero;
        transform.localRotation	= Quaternion.identity;
        transform.localScale	= Vector3.one;
        name					= "ThemeActRankingItem";
        gameObject.SetActive(true);

        labRank.text = data.rank.ToString();
        labName.text = data.roleName;
        labLevel.text = data.level.ToString();
        labScore.SetValue(data.integral, ELabelMoneyType.Score, 6);
        labAward.text = data.prize.ToMoney();
        // Same prize mapping as RankingItem: Gold1 shows the money icon, Gold2 the diamond icon,
        // and Enity shows the clickable description instead of the amount.
        switch((EThemeRankingPrizeType)data.type)
        {
            case EThemeRankingPrizeType.Gold1:
                iconAward.spriteName = CommonFunc.GetMoneySpriteName(EMoneyType.Money);
                labAward.gameObject.SetActive(true);                
                break;
            case EThemeRankingPrizeType.Gold2:
                iconAward.spriteName = CommonFunc.GetMoneySpriteName(EMoneyType.Diamond);
                labAward.gameObject.SetActive(true); 
                break;
            case EThemeRankingPrizeType.Enity:
                labAward.gameObject.SetActive(false);
                labEntityAward.gameObject.SetActive(true);
                BaseFrame.LabelValue(labEntityAward, data.description);
                UIEventListener.Get(labEntityAward.gameObject).onClick = (GameObject go) =>
                {
                    AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
                    rankUI.ShowEntityAward(data.image);
                };

                break;
        }
		FacebookHelper.GetUserFace(data.userId, imgFace);			
    }
}

public class RankingUI : BaseUIContent {
    public UIToggle[] toogleType;           //标签

    public RankingItem[] ranking3;          //排行榜前三名
    public RankingItem currPlayRanking;     //当前玩家排行榜

    public RankingListItem rankingListItemPrefab;   //排行榜列表项模板    
    public UILabel labLeftTime;
    public UIGrid listGrid;
    public UIScrollView scrollView;

    public UILabel TitleGoTheme;
    public GameObject goCurrTheme;
    public UILabel labCurrTheme;
    public UITexture imgThemeIcon;

    //实物奖励
    public GameObject goEntityAward;
    public UIButton btnCloseEntityAward;
    public UITexture imgEntityAward;

    /// <summary>
    /// Ranking kind currently shown; the toggle at index i selects kind i + 1, and the value starts
    /// at 1.
    /// </summary>
    private int _type = 1;

	private RoleMainController _controller;
	private List<RankingListItem> _listItem;

    public UILabel TitleLeftTime;
    public UILabel TitleThisRank;
    public UILabel TitleLastRank;
    public UILabel TitleRank;
    public UILabel TitleLevel;
    public UILabel TitlePlayer;
    public UILabel TitleScore;
    public UILabel TitleAward;

	/// <summary>
	/// Last known open state of ThemeActivityDataPool.StandingsActivity.
	/// </summary>
	private bool _thisActivityState = false;
	public bool thisActivityState {
		get{ return _thisActivityState; }
		// Setting a different value zeroes both request timestamps, so RequestThemeActRankingData
		// skips its 10 and 600 throttles and fetches again. The setter uses _controller, so it
		// works only after Init.
		set{ 
			if(_thisActivityState != value){
				_thisActivityState = value;
				//根据活动状态改变请求数据
				ThemeActivityDataPool.lastRequestThisRankingTime = 0;
				ThemeActivityDataPool.lastRequestLastRankingTime = 0;
				_controller.RequestThemeActRankingData(_type);	
			}
		}
	}

    public override void Init() {
        if (!isInited) {
            Clean();

            _controller = AppPool.GetController<RoleMainController>();
            _listItem = new List<RankingListItem>();

            _controller.RequestThemeActRankingData(_type);

            isInited = true;

			// The backing field is set directly so that no second request is sent alongside the
			// one already sent above.
			_thisActivityState = ThemeActivityDataPool.IsOpen(ThemeActivityDataPool.StandingsActivity);
			
            // Every toggle's onChange runs Toggle, which then scans for the checked one.
            foreach (UIToggle toggle in toogleType) {
                EventDelegate.Add(toggle.onChange, Toggle);
            }
            UIEventListener.Get(btnCloseEntityAward.gameObject).onClick = (GameObject go) => {
                AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
                // The texture is cleared when the prize panel closes, so the next opening does not
                // show the old picture while the new one loads.
                imgEntityAward.mainTexture = null;
                goEntityAward.SetActive(false);
            };

            InitLang();

            // The current-theme shortcut stays hidden unless the activity exists, is open, has a
            // non-zero point and that point selects a ThemeConfig. Clicking it enters that theme.
            goCurrTheme.gameObject.SetActive(false);
            //当期主题
            if (ThemeActivityDataPool.StandingsActivity != null && ThemeActivityDataPool.IsOpen(ThemeActivityDataPool.StandingsActivity) && ThemeActivityDataPool.StandingsActivity.point != 0) {
                ThemeConfig config = ConfigDataPool.Select<ThemeConfig>(ThemeActivityDataPool.StandingsActivity.point);
                if (config != null) {
                    goCurrTheme.gameObject.SetActive(true);
                    BaseFrame.LabelValue(labCurrTheme, config.ThemeName);
                    BaseFrame.LabelValue(TitleGoTheme, AppPool.Lang.Activity_Theme_TitleCurrTheme);
                    imgThemeIcon.mainTexture = ThemeResources.GetThemeIcon(config.ThemeIco);
                    UIEventListener.Get(goCurrTheme.gameObject).onClick = (GameObject go) => {
                        AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
                        AppPool.GetController<LobbyController>().EnterTheme(config.ThemeId);
                    };
                }
            }
        }
    }

    /*外部控制刷新显示活动状态剩余时间*/
    public void setLeftTime(){
		/*活动状态判断*/
		thisActivityState = ThemeActivityDataPool.IsOpen(ThemeActivityDataPool.StandingsActivity);
        // The countdown shows only for the This ranking while the activity is open. The assignment
        // just above also triggers a refetch when the open state has changed since the last call.
        if (_type == (int)EThemeActRankingConfigType.This && thisActivityState) {
			labLeftTime.gameObject.SetActive(true);
            BaseFrame.LabelValue(labLeftTime, ThemeActivityDataPool.GetActivityTimeState(ThemeActivityDataPool.StandingsActivity, false));
        }
        else {
            labLeftTime.gameObject.SetActive(false);
        }
    }
	
    public void InitLang() {
        BaseFrame.LabelValue(TitleThisRank, AppPool.Lang.Ranking_Title_ThisRank);
        BaseFrame.LabelValue(TitleLastRank, AppPool.Lang.Ranking_Title_LastRank);
        BaseFrame.LabelValue(TitleRank, AppPool.Lang.Comm_Title_Rank);
        BaseFrame.LabelValue(TitleLevel, AppPool.Lang.Comm_Title_Level);
        BaseFrame.LabelValue(TitlePlayer, AppPool.Lang.Comm_Title_Player);
        BaseFrame.LabelValue(TitleScore, AppPool.Lang.Comm_Title_Score);
        BaseFrame.LabelValue(TitleAward, AppPool.Lang.Comm_Title_Award);
        BaseFrame.LabelValue(TitleLeftTime, AppPool.Lang.Ranking_Title_LeftTime);           //剩余时间
    }
    //改变排行榜类型，此处排行榜只用这作一个方法回调
    public void Toggle() {
        // Toggle runs on every onChange, including for the toggle being switched off. It scans
        // from the last toggle down and acts only when a checked toggle's kind differs from _type,
        // so repeated callbacks for the same selection do nothing. Example: checking the second
        // toggle sets _type to 2, updates the countdown and requests kind 2.
        bool val = false;
        int len = toogleType.Length;
        while (len-- > 0) {
            val = toogleType[len].value;
            if (val && _type != len + 1) {
                _type = len + 1;
                setLeftTime();
                _controller.RequestThemeActRankingData(_type);	//重新请求当期排行数据
            }
        }
    }
    //显示实物奖励
    public void ShowEntityAward(string url) {
        // Shows the prize panel and loads the picture at url into it.
        goEntityAward.SetActive(true);
        LoadAsset.LoadImg(url, imgEntityAward);
    }

    public override void Refresh(){
        RefreshContent();
    }

    void Clean(){

    }
    /// <summary>
    /// 刷新内容 排行榜
    /// </summary>
    public override void RefreshContent(){
		// The This kind reads thisRankingData and any other kind reads lastRankingData. Either may
		// be null while a request is pending, because the controller clears it before sending.
		ThemeActRankingResponse_5052 respData = null;
        if (_type == (int)EThemeActRankingConfigType.This) {
            respData = ThemeActivityDataPool.thisRankingData;
        }
        else {
            respData = ThemeActivityDataPool.lastRankingData;
        }
        // ranking3 must hold three entries. When the list is shorter, the missing places get null
        // and show dashes; for example, two entries leave the third row blank.
        for (int i = 0; i < 3; ++i) {
            ThemeActRankingData data = null;
            if (respData != null && respData.list.Count > i) {
                data = respData.list[i];
            }
            ranking3[i].UpdateData(false, data, this);
        }

        // With no data, or no user entry, the player's row shows dashes.
        if (respData != null && respData.user != null) {
            currPlayRanking.UpdateData(true, respData.user, this);
        }
        else {
            currPlayRanking.UpdateData(true, null, this);
        }

        //清除当前有的数据，为了处理延迟一帧的问题
		foreach (RankingListItem item in _listItem) {            
            DestroyImmediate(item.gameObject);
        }
        _listItem.Clear();

        if(respData != null) {
            // The list repeats every entry, the top three included.
            foreach(ThemeActRankingData data in respData.list) {
                RankingListItem item = Instantiate(rankingListItemPrefab);
                item.Initialize(listGrid.gameObject, data, this);
                _listItem.Add(item);
            }
            // repositionNow lets the grid lay out the new rows on its next update rather than
            // immediately.
            listGrid.repositionNow = true;
            scrollView.ResetPosition();
        }
    }

    /// <summary>
    /// _timeCount adds the frame time and, once it is positive, drops by one and updates the
    /// countdown. The first frame fires at once (0.02 becomes -0.98), and the next call comes after
    /// about one more second.
    /// </summary>
    void Update() {
        _timeCount += Time.deltaTime;
        if (_timeCount > 0) {
            _timeCount -= 1;
			setLeftTime();
        }
    }

    private float _timeCount = 0;   //计时器，用于每秒刷新一次剩余时间
}
