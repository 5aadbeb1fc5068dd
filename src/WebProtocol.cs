/// <summary>
/// Table of short protocol numbers, where each constant's value equals the number in its name.
/// WSGameAction sends them in WebRequestData.protocol and switches on them when reading
/// WebResponseResult.protocol.
/// </summary>
public class WebProtocol
{
    /// <summary>
    /// The type is short to match the protocol fields of WebRequestData and WebResponseResult, so
    /// any new value must stay at or below 32767.
    /// </summary>
    public const short Version_1001 = 1001;
    public const short Login_1002 = 1002;
    public const short VersionServerTime_1003 = 1003;

    public const short Login_5001 = 5001;
    public const short SelectTheme_5002 = 5002;
    public const short UserInfo_5003 = 5003;
    public const short Chat_5004 = 5004;
    public const short GetTimeStamp_5005 = 5005;
    public const short GetThemeList_5006 = 5006;
    public const short LotteryDraw_5008 = 5008;

    /// <summary>
    /// The two PatBigSmall constants differ only by number, so callers must pick by value.
    /// </summary>
    public const short PatBigSmall_5010 = 5010;
    public const short PatBigSmall_5012 = 5012;

    public const short OnlineAward_5013 = 5013;
    public const short OnlineAwardGet_5014 = 5014;

    public const short SmallGame_5015 = 5015;
    public const short SmallGame_5016 = 5016;

    public const short PiggyBanke_5017 = 5017;
    public const short Wheel_5018 = 5018;
    public const short Wheel_List_5019 = 5019;
    public const short BuyMoney_List_5020 = 5020;
    public const short PiggyBankeMoney_5021 = 5021;
    public const short FBFriendMoney_5022 = 5022;
    public const short FBFrinedInvite_5023 = 5023;
    public const short GooglePlayPay_5024 = 5024;
    public const short HelperProgress_5025 = 5025;
    /// <summary>
    /// 5026 and 5027 share suffixes with LoginBillRequest_5026 and BottonBillRequest_5027.
    /// </summary>
    public const short LoginBill_5026 = 5026;
    public const short ShowBill_5027 = 5027;

    public const short WheelDiamond_List_5028 = 5028;
    public const short WheelDiamond_5029 = 5029;
    public const short WheelDiamond_More_5030 = 5030;
    public const short WheelWorshipRank_5031 = 5031;
    public const short WheelWorship_5032 = 5032;
    public const short Buffer_5033 = 5033;
    public const short WheelFree_List_5034 = 5034;
    public const short WheelFree_5035 = 5035;

    /// <summary>
    /// 5050 to 5053 share suffixes with the ThemeActivityAwardData, ActivityList, ThemeActRanking
    /// and ThemeActivityRankData request and response classes.
    /// </summary>
    public const short ThemeActivityAwardList_5050 = 5050;
    public const short ThemeActivityList_5051 = 5051;
    public const short ThemeActRanking_5052 = 5052;
    public const short ThemeActivityRank_5053 = 5053;
    public const short ThemeActivityChallenge_5054 = 5054;

    public const short UserAchievementType_5301 = 5301;            //系统成就-获取用户成就类型及详情
    public const short UserAchievement_5302 = 5302;                //系统成就-获取用户成就
    public const short UserTakeAchievement_5303 = 5303;            //系统成就-获取用户领取成就奖励
    public const short UserFightRecord_5304 = 5304;                //系统成就-游戏战绩数据

    public const short Goods_5401 = 5401;                           //道具商城-获取可购买道具
    public const short GoodsBuy_5402 = 5402;                       //道具商城-购买道具
    /// <summary>
    /// Declared above 5403 and 5404. Order in this class has no effect, only the values do.
    /// </summary>
    public const short GoodsBusinessByLog_5405 = 5405;             //测试-生成交易记录
    public const short GoodsInfo_5403 = 5403;     //道具商城-查询用户拥有道具
    public const short GoodsByLog_5404 = 5404;              //道具商城-用户交易记录

    public const short MailList_5501 = 5501;                   //消息系统-获取消息列表
    public const short MailContent_5502 = 5502;                 //消息系统-获取消息内容
    public const short MailTakeAward_5503 = 5503;              //消息系统-领取附件

    public const short ExchangeCard_5601 = 5601;               //兑换-兑换码兑换
    public const short SystemCustomerInfo_5602 = 5602;         //兑换-获取额外信息 客服/微博

    /// <summary>
    /// 5801 and 5802 share suffixes with the Register and Associated request classes.
    /// </summary>
    public const short AccRegister_5801 = 5801;                 //正式账户-邮箱注册
    public const short AccAssociated_5802 = 5802;              //正式账户-关联游客账户

    public const short MaryGameOdds_7001 = 7001;       //百万玛利-查询赔率
    public const short MaryGameSpin_7002 = 7002;                //百万玛利-spin
    public const short MaryGameOutMoney_7003 = 7003;           //百万玛利-领取奖励

    /// <summary>
    /// 6001 to 6010 are the case labels in OnMessageReceived, so these values must stay distinct or
    /// the switch will not compile.
    /// </summary>
    public const short CheckLogin_6001 = 6001;
    public const short GetLotteryPool_6002 = 6002;
    public const short Notice_6003 = 6003;
    public const short Chat_6004 = 6004;
    public const short ThemeActivity_6005 = 6005;
    /// <summary>
    /// Routed to the status-based offline handler. The close reason depends on the status inside
    /// the payload.
    /// </summary>
    public const short OffLine_6006 = 6006;
    public const short PayReturn_6007 = 6007;
    public const short HeartBeat_6008 = 6008;
    /// <summary>
    /// Also an offline signal, but it always closes with VersionUpdate and ignores the payload.
    /// </summary>
    public const short OffLine_6009 = 6009;
    /// <summary>
    /// Routed to the notice tip handler, not to a background handler.
    /// </summary>
    public const short BackGround_6010 = 6010;

}
