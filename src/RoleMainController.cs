
/// <summary>
/// Sends role-screen requests to the game server and forwards redraws to the RoleMainFrame. Every
/// request carries the player's role name and id from AppPool.GData and goes out through
/// AppPool.HttpGameAction. Refresh, RefreshContent and RefreshState reach the frame only while it
/// is active. RequestThemeActRankingData adds a throttle that redraws the cached ranking instead of
/// sending when the previous request was recent.
/// </summary>
public class RoleMainController : AbsController {
	
    private RoleMainFrame _frame;
	
    public RoleMainController() {
        // The frame is looked up once, when the controller is constructed.
        _frame = UIFrameUtil.GetFrame<RoleMainFrame>(FrameID.RoleMain);
    }

    public void Refresh() {
        if (_frame.Actived) {
            _frame.Refresh();
        }
    }
    public void RefreshContent() {
        if (_frame.Actived) {
            _frame.RefreshContent();
        }
    }
    /// <summary>
    /// id is passed on unchanged; MailUI treats it as the mail id whose row to refresh.
    /// </summary>
    public void RefreshState(int id = 0) {
        if (_frame.Actived) {
            _frame.RefreshState(id);
        }
    }

    //请求成就类型列表
    public void RequestAchieveTypeList() {
        AchievementTypeRequest_5301 data = new AchievementTypeRequest_5301();
        data.roleName = AppPool.GData.RoleName;
        data.roleId = AppPool.GData.RoleId;
        AppPool.HttpGameAction.SendToGameServer<AchievementTypeRequest_5301>(WebProtocol.UserAchievementType_5301, data);
    }
    //请求成就列表
    public void RequestAchieveInfoList(int typeid) {
        AchievementListRequest_5302 data = new AchievementListRequest_5302();
        data.roleName = AppPool.GData.RoleName;
        data.roleId = AppPool.GData.RoleId;
        data.type = typeid;
        AppPool.HttpGameAction.SendToGameServer<AchievementListRequest_5302>(WebProtocol.UserAchievement_5302, data);
    }
    //请求领取成就奖励
    public void RequestAchieveGetAward(int achieveid) {
        AchievementGetRequest_5303 data = new AchievementGetRequest_5303();
        data.roleName = AppPool.GData.RoleName;
        data.roleId = AppPool.GData.RoleId;
        data.aid = achieveid;
        AppPool.HttpGameAction.SendToGameServer<AchievementGetRequest_5303>(WebProtocol.UserTakeAchievement_5303, data);
    }
    //请求邮件列表
    public void RequestMailList() {
        MailListRequest_5501 data = new MailListRequest_5501();
        data.roleName = AppPool.GData.RoleName;
        data.roleId = AppPool.GData.RoleId;
        AppPool.HttpGameAction.SendToGameServer<MailListRequest_5501>(WebProtocol.MailList_5501, data);
    }
    //请求邮件内容
    public void RequestMailContent(int mailid) {
        MailContentRequest_5502 data = new MailContentRequest_5502();
        data.roleName = AppPool.GData.RoleName;
        data.roleId = AppPool.GData.RoleId;
        // email_id names the mail whose content is requested.
        data.email_id = mailid;
        AppPool.HttpGameAction.SendToGameServer<MailContentRequest_5502>(WebProtocol.MailContent_5502, data);
    }
    //请求领取邮件奖励
    public void RequestMailGetAward(int id) {
        MailAwardRequest_5503 data = new MailAwardRequest_5503();
        data.roleName = AppPool.GData.RoleName;
        data.roleId = AppPool.GData.RoleId;
        data.email_id = id;
        AppPool.HttpGameAction.SendToGameServer<MailAwardRequest_5503>(WebProtocol.MailTakeAward_5503, data);
    }
    
    //请求当期排行榜数据
    public void RequestThemeActRankingData(int type){ 
		// The This kind is throttled at 10 and every other kind at 600, measured in
		// AppPool.ServerUTCTime. For example, a last This request at 1000 and a current time of
		// 1005 give 5 < 10, so the cached data is only redrawn. All non-This kinds share
		// lastRequestLastRankingTime.
		if(type == (int)EThemeActRankingConfigType.This){
			if(AppPool.ServerUTCTime - ThemeActivityDataPool.lastRequestThisRankingTime < 10){
				RefreshContent();
				return;
			}
			//最后一次请求时间戳
			ThemeActivityDataPool.lastRequestThisRankingTime = AppPool.ServerUTCTime;	
			//重置数据避免数据不完整
			ThemeActivityDataPool.thisRankingData = null;
		}else{
			if(AppPool.ServerUTCTime - ThemeActivityDataPool.lastRequestLastRankingTime < 600){
				RefreshContent();
				return;
			}
			//最后一次请求时间戳
			ThemeActivityDataPool.lastRequestLastRankingTime = AppPool.ServerUTCTime;
			//重置数据避免数据不完整
			ThemeActivityDataPool.lastRankingData = null;	
		}   
        // Once this point is reached, the cached data for the requested kind has just been
        // cleared, so any redraw before the reply shows an empty ranking.
        ThemeActRankingRequest_5052 data = new ThemeActRankingRequest_5052();
        data.roleName = AppPool.GData.RoleName;
        data.roleId = AppPool.GData.RoleId;
        data.type = type;
        AppPool.HttpGameAction.SendToGameServer<ThemeActRankingRequest_5052>(WebProtocol.ThemeActRanking_5052, data);
    }
    //请求cdkey兑换
    public void RequestExchangeCdKey(string card) {
        ExchangeCodeRequest_5601 data = new ExchangeCodeRequest_5601();
        data.roleName = AppPool.GData.RoleName;
        data.roleId = AppPool.GData.RoleId;
        data.card = card;
        AppPool.HttpGameAction.SendToGameServer<ExchangeCodeRequest_5601>(WebProtocol.ExchangeCard_5601, data);
    }
    //请求系统客服信息
    public void RequestContactsInfo() {
        SystemCustomerRequest_5602 data = new SystemCustomerRequest_5602();
        data.roleName = AppPool.GData.RoleName;
        data.roleId = AppPool.GData.RoleId;
        AppPool.HttpGameAction.SendToGameServer<SystemCustomerRequest_5602>(WebProtocol.SystemCustomerInfo_5602, data);
    }


}
