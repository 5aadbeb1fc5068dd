/// <summary>
/// Holds the game's interface text as public string fields on a class derived from AbsLang, grouped
/// by screen: common buttons and headings, connection and system errors, loading, login, lobby,
/// slot themes and their bonus games, role info, shop, chat, redeem codes, wheels, activities, VIP,
/// broadcast notices, the Mary game and sharing. Most values are Traditional Chinese, and a few
/// loading captions are English. They are instance fields with initializers, so each Lang object
/// carries its own values and any of them can be reassigned at run time. Strings holding {0}, {1}
/// or {2} are composite-format templates that need that many arguments, and \n forces a line break
/// in the shown label.
/// </summary>
public class Lang : AbsLang {
////////////////////////////////////////////////////////////////////////////////////////////////////////
    //通用文字
    public string Comm_Button_Return = "返回";
    /// <summary>
    /// Confirm and Cancel are the captions for the yes/no choice that many prompts below rely on,
    /// such as the update, reload and top-up messages that tell the player to press 確定.
    /// </summary>
    public string Comm_Button_Confirm = "確定";
    public string Comm_Button_Cancel = "取消";
    public string Comm_Button_More = "MORE";
    public string Comm_Button_Share = "分享";
    public string Comm_Button_Buy = "購買";
    public string Comm_Button_GetMoney = "領取彩金";
    /// <summary>
    /// Countdown form of the caption above: {0} goes inside the parentheses, so formatting with 5
    /// gives 領取彩金(5); the plain caption has no placeholder and needs no argument.
    /// </summary>
    public string Comm_Button_GetMoneyTime = "領取彩金({0})";
    public string Comm_Button_Exit = "離開";
    /// <summary>
    /// Same pattern as the reward countdown: {0} is the value shown in parentheses after 離開.
    /// </summary>
    public string Comm_Button_ExitTime = "離開({0})";
    public string Comm_Button_ClickGet = "點擊領取";

    /// <summary>
    /// Column headings for ranking tables (rank, level, player, score, award), followed by two
    /// status words for an event that is counting down or already running.
    /// </summary>
    public string Comm_Title_Rank = "名次";
    public string Comm_Title_Level = "等級";
    public string Comm_Title_Player = "玩家";
    public string Comm_Title_Score = "得分";
    public string Comm_Title_Award = "獎勵";
    public string Comm_Title_Countdown = "倒數中";
    public string Comm_Title_InProgress = "進行中";

    /// <summary>
    /// Short labels naming the money, diamond, score and fundraising amounts shown in tips.
    /// </summary>
    public string Tip_Title_Money = "彩金";
    public string Tip_Title_Diamond = "鑽石";
    public string Tip_Title_Score = "分數";
    public string Tip_Title_Fundraising = "募資";

    /// <summary>
    /// Two-part error template: {0} and {1} are joined by an underscore inside brackets, so
    /// arguments 3 and 12 give 錯誤代碼[3_12]; both arguments are needed.
    /// </summary>
    public string Error_Code = "錯誤代碼[{0}_{1}]";
////////////////////////////////////////////////////////////////////////////////////////////////////////
    //系統錯誤碼
	//連接失敗
	public string System_Error_LineError = "抱歉!連線錯誤!";
    //連接失斷
    public string System_Error_LineClose = "與服務器斷開連接!";
    //帳號它處登陸
    public string System_Error_LineKill = "賬號已在別處登錄!";
    //連接失敗超時
    public string System_Error_LineTimeOut = "抱歉!連線超時!";
    //帳號被封
    public string System_Error_BanAccount = "賬號已被封!";
    //角色已下線
    public string System_Error_OffLine = "角色已下線!";
////////////////////////////////////////////////////////////////////////////////////////////////////////
    //滾動更新表示出口
    public string System_Warn_ReturnLeftTime = "秒後自動返回登錄介面";
    public string System_Warn_ReturnLogin = "請點擊返回重新登錄遊戲";
    /// <summary>
    /// Like System_Warn_ReturnLeftTime above it, this text has no placeholder and begins with 秒後,
    /// so the seconds value must be placed in front of it by the caller, e.g. 10 followed by this
    /// text.
    /// </summary>
    public string System_Warn_ExitLeftTime = "秒後自動退出遊戲";
    /// <summary>
    /// Confirmation prompts for quitting the game or going back to the login screen.
    /// </summary>
    public string System_ExitGame = "是否退出遊戲?";
    public string System_ReturnLogin = "是否返回登錄界面?";
    /// <summary>
    /// Shown when login is refused for a banned account; the chat-ban text that follows has the
    /// same wording as Chat_Error_BanSend apart from the closing exclamation mark.
    /// </summary>
    public string System_BanAccount = "你的賬號已經被禁止登錄,詳情請聯繫客服人員!";
    public string System_BanChat = "你已被禁言!";
    /// <summary>
    /// Despite the VersionUpdate name, the text tells the player the server is under maintenance.
    /// </summary>
    public string System_VersionUpdate = "服務器正在維護";

////////////////////////////////////////////////////////////////////////////////////////////////////////
    //加載資源相關顯示出口
    public string Res_Loading = "Loading resource...";
    /// <summary>
    /// English captions for each loading stage: resources, interface, login screen, version check
    /// and joining the game.
    /// </summary>
    public string Res_UI_Loading = "Loading...";
    public string Res_Loading_Login = "Load the login screen...";
    public string Res_Version = "Checking version...";
    public string Res_Login = "Joining Game...";
    /// <summary>
    /// Reported when version information cannot be found.
    /// </summary>
    public string Res_Error_NotConfig = "Version information lost";
    /// <summary>
    /// Three update prompts of rising strictness: an optional app update, a forced update that must
    /// finish before the game can be entered, and a web build asking the player to confirm and
    /// refresh.
    /// </summary>
    public string Res_Version_Update = "當前應用不是最新版本,是否更新應用!";
    public string Res_Version_EnforceUpdate = "當前應用不是最新版本,需要更新到最新版本才能進入遊戲!";
    public string Res_Version_WebUpdate = "當前版本有更新,請點擊確定刷新重新試!";
    /// <summary>
    /// Offered after a resource load fails; the text tells the player that confirming starts the
    /// reload.
    /// </summary>
    public string Res_LoadError = "資源加載失敗,點擊確定重新加載";
////////////////////////////////////////////////////////////////////////////////////////////////////////
    //登錄界面文字
    public string Login_Account    = "帳號";
	/// <summary>
	/// Captions for the account, password and password-confirmation fields of the login and
	/// registration form.
	/// </summary>
	public string Login_Password   = "密碼";
    public string Login_PasswordAffirm = "確認密碼";
    public string Login_Login = "登錄";
    public string Login_Enter = "登入";
    public string Login_Logining = "登錄中";
    public string Login_FB_EnterGame = "登入遊戲";
    /// <summary>
    /// Form validation messages: empty account or password, confirmation not matching, and an
    /// account name already in use.
    /// </summary>
    public string Login_AccPwdNull = "請輸入賬號和密碼";
    public string Login_Reg_PwdAgain = "密碼確認不一致";
    public string Login_Reg_SameName = "此賬號名已被使用";
    /// <summary>
    /// The escaped quotes keep 確定 in quotation marks, and \n splits the message so 註冊成功 stands on
    /// its own line above the instruction.
    /// </summary>
    public string Login_Reg_RegisterSucceed = "註冊成功\n點擊\"確定\"前往登錄";

    public string Login_Failure = "登錄失敗";
    public string Login_NamePwdError = "登錄驗證失敗!";
    /// <summary>
    /// {0} is the number of seconds until the Facebook login is tried again, e.g. 3 gives
    /// Facebook登錄失敗,3秒後嘗試重新登錄.
    /// </summary>
    public string Login_LoginFB_Error = "Facebook登錄失敗,{0}秒後嘗試重新登錄";
    public string Login_RememberAccountPwd = "記住賬號和密碼";
    public string Login_AffirmData = "確認資料無誤";
    public string Login_Button_Register = "快速註冊";
    public string Login_UITitle = "邊玩遊戲邊打工，越玩越有錢";

    /// <summary>
    /// A second registration-success message, on one line with full-width punctuation, kept apart
    /// from Login_Reg_RegisterSucceed.
    /// </summary>
    public string Register_Succeed = "註冊成功！點擊確定前往登錄!";
////////////////////////////////////////////////////////////////////////////////////////////////////////
    //大廳文字相關出口
    public string Lobby_Title_MaxCoins = "最高彩金";
    /// <summary>
    /// Lobby headings for the top and online jackpot amounts and the button to claim a reward.
    /// </summary>
    public string Lobby_Title_OnlineCoins = "連線彩金";
    public string Lobby_Title_GetAward = "領取獎勵";
////////////////////////////////////////////////////////////////////////////////////////////////////////
    //主題館文字相關
    public string Theme_Title_Bet = "押注";
    /// <summary>
    /// Slot control labels: bet per line, number of lines, total bet and amount won, plus the
    /// max-lines and guess-game buttons.
    /// </summary>
    public string Theme_Title_Line = "線數";
    public string Theme_Title_BetTotalMoney = "投注總額";
    public string Theme_Title_WinMoney = "贏得彩金";
    public string Theme_Button_MaxLine = "最大線數";
    public string Theme_Button_Guess = "拼拼看";
    /// <summary>
    /// Shown when money runs short; the text sends the player to top up after confirming.
    /// </summary>
    public string Theme_NoMoney = "彩金餘額不足,點擊確定前往儲值!";
    
    /// <summary>
    /// {0} is the number of free spins left, e.g. 8 gives 剩餘免費轉動次數 8 次.
    /// </summary>
    public string Theme_Title_FreeNum = "剩餘免費轉動次數 {0} 次";
	public string Theme_Title_NoticeFreeNum = "次";
    public string Theme_Title_NoticeAddFree = "增加免費轉動次數";
    /// <summary>
    /// Auto-spin caption on two lines, 自動 above the count, so 10 gives 10次 on the second line;
    /// Theme_StopNum is the matching stop caption with the same layout.
    /// </summary>
    public string Theme_TurnNum = "自動\n{0}次";
    /// <summary>
    /// Bet caps: {0} is the highest total bet allowed at the current level, or in the activity area
    /// for the next string, and it is printed on the second line after 為：.
    /// </summary>
    public string Theme_OpenMoneyLimit = "當前等級投注總額最高\n為：{0}";
    public string Theme_ActivityMoneyLimit = "當前活動區投注總額最高\n為：{0}";
    public string Theme_StopNum = "停止\n{0}次";
    /// <summary>
    /// Level gates for a theme hall: {0} is the level at which it opens here, and the ceiling level
    /// in Theme_MaxLeveLimite.
    /// </summary>
    public string Theme_MinLeveLimite = "此主題館{0}級開放";
    public string Theme_NotOpen = "尚未開放敬請期待!";
    public string Theme_MaxLeveLimite = "超過{0}級不可進入此主題館";
    public string Theme_OpenTip = "恭喜你開啟了新的主題館!";

////////////////////////////////////////////////////////////////////////////////////////////////////////
    public string PatBigSmall_Error_MaxNum = "已全部猜中,請領取獎勵!";
    public string PatBigSmall_Title_Top = "猜猜看姬女郎在哪個寶箱?";

    public string PatBigSmall_Title_BetMoney = "投注彩金";
    public string PatBigSmall_Title_WinMoney = "猜贏彩金";

////////////////////////////////////////////////////////////////////////////////////////////////////////
    public string SmallGame_Error_HasNum = "還有{0}次抽取機會!";
    /// <summary>
    /// {0} is the seconds left before the cards flip by themselves.
    /// </summary>
    public string SmallGame_AutoOpen_Countdown = "自動翻牌倒計時：{0}秒";
    public string SmallGame_Title = "翻翻牌測試您的手氣";

    /// <summary>
    /// Result panel labels; the bet, multiplier and total lines end with a full-width colon so the
    /// value is appended right after them.
    /// </summary>
    public string SmallGame_Title_Result = "彩金結算";
    public string SmallGame_Title_BetMoney = "押注彩金為：";
    public string SmallGame_Title_Mult = "彩金倍數：";
    public string SmallGame_Title_Total = "共計獲得彩金：";
////////////////////////////////////////////////////////////////////////////////////////////////////////
    //角色信息界面文字
    public string RoleInfo_Title_RoleInfo = "角色資訊";
    /// <summary>
    /// Tab titles of the role info window: info, achievements, ranking, mail and system settings.
    /// </summary>
    public string RoleInfo_Title_Achievement = "成就任務";
    public string RoleInfo_Title_Ranking = "戰績排名";
    public string RoleInfo_Title_Mail = "郵件";
    public string RoleInfo_Title_SystemSet = "系統設定";

    /// <summary>
    /// Labels ending in a colon for the level, money and diamonds shown in role info; the
    /// level-progress label has no colon.
    /// </summary>
    public string RoleInfo_Title_RoleLevel = "角色等級:";
    public string RoleInfo_Title_LeftMoney = "剩餘彩金:";
    public string RoleInfo_Title_LeftDiamond = "剩餘鑽石:";
    public string RoleInfo_Title_LevelProgress = "目前等級百分比";

    /// <summary>
    /// Messages for trying to reach a ranking activity while inside a theme hall, or while already
    /// in that activity hall.
    /// </summary>
    public string RoleInfo_Ranking_ExitTheme = "請先退出當前主題館";
    public string RoleInfo_Ranking_InTheme = "你已在此活動館";

    /// <summary>
    /// Achievement claim button split over two lines by \n, then the caption once the reward has
    /// been taken.
    /// </summary>
    public string Achievement_Button_ClickGet = "點擊\n領取";
    public string Achievement_Button_Received = "已領取";

    /// <summary>
    /// Empty-mailbox notice and the two mail type labels, system and reward.
    /// </summary>
    public string Mail_Title_NoMail = "暫無郵件";
    public string Mail_Type_System = "系統郵件";
    public string Mail_Type_Award = "獎勵郵件";

    /// <summary>
    /// Ranking panel headings: this and last ranking, the prize-item link and the time left in the
    /// current event.
    /// </summary>
    public string Ranking_Title_ThisRank = "本次排名";
    public string Ranking_Title_LastRank = "上次排名";
    public string Ranking_Title_EntityAward = "實物獎勵,點擊查看";
    public string Ranking_Title_LeftTime = "本次活動剩餘時間";

    /// <summary>
    /// System settings captions: music, notifications, rating, fan club, customer service, game ID,
    /// redeem code entry and logout; the phone, fax and email labels end with a full-width colon
    /// for the value that follows.
    /// </summary>
    public string SystmeSet_Title_Audio = "音樂";
    public string SystmeSet_Title_Message = "通知功能";
    public string SystmeSet_Title_Comment = "評價";

    public string SystmeSet_Title_FansClub = "粉絲團";
    public string SystmeSet_Title_ContactUs = "聯繫客服";
    public string SystmeSet_Title_GameId = "遊戲ID：";

    public string SystmeSet_Title_CdKey = "兌換碼輸入";
    public string SystmeSet_Title_ExitGame = "角色登出";

    public string SystmeSet_Title_Tel = "電話：";
    public string SystmeSet_Title_Fax = "傳真：";
    public string SystmeSet_Title_Email = "電子郵箱：";
////////////////////////////////////////////////////////////////////////////////////////////////////////
    //兌換商城出口
    public string Shop_Title_AccetpClause = "我有詳細閱讀過獎勵兌換條款並接受所有相關條件";
    public string Shop_Title_Get = "立即取得";
    public string Shop_Title_FirstName = "姓";
    public string Shop_Title_LastName = "名字";
    public string Shop_Title_Email = "E-mail";
    /// <summary>
    /// Verbatim @ literals are used for some shop labels; none of them contains a backslash or
    /// escape, so they read the same as ordinary literals.
    /// </summary>
    public string Shop_Title_Remember = @"在此裝置上記住我的貲料,下次不再輸入";
    public string Shop_Title_Note1 = @"＊請填寫您的真實姓名，用以兌換";
    public string Shop_Title_Note2 = @"＊兌換資料與確認郵件將會寄到您遊戲中的信箱與您提供的電子郵箱";
    public string Shop_Title_Note3 = @"＊此獎勵兌換後將會永久與此ID進行綁定";
    /// <summary>
    /// Hint texts for the date and time fields of the redemption form.
    /// </summary>
    public string Shop_Title_YMD = "年／月／日";
    public string Shop_Title_HM = @"時／分";
    /// <summary>
    /// The bracketed words here are literal text, not format placeholders, so no argument is put
    /// into them.
    /// </summary>
    public string Shop_Title_UseMoney = "使用 [消耗貨幣]";
    public string Shop_Title_Convent = "兌換 [商品名稱]";
    public string Shop_Title_Num = "獎品數量";
    public string Shop_Title_ContinueGame = "請繼續享受您的遊戲！";

    /// <summary>
    /// Stock labels: sold out, only one left, and fewer than {0} left, e.g. 10 gives 少於10.
    /// </summary>
    public string Shop_LeftNum_End = "售完";
    public string Shop_LeftOneNum = "僅剩1";
    public string Shop_LeftNum = "少於{0}";

    public string Shop_exchangeExplain = "兌換說明";
    public string Shop_Notice = "注意事項:";
    public string Shop_BuyClause = "獎勵兌換相關條款";

    /// <summary>
    /// {0} names what is spent to get the reward.
    /// </summary>
    public string Shop_Buy_Confirm = "確認使用{0}取得獎勵";
    public string Shop_CheckName_Null = "請輸入姓名";
    public string Shop_CheckEmail = "請輸入正確的郵箱地址";

    public string Shop_Log_Use = "使用";
    public string Shop_Log_Convert = "兌換[{0}]";

    /// <summary>
    /// Purchase outcomes: each takes the item name as {0} inside brackets, \n breaks the message
    /// into lines, and \n\n leaves a blank line before the note about serial-number items.
    /// </summary>
    public string Shop_BuyState_Suceed = "已完成兌換\n您已經取得[{0}]\n\n若為序號類商品，兌換序號將寄送至您遊戲信箱與您填寫的Email";
    public string Shop_BuyState_Failure = "購買[{0}]失敗";
    public string Shop_BuyState_NoInventory = "[{0}]\n目前數量不足\n請期待下次補貨唷>_<";
    public string Shop_BuyState_NoMoney = @"货币不足，無法購買[{0}]";
    public string Shop_BuyState_Nonentity = "無法購買[{0}]\n該商品可能已下架";
    public string Shop_BuyState_SendEmailFailure = "購買[{0}]失敗\n郵件發送失敗";
    public string Shop_BuyState_RestrictionBuy = "無法購買[{0}]\n您已購買過該商品\n該商品每人限購一次";
    public string Shop_BuyState_NoInvalid = "購買[{0}]失敗\n您購買的此類物品還未到期";
    public string Shop_Advertisement_Close = "看看獎勵有哪些";



////////////////////////////////////////////////////////////////////////////////////////////////////////
    //聊天界面出口
    public string Chat_Error_SendCd = "發言過快，請稍後再試!";
    /// <summary>
    /// Chat errors for sending too fast, being muted and sending empty text, followed by the chat
    /// input labels and the names of the self and world channels.
    /// </summary>
    public string Chat_Error_BanSend = "你已被禁言";
    public string Chat_Error_ContentNull = "請輸入聊天內容!";
    public string Chat_Title_Say = "發言:";
    public string Chat_Title_Send = "送出";
    public string Chat_My = "我";
    public string Chat_World = "世界";

////////////////////////////////////////////////////////////////////////////////////////////////////////
    //兌換碼界面出口
    public string CdKey_Succeed = "兌換成功,獎勵已發至郵件";
    /// <summary>
    /// Redeem-code results: success with the reward sent to mail, empty input, a code that does not
    /// exist or is used, an expired code, and a code type that cannot be redeemed twice.
    /// </summary>
    public string CdKey_Error_Null = "請輸入兌換碼";
    public string CdKey_Error_NotExist = "兌換碼不存在或已使用";
    public string CkKey_Error_Invalid = "此兌換碼已失效";
    public string CkKey_Error_NotRepeat = "此類兌換碼不能重複兌換";

////////////////////////////////////////////////////////////////////////////////////////////////////////
    public string Wheel_Error_NotNum = "次數不夠";
    public string Wheel_Title_SurplusNum = "剩餘次數";
    public string Wheel_Title_BuyTitle = "轉轉樂次數不足\n是否進行儲值購買一次";
    /// <summary>
    /// {0} is the US dollar price of one extra spin, placed after the dollar sign, e.g. 0.99 gives
    /// 消費US $0.99.
    /// </summary>
    public string Wheel_Title_BuyCost = "消費US ${0}";
    
////////////////////////////////////////////////////////////////////////////////////////////////////////
    public string WheelDiamond_NotPower = "能量不足，無法啟動";
    public string WheelDiamond_SpinNum = "SPIN {0}次";
    /// <summary>
    /// {0} is the diamond-wheel spins left, {1} the current charge and {2} the charge needed,
    /// printed as {1}/{2}; the 30萬 threshold and +1 per spin are fixed words in the text, not
    /// computed values.
    /// </summary>
    public string WheelDiamond_Explain = "鑽石輪盤剩餘次數：{0}\n當前蓄氣量：{1}/{2}\n\n投注總額每超過30萬，每次轉動蓄氣量+1,\n蓄氣量達到MAX時啟動輪盤取得超級大獎!";
    /// <summary>
    /// The 100000 spin cap appears here only as text.
    /// </summary>
    public string WheelDiamond_SoonFull = "鑽石輪盤轉動最大次數只能累積到100000次，您的次數快滿了，建議先使用掉唷";

    /// <summary>
    /// {0} is a diamond amount, used for each prize line; TotalAward takes the summed amount the
    /// same way.
    /// </summary>
    public string WheelDiamon_Title_Diamond = "{0}鑽石";
    public string WheelDiamon_Title_ListAward = "以下是您的獎勵明細：";
    public string WheelDiamon_Title_TotalAward = "合計獲得 {0} 鑽石";
    public string WheelDiamon_Title_Pity = "沒中獎";

////////////////////////////////////////////////////////////////////////////////////////////////////////
    public string WheelWorship_Title_ShareLuck = "分好運!";
    /// <summary>
    /// The three daily time windows are written into the text itself, so this explanation does not
    /// follow any schedule held elsewhere.
    /// </summary>
    public string WheelWorship_Title_Explain = "每天有三個時段可以跟賭神們分好運，玩免費輪盤。\n本週戰績前三名的玩家將成為下週的賭神!享受無上尊榮與眾人膜拜!\n12:00 ~ 13:00\n17:00 ~ 18:00\n21:00 ~ 22:00";
    public string WheelWorship_Title_CanGet = "賭神來分紅啦，送你1次免費輪盤";
    public string WheelWorship_Title_NotTime = "賭神們都不在家，下個時段再來吧!";
    public string WheelWorship_Title_Received = "您已經分過好運嘍!下個時段再來吧~";
////////////////////////////////////////////////////////////////////////////////////////////////////////
    public string Activity_Theme_StartLeftTime = "『{0}』活動還有{1}分鍾開始，請大家做好準備！";
    public string Activity_Theme_PrepareTime = "『{0}』活動即將開始,請從大廳活動入口參加";
    public string Activity_Theme_Started = "本館活動競賽已開啟,請從大廳活動入口參加";

    /// <summary>
    /// Names of the primary, middle and advanced activity areas, and the notice when no activity is
    /// running.
    /// </summary>
    public string Activity_Theme_Primary = "初級區";
    public string Activity_Theme_Middle = "中級區";
    public string Activity_Theme_Advanced = "高級區";
    public string Activity_Theme_NoActivity = "暫無活動";
    public string Activity_Theme_ActivityTxt = "限時活動賽\n獎勵任你拿";

    public string Activity_Theme_TitleCurrTheme = "目前活動地點";
    public string Activity_Theme_TitleNext = "下一活動";
    public string Activity_Theme_TitlePreparations = "籌備中";
    public string Activity_Theme_ImmediatelyChallenge = "立即挑戰";
    public string Activity_Theme_Challenge = "挑戰";

    public string Activity_Theme_TitleSayInfo = "請選擇你要進入的級區～啾咪";
    public string Activity_Theme_TitleMaxAward = "最高獎勵";
    public string Activity_Theme_TitleBatMoney = "每把投注金幣";
    /// <summary>
    /// {0} is a minimum amount, read as that amount or more.
    /// </summary>
    public string Activity_Theme_Above = "{0}以上";

    public string Activity_Theme_AwardList = "活動獎品表";

////////////////////////////////////////////////////////////////////////////////////////////////////////
    public string LeveUp_Title = "等級提升";
    /// <summary>
    /// {0} is the level the player still has to reach to earn a spin; HaveZZL instead takes the
    /// level just reached.
    /// </summary>
    public string LeveUp_NoZZL = "恭喜你升級了，再升至{0}級，\n即可進行轉轉樂輪盤一次";
    public string LeveUp_HaveZZL = "恭喜你升至{0}級\n獲得轉轉樂輪盤一次";

////////////////////////////////////////////////////////////////////////////////////////////////////////
    public string PiggyBanke_TitlePigg = "打破你的小豬！獲得獎勵吧。";
    public string PiggyBanke_Title_TotalAward = "目前累積獎勵";
    /// <summary>
    /// {0} is the US dollar price for breaking the piggy bank now.
    /// </summary>
    public string PiggyBanke_Title_Cost = "現在打破只要US ${0}";
    public string PiggyBanke_Title_NoMoneyTip = "要不要打破小豬來換點彩金呢～";

    public string Rule_Title_Rule = "規則說明";
    public string Rule_Title_RuleInfo1 = "1.除Scatter和Bonus符號之外， 在有\n\u3000效賠付線上，所有符號都是由左至\n\u3000右進行支付。";
    public string Rule_Title_RuleInfo2 = "2.只支付每條賠付線上贏取的最高金額。";
    public string Rule_Title_RuleInfo3 = "3.除賠付線上所獲得彩金之外，也支付\n\u3000Scatter和Bonus彩金";
    public string Rule_Title_RuleInfo4 = "4.所有贏取彩金會乘以每條線的投注金額。";

    public string Rule_Title_RuleSC = "SCATTER說明";
    public string Rule_Title_RuleSCInfo1 = "捲軸的任意位置至少有三個Scatter符號，即可獲得免費轉動";
    /// <summary>
    /// Scatter count and free spins, one pair per line: 5 gives 20, 4 gives 10, 3 gives 5; the
    /// extra spaces on the last line keep the columns aligned, and the string ends with \n.
    /// </summary>
    public string Rule_Title_RuleSCInfo2 = "5 - 20次免費轉動\n4 - 10次免費轉動\n3 -   5次免費轉動\n";

    public string Rule_Title_RuleBN = "BONUS說明";
    public string Rule_Title_RuleBNInfo = "一條有效賠付線任意位置有三個以上的Bonus符號，即可進行獎勵小遊戲。";

    public string Rule_Title_RuleWD = "WILD說明";
    public string Rule_Title_RuleWDInfo = "Wild能取代除了Scatter與Bonus以外的符號\n(但不包含獲得連線彩金時)\n※五個WILD連線可獲得連線彩金";

////////////////////////////////////////////////////////////////////////////////////////////////////////
    public string VIP_Title_PayUp = "還需儲值{0}點數，VIP階級提升";
    public string VIP_Title_MaxLevel = "VIP階級已到最高級";
    public string VIP_Title_Level = "VIP等級：";
    public string VIP_Title_CurrLevel = "目前VIP等級：";
    public string VIP_Title_NextLevel = "升級VIP等級：";
    public string VIP_Button_GoPay = "馬上儲值升級VIP Let's Go!";
    public string VIP_Button_List = "VIP總覽";
    public string VIP_Button_Next = "下一頁";
    /// <summary>
    /// Every VIP tier name in one comma-separated string, nine entries from 普通 to 帝王鑽; anything
    /// reading it has to split on the comma, so no name may contain one.
    /// </summary>
    public string VIP_LevelNames = "普通,銅卡,銀卡,金卡,白金卡,藍鑽,紫鑽,黑鑽,帝王鑽"; 
    public string VIP_Title_Explain = "在遊戲館內投注金幣可提升VIP等級，最高可達金卡。使用儲值方式提升VIP則沒有限制。";
////////////////////////////////////////////////////////////////////////////////////////////////////////
    public string Notice_Type1 = "{0}在{1}連線Free Spin，取得免費轉動20次!大家也快去試試手氣吧!";
    public string Notice_Type2 = "強運爆發！{0}在{1}取得連線彩金 {2}！！";
    public string Notice_Type3 = "{0}在拚拚看成功闖關五次，32倍高額彩金輕鬆入袋！";
    public string Notice_Type4 = "{0}在鑽石輪盤獲得100顆鑽石獎～大家快恭喜他吧！";
    public string Notice_Type5 = "中!中!中!中獎啦!!{0}在鑽石輪盤獲得1000顆鑽石～";
    public string Notice_Type6 = "鑽石輪盤爆大獎啦！{0}在鑽石輪盤獲得鑽石1萬顆！真是讓人羨慕的好運啊！";
    public string Notice_Type7 = "[{0}]在鑽石商城中換到了[{1}]，真是太棒了!";
    public string Notice_Type8 = "天降祥瑞![{0}]在財神輪盤轉到[{1}]了~";

////////////////////////////////////////////////////////////////////////////////////////////////////////
    public string BuyMoney_Title_LeftTiem = "剩餘時間 {0}";
    public string BuyMoney_Title_BuyLeftNum = "購買 剩餘{0}次";

////////////////////////////////////////////////////////////////////////////////////////////////////////
    public string Mary_Title_BetTotal = "投注總金額";
    public string Mary_Title_WinMoney = "贏取金額";
    public string Mary_Title_EachMoney = "每注金額";
    public string Mary_Title_AutoSpin = "自動旋轉";
    public string Mary_Title_Go = "Go!";
    public string Mary_Title_MaxGo = "MAX\nGo!";
    public string Mary_Title_Stop = "Stop";

    /// <summary>
    /// Daily claim limit reached, and the prompt to bet on a symbol before spinning.
    /// </summary>
    public string Mary_Error_Limit = "今日領取已達上限";
    public string Mary_Error_BetSymbol = "請押注圖案";
////////////////////////////////////////////////////////////////////////////////////////////////////////
    public string MaryRule_Title_Odds = "獎項賠率表";
    public string MaryRule_Title_Rule = "遊戲規則";
    /// <summary>
    /// The rule texts state the game's limits only as words: up to 9 bets per cell, one refund
    /// every 30 spins and at most 10 refunds a day.
    /// </summary>
    public string MaryRule_Title_RuleInfo1 = @"※進入遊戲需先押注，各項目押注數量，最高每格可押9注。押注完成點擊「GO!」即開始跑燈。";
    public string MaryRule_Title_RuleInfo2 = @"長按「GO!」即開始自動旋轉，跑燈停在押注圖案後依該區賠率得到分數。";
    public string MaryRule_Title_RuleInfo3 = @"※點擊「MAX GO!」，所有圖案自動押注滿（9），並啟動跑燈。";

    public string MaryRule_Title_JS = "連線彩金";
    public string MaryRule_Title_JSInfo = @"※玩家需全部圖案都有押滿注當跑燈停在JS圖案時自動啟動一次免費轉動，若此次免費轉動又停在JS圖案，即可贏得連線大彩金。（火車模式停在JS時，不啟動免費轉動）";

    public string MaryRule_Title_Crazy = "瘋狂模式";
    public string MaryRule_Title_CrazyInfo = @"Heat能量全滿時小瑪莉將高歌歡唱，部份符號的倍率將大幅提升，同時贈送您免費三次轉動。瘋狂模式中的獎金取決於「募資金額」與當前的下注數。";
    public string MaryRule_Title_Heat = "Heat能量";
    public string MaryRule_Title_HeatInfo = @"玩家每一次在小瑪莉館中進行遊戲時，都會隨機累積Heat能量。";
    public string MaryRule_Title_Crowdfunding = "募資金額";
    public string MaryRule_Title_CrowdfundingInfo = @"每次累積Heat能量時，玩家的下注金額將有部分累積到募資金額中。改變下注金額有可能導致募資金額增加或減少。";
    public string MaryRule_Title_Refund = "退幣按鈕";
    public string MaryRule_Title_RefundInfo = @"玩家每於小瑪莉館累積轉動30次時，將可進行一次退幣。退幣按鈕可用時會有閃爍特效，每天最多可領取10次退幣唷。";

    public string FBShare_Title_LvUp = "精品遊戲分享";
    /// <summary>
    /// {0} is the level reached, shown in the Facebook share text.
    /// </summary>
    public string FBShare_Title_LvUpContent = "這個遊戲不錯,我已升到{0}級了,和我一起玩吧!";

    public string FBShare_Title_Win = "中獎啦~~";
    /// <summary>
    /// {0} is the amount bet and {1} the amount won.
    /// </summary>
    public string FBShare_Title_WinContent = @"投注{0}彩金,羸了{1}彩金 ^_^";
    public string Goods_711 = @"7-11 抵用券x1";
    /// <summary>
    /// {0} is the voucher value, e.g. 100 gives 7-11 100元抵用券x1.
    /// </summary>
    public string Goods_711_Money = @"7-11 {0}元抵用券x1";
}
