/*
 * Posts signed JSON requests over HTTP to one of three configured endpoints and routes each JSON
 * reply to a per-protocol handler that updates data pools, money values and controllers. The
 * public Send methods serialize a request object and pass it to Send. Send signs the payload and
 * posts it. When a retry count is given, Send also records the request in sendDataList, so a
 * repeating timer started by TimeOutCheck can resend it after five seconds without a reply.
 * RequestComplete parses each reply, clears that protocol's pending retry, handles code 6 for
 * every protocol and otherwise dispatches on the protocol number. The login handlers chain further
 * requests: platform login 1002 leads to game server login 5001, which sends a socket login check
 * and a 5003 user data request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using JsonFx.Json;

using BestHTTP;
using UnityEngine;

/// <summary>
/// Http请求对应的逻辑处理方法类
/// 
/// FSO内的Command更名GameAction
/// </summary>
public sealed class HttpGameAction 
{
    /// <summary>
    /// Pending retries keyed by protocol number, so at most one retry record exists per protocol. A
    /// newer send of the same protocol with retries overwrites that record's payload, URL, count
    /// and time. A record is removed when a reply for its protocol arrives or when a send for that
    /// protocol is made with no retries left.
    /// </summary>
    private Dictionary<short, HttpSendData> sendDataList = new Dictionary<short, HttpSendData>();
    /// <summary>
    /// Set when the resend poll is first started and never cleared in this class, so TimeOutCheck
    /// schedules the timer at most once per instance.
    /// </summary>
    private bool isOpenCheckTime = false;

    #region =======5050========
    /// <summary>
    /// On code 1 the parsed award data goes to ThemeActivityDataPool before ActivityController
    /// refreshes, so the refresh reads the new data. Every other code shows the generic error text
    /// formatted with the protocol and the code.
    /// </summary>
    private void ReceiveThemeActivityAwardDataList_5050(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                ThemeActivityAwardDataResponse_5050 data = JsonReader.Deserialize<ThemeActivityAwardDataResponse_5050>(result.data);
                ThemeActivityDataPool.UpdateThemeActivityAwardData(data);
                AppPool.GetController<ActivityController>().ThemeActivityAwardRefresh();
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                break;
        }
    }
    #endregion
    #region =======5051========

    /// <summary>
    /// Code 1 hands the activity list to ActivityDataPool and refreshes RoleMainController. Codes
    /// 101 and 102 do nothing, and there is no default branch, so no error box is ever shown for
    /// this protocol.
    /// </summary>
    private void ReceiveActivityList_5051(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                Activity[] data = JsonReader.Deserialize<Activity[]>(result.data);
                ActivityDataPool.UpdateActivityList(data);
                AppPool.GetController<RoleMainController>().Refresh();
                break;
            case 101:
                break;
            case 102:
                //活动即将正式开启。
                break;
        }
    }

    #endregion

    #region =======5052========

    /// <summary>
    /// Code 101 still refreshes the RoleMainController content without touching
    /// ThemeActivityDataPool, so the view redraws from the ranking data it already holds.
    /// </summary>
    private void ReceiveRanking_5052(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                ThemeActRankingResponse_5052 data = JsonReader.Deserialize<ThemeActRankingResponse_5052>(result.data);
                ThemeActivityDataPool.UpdateRankingData(data);
                AppPool.GetController<RoleMainController>().RefreshContent();
                break;
            case 101:
                AppPool.GetController<RoleMainController>().RefreshContent();
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                break;
        }
    }

    #endregion

    #region =======5053========

    /// <summary>
    /// Codes 101, 103 and 104 are silent. Only codes other than 1, 101, 103 and 104 raise the
    /// generic error box.
    /// </summary>
    private void ReceiveThemeActivityRankDataList_5053(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                ThemeActivityRankDataResponse_5053 data = JsonReader.Deserialize<ThemeActivityRankDataResponse_5053>(result.data);
                ThemeActivityDataPool.UpdateThemeActivityRankData(data);
                AppPool.GetController<ActivityController>().ThemeActivityRankRefresh();
                break;
            case 101:
                break;
            case 103:
                //活动尚未开启
                break;
            case 104:
                //活动已结束
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                break;
        }
    }

    #endregion

    #region =======5026========

    /// <summary>
    /// Only code 1 is handled: the bill array is passed to BillDataPool.UpdateBill with no UI
    /// refresh here. All other codes are ignored.
    /// </summary>
    private void ReceiveLoginBill_5026(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                LoginBillData[] data = JsonReader.Deserialize<LoginBillData[]>(result.data);

                BillDataPool.UpdateBill(data);
                break;
        }
    }

    #endregion

    #region =======5027========

    /// <summary>
    /// Code 1 passes the bottom bill array to BillDataPool and then tells LobbyController to redraw
    /// it. Codes 101 and 102, and any unlisted code, are ignored.
    /// </summary>
    private void ReceiveBottonBill_5027(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                BottonBillData[] data = JsonReader.Deserialize<BottonBillData[]>(result.data);

                BillDataPool.UpdateBottonBillData(data);
                AppPool.GetController<LobbyController>().UpdateBottonBill();
                break;
            case 101:
                break;
            case 102:
                break;

        }
    }

    #endregion

    #region =======5004========

    /// <summary>
    /// Code 1 needs no client action. Codes 103 and 104 show the same generic error text as the
    /// default branch, while 105 shows the chat ban message instead.
    /// </summary>
    private void ReceiveChat_5004(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                break;
            case 103:
            case 104:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                break;
            case 105:
                MsgBox.Show(AppPool.Lang.System_BanChat);
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                break;
        }
    }

    #endregion

    #region =======5022========

    /// <summary>
    /// On code 1 only data.list reaches FBFriendDataPool before the lobby refresh. Code 101
    /// refreshes RoleMainController instead of the lobby, and other codes show the generic error.
    /// </summary>
    private void ReceiveFBFriendMoney_5022(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                FBFriendMoneyResponse_5022 data = JsonReader.Deserialize<FBFriendMoneyResponse_5022>(result.data);
                FBFriendDataPool.UpdateFrinedMoneyList(data.list);
                AppPool.GetController<LobbyController>().UpdateFBFriendMoney();
                break;
            case 101:
                AppPool.GetController<RoleMainController>().Refresh();
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                break;
        }
    }

    #endregion

    #region 发送
    /// <summary>
    /// 提交版本验证的
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="webProtocol"></param>
    /// <param name="obj"></param>
    public void SentToVersionCheck<T>(short webProtocol, T obj, int retryNum = 0) where T: class
    {
        // A null request object becomes an empty data string, which Send still signs and posts, so
        // protocols without a body can pass null.
        string data = (obj == null) ? string.Empty : JsonWriter.Serialize(obj);
        // The request goes to GameSettings.VersionCheckURL. retryNum is how many extra sends the
        // resend poll may make when no reply arrives, so the default of 0 means a single attempt.
        Send(webProtocol, data, GameSettings.VersionCheckURL, retryNum);
    }

    /// <summary>
    /// 提交给平台验证的
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="webProtocol"></param>
    /// <param name="obj"></param>
    public void SendToPlatform<T>(short webProtocol, T obj, int retryNum = 0) where T : class
    {
        string data = (obj == null) ? string.Empty : JsonWriter.Serialize(obj);
        // Same flow as the other senders, but posted to GameSettings.PlatformVerifyURL.
        Send(webProtocol, data,GameSettings.PlatformVerifyURL, retryNum);
    }

    /// <summary>
    /// 提交给游戏服务器的
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="webProtocol"></param>
    /// <param name="obj"></param>
    public void SendToGameServer<T>(short webProtocol, T obj, int retryNum = 0) where T : class
    {
        string data = (obj == null) ? string.Empty : JsonWriter.Serialize(obj);
        // Game server traffic uses GameSettings.GeameWebServerURL. The login chain in this class
        // calls this method without a retry count, so those requests are posted once.
        Send(webProtocol, data, GameSettings.GeameWebServerURL, retryNum);
    }

    /// <summary>
    /// Starts the resend poll the first time any request is sent. Later calls return at once
    /// because isOpenCheckTime is already true.
    /// </summary>
    private void TimeOutCheck()
    {
        if (!isOpenCheckTime)
        {
            isOpenCheckTime = true;
            // vp_Timer.In schedules the callback 0.1 seconds from now. The extra arguments set the
            // timer's repetition, so the stale-request check keeps running at that spacing rather
            // than firing once.
            vp_Timer.In(0.1f, delegate()
            {
                // The values are copied to an array first because Send, called inside the loop,
                // can remove the entry being visited. Removing from a Dictionary while enumerating
                // its Values throws InvalidOperationException.
                HttpSendData[] datas = new HttpSendData[sendDataList.Count];
                sendDataList.Values.CopyTo(datas, 0);
                foreach (HttpSendData data in datas)
                {
                    // Resends any record older than five seconds. Send resets sendTime to now, so
                    // a request is resent at most once per five seconds. Example with retryNum 2:
                    // the first send stores 1, a resend stores 0, and a final resend removes the
                    // record, three posts in all. Each post may wait up to 15 seconds, so a resend
                    // can start while the earlier post is still pending.
                    if ((DateTime.Now - data.sendTime).TotalSeconds > 5f)
                    {
                        Send(data.protocol, data.data, data.url, data.retryNum);
                    }
                }
            }, 0, 0.1f, null);
        }
    }

    /// <summary>
    /// Builds and posts one signed form request, then updates the retry bookkeeping and makes sure
    /// the resend poll is running. data must already be the serialized JSON string; it is posted
    /// and signed exactly as given.
    /// </summary>
    private void Send(short webProtocol, string data, string url, int retryNum = 0)
    {
        Debuger.Log("[HTTP]发送消息(" + AppPool.ServerTime.ToString("HH:mm:ss") + ")====>[" + webProtocol + "]:" + data);

        // The same integer time is used in the signature and posted in the time field, so the
        // signed string can be rebuilt from the posted fields plus the key.
        int time = AppPool.ServerUTCTime;
        // The parts are joined with no separator. For example, protocol 5003, time 12345 and data
        // {} give 500312345{}, followed by AppSettings.HttpKey, before CommonFunc.MD5Encrypt is
        // applied. Any change to the order or formatting here changes every signature.
        string sign = CommonFunc.MD5Encrypt(webProtocol + time.ToString() + data + AppSettings.HttpKey);

        // The callback branches on the request's final state. Finished replies go to
        // RequestComplete, errors go to RequestError, and both timeout states go to
        // RequestTimeOut. Any other final state is dropped without notice.
        HTTPRequest request = new HTTPRequest(new Uri(url), HTTPMethods.Post, delegate(HTTPRequest req, HTTPResponse res)
        {
            switch (req.State)
            {
                case HTTPRequestStates.Finished:
                    RequestComplete(res.DataAsText);
                    break;
                case HTTPRequestStates.Error:
                    // The response can be null in the error state, so an empty message is passed
                    // instead of reading DataAsText from it.
                    RequestError(res == null ? string.Empty : res.DataAsText);
                    break;
                case HTTPRequestStates.ConnectionTimedOut:
                    RequestTimeOut();
                    break;
                case HTTPRequestStates.TimedOut:
                    RequestTimeOut();
                    break;
            }
        });

        request.AddField("protocol", webProtocol.ToString());
        // The action field is always posted empty.
        request.AddField("action", string.Empty);
        request.AddField("time", time.ToString());
        request.AddField("data", data);
        request.AddField("sign", sign);
        // Each post waits up to 15 seconds, while the resend poll acts after 5, so retries are
        // driven by the poll and not by this timeout.
        request.Timeout = TimeSpan.FromSeconds(15);
        // DisableCache keeps BestHTTP from answering these posts from its cache.
        request.DisableCache = true;

        // The request starts before the retry bookkeeping, so the sendTime stored below is taken
        // just after the post begins.
        request.Send();

        // With retries left, the record for this protocol is reused or created and then filled
        // with this attempt's payload, URL, time and retryNum minus one. With none left, any
        // record for the protocol is dropped, which ends the resend chain.
        if (retryNum > 0)
        {
            HttpSendData sendData;
            if (sendDataList.ContainsKey(webProtocol))
            {
                sendData = sendDataList[webProtocol];
            }
            else
            {
                sendData = new HttpSendData();
                sendDataList.Add(webProtocol, sendData);
            }
            sendData.protocol = webProtocol;
            sendData.data = data;
            sendData.url = url;
            // Stores the remaining count, so the poll's next Send call stores one fewer. When the
            // count passed in reaches 0, that call takes the removal branch instead.
            sendData.retryNum = retryNum - 1;
            sendData.sendTime = DateTime.Now;
        }
        else if (sendDataList.ContainsKey(webProtocol))
        {
            sendDataList.Remove(webProtocol);
        }

        // Called on every send, but only the first call actually starts the poll.
        TimeOutCheck();
    }
    #endregion

    #region 接收数据处理
    /// <summary>
    /// Logs the error body and broadcasts HTTP_REQUEST_ERROR. No retry record is touched, so a
    /// pending retry for the protocol can still be resent by the poll.
    /// </summary>
    private void RequestError(string msg)
    {
        Debuger.LogError(msg);
        AppPool.Dispatch("HTTP_REQUEST_ERROR");
    }

    /// <summary>
    /// Only broadcasts HTTP_REQUEST_TIMEOUT. Like errors, it leaves retry records for the poll to
    /// handle.
    /// </summary>
    private void RequestTimeOut()
    {
        AppPool.Dispatch("HTTP_REQUEST_TIMEOUT");
    }

    /// <summary>
    /// Parses the common reply envelope. The protocol inside the reply body picks the handler; the
    /// protocol of the request this callback was attached to is not consulted.
    /// </summary>
    private void RequestComplete(string text)
    {
        WebResponseResult result = JsonReader.Deserialize<WebResponseResult>(text);
        // The retry record is cleared before anything else, so any reply carrying this protocol
        // number stops further resends, including error codes and code 6.
        if (sendDataList.ContainsKey(result.protocol))
        {
            sendDataList.Remove(result.protocol);
        }

        Debuger.Log("[HTTP]接收消息(" + AppPool.ServerTime.ToString("HH:mm:ss") + ")<====[" + result.protocol + "]:" + text);
        // Codes from 2 to 1000 inclusive are logged as warnings: 101 is, while 1 and 1001 are not.
        // The logging does not change how the reply is handled.
        if (result.code >= 2 && result.code <= 1000)
        {
            Debuger.LogWarning(text);
        }

        // Code 6 is handled before the protocol switch, whatever the protocol. It broadcasts
        // WEBSOCKET_CLOSED with EScoketCloseType.OffLine and returns, so no per-protocol handler
        // ever sees it.
        if (result.code == 6)
        {
            AppPool.Dispatch("WEBSOCKET_CLOSED", EScoketCloseType.OffLine);
            return;
        }

        // Each listed protocol maps to one handler. A protocol number not listed here is parsed
        // and logged but otherwise ignored.
        switch (result.protocol)
        {
            case WebProtocol.Version_1001:
                ReceiveVersion_1001(result);
                break;
            case WebProtocol.Login_1002:
                PlatformLogin_1002(result);
                break;
            case WebProtocol.VersionServerTime_1003:
                ReceiveTimeStamp_1003(result);
                break;
            case WebProtocol.Login_5001:
                GameServerLogin_5001(result);
                break;
            case WebProtocol.SelectTheme_5002:
                ReceiveSelectTheme_5002(result);
                break;
            case WebProtocol.UserInfo_5003:
                ReceiveUserData_5003(result);
                break;
            case WebProtocol.Chat_5004:
                ReceiveChat_5004(result);
                break;
            case WebProtocol.GetTimeStamp_5005:
                ReceiveTimeStamp_5005(result);
                break;
            case WebProtocol.GetThemeList_5006:
                ReceiveTheme_5006(result);
                break;
            case WebProtocol.LotteryDraw_5008:
                ReceiveLotteryDraw_5008(result);
                break;
            case WebProtocol.PatBigSmall_5010:
                ReceiveBigSmall_5010(result);
                break;
            case WebProtocol.PatBigSmall_5012:
                ReceiveBigSmall_5012(result);
                break;
            case WebProtocol.SmallGame_5015:
                ReceiveSmallGame_5015(result);
                break;
            case WebProtocol.OnlineAward_5013:
                ReceiveOnlineAward_5013(result);
                break;
            case WebProtocol.OnlineAwardGet_5014:
                ReceiveOnlineAwardGet_5014(result);
                break;
            case WebProtocol.SmallGame_5016:
                ReceiveSmallGame_5016(result);
                break;
            case WebProtocol.Wheel_5018:
                ReceiveWheel_5018(result);
                break;
            case WebProtocol.Wheel_List_5019:
                ReceiveWheelList_5019(result);
                break;
            case WebProtocol.BuyMoney_List_5020:
                ReceiveBuyMoneyList_5020(result);
                break;
            case WebProtocol.PiggyBankeMoney_5021:
                ReceivePiggyBankeMoney_5021(result);
                break;
            case WebProtocol.FBFriendMoney_5022:
                ReceiveFBFriendMoney_5022(result);
                break;

            case WebProtocol.LoginBill_5026:
                ReceiveLoginBill_5026(result);
                break;

            case WebProtocol.ShowBill_5027:
                ReceiveBottonBill_5027(result);
                break;

            case WebProtocol.WheelDiamond_5029:
                ReceiveDiamondWheel_5029(result);
                break;

            case WebProtocol.WheelDiamond_List_5028:
                ReceiveDiamondWheelList_5028(result);
                break;

            case WebProtocol.WheelDiamond_More_5030:
                ReceiveDiamondWheelMore_5030(result);
                break;

            case WebProtocol.WheelWorshipRank_5031:
                ReceiveWheelWorshipRank_5031(result);
                break;

            case WebProtocol.WheelWorship_5032:
                ReceiveWheelWorship_5032(result);
                break;
            
            case WebProtocol.Buffer_5033:
                ReceiveBuffer_5033(result);
                break;

            case WebProtocol.WheelFree_List_5034:
                ReceiveFreeWheelList_5034(result);
                break;

            case WebProtocol.WheelFree_5035:
                ReceiveFreeWheel_5035(result);
                break;

            case WebProtocol.UserAchievementType_5301:
                ReceiveAchievementType_5301(result);
                break;

            case WebProtocol.UserAchievement_5302:
                ReceiveAchievemen_5302(result);
                break;

            case WebProtocol.UserTakeAchievement_5303:
                ReceiveTakeAchievement_5303(result);
                break;

            case WebProtocol.UserFightRecord_5304:
                ReceiveFightRecord_5304(result);
                break;

            case WebProtocol.ThemeActivityAwardList_5050:
                ReceiveThemeActivityAwardDataList_5050(result);
                break;
            case WebProtocol.ThemeActivityList_5051:
                ReceiveActivityList_5051(result);
                break;
            case WebProtocol.ThemeActRanking_5052:
                ReceiveRanking_5052(result);
                break;
            case WebProtocol.ThemeActivityRank_5053:
                ReceiveThemeActivityRankDataList_5053(result);
                break;
            case WebProtocol.Goods_5401:
                ReceiveGoodsList_5401(result);
                break;
            case WebProtocol.GoodsBuy_5402:
                ReceiveBuyGoods_5402(result);
                break;

            case WebProtocol.GoodsByLog_5404:
                ReceiveGoodsByLog_5404(result);
                break;

            case WebProtocol.GoodsBusinessByLog_5405:
                ReceiveGoodsBusinessByLog_5405(result);
                break;

            case WebProtocol.MailList_5501:
                ReceiveMailList_5501(result);
                break;

            case WebProtocol.MailContent_5502:
                ReceiveMailContent_5502(result);
                break;

            case WebProtocol.MailTakeAward_5503:
                ReceiveMailAward_5503(result);
                break;

            case WebProtocol.ExchangeCard_5601:
                ReceiveExchangeCode_5601(result);
                break;

            case WebProtocol.SystemCustomerInfo_5602:
                ReceiveCustomer_5602(result);
                break;

            case WebProtocol.AccRegister_5801:
                ReceiveRegister_5801(result);
                break;

            case WebProtocol.AccAssociated_5802:
                ReceiveAssociated_5802(result);
                break;

            case WebProtocol.MaryGameOdds_7001:
                ReceiveMaryGameOdds_7001(result);
                break;

            case WebProtocol.MaryGameSpin_7002:
                ReceiveMaryGameSpin_7002(result);
                break;

            case WebProtocol.MaryGameOutMoney_7003:
                ReceiveMaryGameOutMoney_7003(result);
                break;
        }
    }

    #region 5002
    /// <summary>
    /// 平台登录返回
    /// </summary>
    /// <param name="result"></param>
    public void PlatformLogin_1002(WebResponseResult result)
    {
        // Code 1 turns the platform login reply into a game server login request. Each listed
        // failure code shows a message and calls LoginController.LoginFailure, while unlisted
        // codes take no action.
        switch (result.code)
        {
            case 1:
                LoginResponse_1002 data1002 = JsonReader.Deserialize<LoginResponse_1002>(result.data);

                // The credentials come from the platform reply. The device MAC, OS type and login
                // type are gathered locally through CommonFunc.
                LoginRequest_5001 data5001 = new LoginRequest_5001()
                {
                    pm_userid = data1002.pm_userid,
                    userName = data1002.userName,
                    passwd = data1002.pwd,
                    mac = CommonFunc.GetMacAddress(),
                    os = CommonFunc.GetOSType(),
                    type = CommonFunc.GetLoginType()
                };
                // Only Facebook logins attach the extra block carrying FacebookHelper.UserName as
                // nickName. Other platforms leave other unset.
                if (GameSettings.LoginPlatform == ELoginPlatform.FaceBook)
                {
                    LoginOther_5001 other =new LoginOther_5001();
                    other.nickName = FacebookHelper.UserName;
                    data5001.other = other;
                }
                // The user name is written to GData before the request is sent, so it is already
                // set while the 5001 request is pending.
                AppPool.GData.UserName = data5001.userName;
                // No retry count is passed, so this login request is posted once.
                AppPool.HttpGameAction.SendToGameServer(WebProtocol.Login_5001, data5001);
                break;

            case 101:
                //账号密码错误
                MsgBox.Show(AppPool.Lang.Login_NamePwdError);
                AppPool.GetController<LoginController>().LoginFailure();
                break;
            // Code 15 uses the dedicated login failure text rather than the generic code text.
            case 15:
                MsgBox.Show(AppPool.Lang.Login_Failure);
                AppPool.GetController<LoginController>().LoginFailure();
                break;
            case 2:
            case 3:
            case 4:
            case 16:
			case 17:
            case 18:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                AppPool.GetController<LoginController>().LoginFailure();
                break;
        }
    }

    /// <summary>
    /// On success the role id and name from the reply are stored in GData. The method then sends
    /// the 6001 login check over AppPool.WSGameAction and requests 5003 user data over HTTP for the
    /// same role. Every failure path ends with LoginController.LoginFailure, and code 103 also
    /// calls SystemController.BanAccount.
    /// </summary>
    public void GameServerLogin_5001(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                LoginResponse_5001 data5001Out = JsonReader.Deserialize<LoginResponse_5001>(result.data);

                VerifyLoginRequest_6001 data = new VerifyLoginRequest_6001();
                data.roleName = data5001Out.roleName;
                data.roleId = data5001Out.roleId;
                AppPool.GData.RoleId = data.roleId;
                AppPool.GData.RoleName = data.roleName;
                // The socket check is sent before the HTTP user data request, and both use the
                // role returned in this reply.
                AppPool.WSGameAction.Send(WebProtocol.CheckLogin_6001, data);

                UserDataRequest_5003 data1 = new UserDataRequest_5003();
                data1.roleName = data5001Out.roleName;
                data1.roleId = data5001Out.roleId;
                AppPool.HttpGameAction.SendToGameServer(WebProtocol.UserInfo_5003, data1);
                break;
            case 101:
                MsgBox.Show(AppPool.Lang.Login_NamePwdError);
				AppPool.GetController<LoginController>().LoginFailure();
                break;
            case 103:
                AppPool.GetController<SystemController>().BanAccount();
				AppPool.GetController<LoginController>().LoginFailure();
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
				AppPool.GetController<LoginController>().LoginFailure();
                break;
        }
    }

    /// <summary>
    /// 注册返回
    /// </summary>
    /// <param name="result"></param>
    public void ReceiveRegister_5801(WebResponseResult result)
    {
        // Code 1 reports success to LoginController, code 101 shows the same-name message, and any
        // other code shows the generic error.
        switch (result.code)
        {
            case 1:
                AppPool.GetController<LoginController>().RegisterSucceed();
                break;
            case 101:
                MsgBox.Show(AppPool.Lang.Login_Reg_SameName);
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                break;
        }
    }

    /// <summary>
    /// 关联账号返回
    /// </summary>
    /// <param name="result"></param>
    public void ReceiveAssociated_5802(WebResponseResult result)
    {
        // Only code 1 is recognized, and it performs no action, so no code changes any state here.
        switch (result.code)
        {
            case 1:
                //关联账号成功！
                break;
        }
    }
    #endregion

    #region 5002
    /// <summary>
    /// 抽奖结果
    /// </summary>
    /// <param name="result"></param>
    private void ReceiveLotteryDraw_5008(WebResponseResult result)
    {
        // On code 1 the front symbols are updated before the bet result, and both before
        // RollBetResult runs, so the roll reads the new data. The rank carried in the reply goes
        // to ThemeActivityDataPool afterwards.
        switch (result.code)
        {
            case 1:
                LotteryDrawResponse_5008 data = JsonReader.Deserialize<LotteryDrawResponse_5008>(result.data);
                ThemeDataPool.UpdateFrontSymbol(data.symbol);
                ThemeDataPool.UpdateBetResult(data);
                AppPool.GetController<OneThemeController>().RollBetResult();
                ThemeActivityDataPool.UpdateThemeActivityRankData(data.rank);
                break;

            case 101:
            case 102:
            case 103:
            case 104:
            case 105:
            case 106:
            case 107:
            case 108:
                // While SystemController reports offline, both the error box and
                // RollBetErrorResult are skipped. Codes outside 1 and 101 to 108 are ignored
                // entirely.
                if (AppPool.GetController<SystemController>().IsOffLine) return;
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                AppPool.GetController<OneThemeController>().RollBetErrorResult();
                break;
        }
    }

    #endregion

    #region ========5020=======
    /// <summary>
    /// 购买金币列表
    /// </summary>
    /// <param name="result"></param>
    private void ReceiveBuyMoneyList_5020(WebResponseResult result)
    {
        // Code 1 passes the purchase list to BuyMoneyDataPool before the lobby redraws it. Other
        // codes show the generic error.
        switch (result.code)
        {
            case 1:
                BuyMoneyResponse_5020 data = JsonReader.Deserialize<BuyMoneyResponse_5020>(result.data);
                BuyMoneyDataPool.UpdateBuyList(data);
                AppPool.GetController<LobbyController>().UpdateBuyMoneyList();
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                break;
        }
    }

    #endregion

    #region =======5021========

    /// <summary>
    /// The gold amount and the heapBreak state are both written to BuyMoneyDataPool before the
    /// piggy bank window refreshes.
    /// </summary>
    private void ReceivePiggyBankeMoney_5021(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                PiggyBankeMoneyResponse_5021 data = JsonReader.Deserialize<PiggyBankeMoneyResponse_5021>(result.data);
                BuyMoneyDataPool.PiggyBankeMoney = data.gold;
                BuyMoneyDataPool.PiggyBankeState = data.heapBreak;
                AppPool.GetController<WindowsController>().UpdatePiggyBank();
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                break;
        }
    }

    #endregion

    #region =====MailDataPool=====

    /// <summary>
    /// Code 101 refreshes RoleMainController without passing any mail to MailDataPool, so the view
    /// redraws from its current mail list.
    /// </summary>
    private void ReceiveMailList_5501(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                Mail[] data = JsonReader.Deserialize<Mail[]>(result.data);
                MailDataPool.UpdateMailList(data);
                AppPool.GetController<RoleMainController>().Refresh();
                break;
            case 101:
                AppPool.GetController<RoleMainController>().Refresh();
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                break;
        }
    }
    /// <summary>
    /// Code 1 hands the mail body to MailDataPool, then refreshes the content pane.
    /// </summary>
    private void ReceiveMailContent_5502(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                MailContentResponse_5502 data = JsonReader.Deserialize<MailContentResponse_5502>(result.data);
                MailDataPool.UpdateContent(data);
                AppPool.GetController<RoleMainController>().RefreshContent();
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                break;
        }
    }
    /// <summary>
    /// Gold1 and Gold2 are taken as absolute server values, and each lobby display refreshes only
    /// if its value changed. The mail is then marked HaveGet and its row refreshed. Codes 101 and
    /// 105 are silent.
    /// </summary>
    private void ReceiveMailAward_5503(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                MailAwardResponse_5503 data = JsonReader.Deserialize<MailAwardResponse_5503>(result.data);
                if (AppPool.MData.Gold1 != data.gold.gold1)
                {
                    AppPool.MData.Gold1 = data.gold.gold1;
                    AppPool.GetController<LobbyController>().UpdateMoney();
                }
                if (AppPool.MData.Gold2 != data.gold.gold2)
                {
                    AppPool.MData.Gold2 = data.gold.gold2;
                    AppPool.GetController<LobbyController>().UpdateDiamond();
                }
                MailDataPool.ChangeState(data.id, MailState.HaveGet);
                AppPool.GetController<RoleMainController>().RefreshState(data.id);
                break;
            case 101:
                break;
            case 105:
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                break;
        }
    } 
    #endregion

    #region =======7001========

    /// <summary>
    /// Code 1 updates the odds in MaryGameDataPool before MaryGameController shows them.
    /// </summary>
    private void ReceiveMaryGameOdds_7001(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                MaryGameOddsResponse_7001 data = JsonReader.Deserialize<MaryGameOddsResponse_7001>(result.data);
                MaryGameDataPool.UpdateOdds(data);
                AppPool.GetController<MaryGameController>().UpdateBetOdds();
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                break;
        }
    }

    #endregion

    #region =========7002========

    /// <summary>
    /// Any code other than 1 is treated as a failed spin. While offline it returns silently;
    /// otherwise it shows the error and calls MaryGameController.ReceiveSpinErrorResult.
    /// </summary>
    private void ReceiveMaryGameSpin_7002(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                MaryGameSpinResponse_7002 data = JsonReader.Deserialize<MaryGameSpinResponse_7002>(result.data);
                MaryGameDataPool.UpdateSpinResult(data);
                AppPool.GetController<MaryGameController>().ReceiveSpinResult();
                break;

            default:
                if (AppPool.GetController<SystemController>().IsOffLine) return;
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                AppPool.GetController<MaryGameController>().ReceiveSpinErrorResult();
                break;
        }
    }

    #endregion

    #region ========7003=========

    /// <summary>
    /// On success Gold1 is overwritten with the server value, MaryGameDataPool.isFull is cleared
    /// and the payout display is shown. Code 103 is silent and code 104 shows the Mary limit text.
    /// </summary>
    private void ReceiveMaryGameOutMoney_7003(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                MaryGameOutMoneyResponse_7003 data = JsonReader.Deserialize<MaryGameOutMoneyResponse_7003>(result.data);
                AppPool.MData.Gold1 = data.gold1;
                MaryGameDataPool.isFull = false;
                AppPool.GetController<MaryGameController>().ShowOutMoney();
                break;

            case 103:
                break;

            case 104:
                MsgBox.Show(string.Format(AppPool.Lang.Mary_Error_Limit));
                break;

            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                break;
        }
    }

    #endregion

    #region ========5013==========

    /// <summary>
    /// Code 1 passes the current online award to OnlineAwardDataPool, then the lobby redraws it.
    /// </summary>
    private void ReceiveOnlineAward_5013(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                OnlineAwardResponse_5013 data = JsonReader.Deserialize<OnlineAwardResponse_5013>(result.data);
                OnlineAwardDataPool.UpdateCurrOnlineAward(data);
                AppPool.GetController<LobbyController>().UpdateOnlineAward();

                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                break;
        }
    }

    #endregion

    #region ========5014==========

    /// <summary>
    /// After a successful claim, the next online award is stored before
    /// LobbyController.GetOnlineAwardSucceed runs.
    /// </summary>
    private void ReceiveOnlineAwardGet_5014(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                OnlineAwardGetResponse_5014 data = JsonReader.Deserialize<OnlineAwardGetResponse_5014>(result.data);
                OnlineAwardDataPool.UpdateNextOnlineAward(data);
                AppPool.GetController<LobbyController>().GetOnlineAwardSucceed();

                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                break;
        }
    }

    #endregion

    /// <summary>
    /// The prize and count go straight to OneThemeController.PatBigSmallResult without passing
    /// through a data pool. The rank data is updated afterwards.
    /// </summary>
    private void ReceiveBigSmall_5010(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                PatBigSmallResponse_5010 data = JsonReader.Deserialize<PatBigSmallResponse_5010>(result.data);
                AppPool.GetController<OneThemeController>().PatBigSmallResult(data.prize, data.count);
                ThemeActivityDataPool.UpdateThemeActivityRankData(data.rank);
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                break;
        }
    }

    /// <summary>
    /// Success overwrites Gold1 with the server value, updates and redraws the activity rank,
    /// closes the PatBigSmall frame and refreshes the lobby money. Code 103 is silent.
    /// </summary>
    private void ReceiveBigSmall_5012(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                PatBigSmallResponse_5012 data = JsonReader.Deserialize<PatBigSmallResponse_5012>(result.data);
                AppPool.MData.Gold1 = data.gold1;
                ThemeActivityDataPool.UpdateThemeActivityRankData(data.rank);
                AppPool.GetController<ActivityController>().ThemeActivityRankRefresh();
                UIFrameUtil.DeActive(FrameID.PatBigSmall);
                AppPool.GetController<LobbyController>().UpdateMoney();
                break;

            case 103:
                //领取失败，不存在...
                break;

            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                break;
        }
    }
    #endregion

    #region 商城系统
    /// <summary>
    /// 接收商品列表
    /// </summary>
    /// <param name="result"></param>
    private void ReceiveGoodsList_5401(WebResponseResult result)
    {
        // Code 101 still redraws the shop list, using the goods ShopDataPool already holds.
        switch (result.code)
        {
            case 1:
                GoodsResponse_5401 data = JsonReader.Deserialize<GoodsResponse_5401>(result.data);
                ShopDataPool.UpdateGoodsInfo(data);
                AppPool.GetController<ShopController>().UpdateGoodsList();
                break;
            case 101:
                AppPool.GetController<ShopController>().UpdateGoodsList();
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                break;
        }
    }
    /// <summary>
    /// 接收购买商品
    /// </summary>
    /// <param name="result"></param>
    private void ReceiveBuyGoods_5402(WebResponseResult result)
    {
        // The reply body is parsed and applied before the code is checked. Every code is therefore
        // expected to carry goods_id and count, and the goods count and user data are updated for
        // failures too.
        GoodsBuyResponse_5402 getBuyGoods = JsonReader.Deserialize<GoodsBuyResponse_5402>(result.data);

        ShopDataPool.UpdateGoodsNum(getBuyGoods.goods_id, getBuyGoods.count);        
        // The name is looked up before the switch, so code 103 can still show it even though that
        // branch then removes the goods.
        string goodsName = ShopDataPool.GetGoodsName(getBuyGoods.goods_id);

        // The user value list is optional. When present it goes to AppPool.UpdateUserData before
        // the money and diamond displays refresh.
        if (getBuyGoods.list != null)
        {
            AppPool.UpdateUserData(getBuyGoods.list);
        }
        AppPool.GetController<LobbyController>().UpdateMoney(false, false, false);
        AppPool.GetController<LobbyController>().UpdateDiamond(false, false);
        switch (result.code)
        {
            case 1:            
                AppPool.GetController<ShopController>().ShowBuyMessage(goodsName, EShopGoodsBuyState.Succeed);
                AppPool.GetController<SystemController>().RequestBuffer();
                break;
            // Code 103 shows the Nonentity message first and only then removes the goods from
            // ShopDataPool.
            case 103:
                AppPool.GetController<ShopController>().ShowBuyMessage(goodsName, EShopGoodsBuyState.Nonentity);
                ShopDataPool.RemoveGoods(getBuyGoods.goods_id);                
                break;
            case 104:                                
                AppPool.GetController<ShopController>().ShowBuyMessage(goodsName, EShopGoodsBuyState.NoMoney);       
                break;
            // Codes 105, 107 and 111 share the Failure message, and codes 106 and 109 share
            // NoInventory.
            case 105:
                AppPool.GetController<ShopController>().ShowBuyMessage(goodsName, EShopGoodsBuyState.Failure);                                                             
                break;
            case 106:
                AppPool.GetController<ShopController>().ShowBuyMessage(goodsName, EShopGoodsBuyState.NoInventory);                                             
                break;
            case 107:
                AppPool.GetController<ShopController>().ShowBuyMessage(goodsName, EShopGoodsBuyState.Failure);                                     
                break;
            case 108:
                AppPool.GetController<ShopController>().ShowBuyMessage(goodsName, EShopGoodsBuyState.SendEmailFailure);                                     
                break;
            case 109:
                AppPool.GetController<ShopController>().ShowBuyMessage(goodsName, EShopGoodsBuyState.NoInventory);                        
                break;
            case 110:
                AppPool.GetController<ShopController>().ShowBuyMessage(goodsName, EShopGoodsBuyState.RestrictionBuy);                        
                break;
            case 111:
                AppPool.GetController<ShopController>().ShowBuyMessage(goodsName, EShopGoodsBuyState.Failure);                        
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));    
                break;            
        }
            // RefreshShop runs after every code, including unknown codes that only showed the
            // generic error.
            AppPool.GetController<ShopController>().RefreshShop();
    }
    /// <summary>
    /// 获取商品交易日志
    /// </summary>
    /// <param name="result"></param>
    private void ReceiveGoodsByLog_5404(WebResponseResult result)
    {
        // Code 101 is silent. Code 1 passes the buy log to ShopDataPool and refreshes the log
        // list.
        switch (result.code)
        {
            case 1:
                GoodsByLogResponse_5404 data = JsonReader.Deserialize<GoodsByLogResponse_5404>(result.data);
                ShopDataPool.UpdateGoodsByLog(data); 
                AppPool.GetController<ShopController>().UpdataeGoodsBuyLogList();
                break;
            case 101:               
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));    
                break;
        }
    }
    /// <summary>
    /// 获取商品批量交易日志
    /// </summary>
    /// <param name="result"></param>
    private void ReceiveGoodsBusinessByLog_5405(WebResponseResult result)
    {
        // Code 1 passes the batch log reply to ShopDataPool.UpdateGoodsTypeList, then
        // ShopController.UpdateGoodsType redraws it.
        switch (result.code)
        {
            case 1:
                GoodsBusinesssByLogResponse_5405 data = JsonReader.Deserialize<GoodsBusinesssByLogResponse_5405>(result.data);
                ShopDataPool.UpdateGoodsTypeList(data);
                AppPool.GetController<ShopController>().UpdateGoodsType();
                break;            
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));    
                break;
        }
    }

    #endregion

    #region 小游戏

    /// <summary>
    /// The reply is a bare int array. It is wrapped in a Hashtable under the Multiple key, which is
    /// how the SmallGame frame receives it on activation.
    /// </summary>
    private void ReceiveSmallGame_5015(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                int[] data = JsonReader.Deserialize<int[]>(result.data);

                Hashtable ht = new Hashtable();
                ht.Add("Multiple", data);

                UIFrameUtil.Active(FrameID.SmallGame, ht);                
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                break;
        }
    }

    /// <summary>
    /// Gold1 is overwritten with the server value first. The end info panel opens only when
    /// ThemeDataPool.SmallGameType is 0, while the rank update and money refresh run for every
    /// type. Code 104 is silent.
    /// </summary>
    private void ReceiveSmallGame_5016(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                SmallGameResponse_5016 data = JsonReader.Deserialize<SmallGameResponse_5016>(result.data);

                AppPool.MData.Gold1 = data.gold1;
                if (ThemeDataPool.SmallGameType == 0)
                {
                    AppPool.GetController<SmallGameController>().OpenEndInfo();
                }

                ThemeActivityDataPool.UpdateThemeActivityRankData(data.rank);
                AppPool.GetController<ActivityController>().ThemeActivityRankRefresh();
				AppPool.GetController<LobbyController>().UpdateMoney();
                break;

            case 104:
                //小游戏尝试次数用完。
                break;

            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                break;
        }
    }

    #endregion

    #region 兑换码

    /// <summary>
    /// Each known code maps to its own localized message, and any other code shows the generic
    /// error text.
    /// </summary>
    private void ReceiveExchangeCode_5601(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                MsgBox.Show(AppPool.Lang.CdKey_Succeed);
                break;
            case 103:
                MsgBox.Show(AppPool.Lang.CdKey_Error_NotExist);
                break;
            case 104:
                MsgBox.Show(AppPool.Lang.CkKey_Error_Invalid);
                break;
            case 105:
                MsgBox.Show(AppPool.Lang.CkKey_Error_NotRepeat);
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                break;
        }
    }

    #endregion

    /// <summary>
    /// Code 1 assigns the parsed contact info to SystemDataPool.ContactsInfo, with no UI refresh
    /// here.
    /// </summary>
    private void ReceiveCustomer_5602(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                SystemCustomerResponse_5602 data = JsonReader.Deserialize<SystemCustomerResponse_5602>(result.data);
                SystemDataPool.ContactsInfo =  data;
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                break;
        }
    }

    #region userGold=======buffer

    /// <summary>
    /// The buff list is set before Common_BufferChange is broadcast, so listeners read the new
    /// list. Code 101 is silent.
    /// </summary>
    private void ReceiveBuffer_5033(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                BufferResponse_5033 getBuffer = JsonReader.Deserialize<BufferResponse_5033>(result.data);
                BufferDataPool.SetBuffList(getBuffer.list);
                AppPool.Dispatch("Common_BufferChange");
                break;
            case 101:
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                break;

        }
    }
    #endregion

    #region =============5002

    /// <summary>
    /// 选择皮肤
    /// </summary>
    /// <param name="result"></param>
    private void ReceiveSelectTheme_5002(WebResponseResult result)
    {
        // Success opens the frame for the current theme's type: Normal opens OneTheme, Mary opens
        // MaryGame, and any other type opens nothing. The type is read through
        // ThemeDataPool.CurrentThemeId, which must already hold the selected theme when this reply
        // arrives.
        switch (result.code)
        {
            case 1:
                switch (ThemeDataPool.GetThemeType(ThemeDataPool.CurrentThemeId))
                {
                    case EThemeType.Normal:
                        UIFrameUtil.Active(FrameID.OneTheme);
                        break;
                    case EThemeType.Mary:
                        UIFrameUtil.Active(FrameID.MaryGame);
                        break;
                }

                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));

                break;
        }
    }

    #endregion

    #region ========5006=======

    /// <summary>
    /// Code 1 assigns data.point to ThemeDataPool.LstOpenTheme with no refresh call.
    /// </summary>
    private void ReceiveTheme_5006(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                GetThemeResponse_5006 data = JsonReader.Deserialize<GetThemeResponse_5006>(result.data);
                ThemeDataPool.LstOpenTheme = data.point;
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                break;
        }
    }

    #endregion
    #region ============5005==============
    /// <summary>
    /// Parses the reply with the TimeStampResponse_5036 shape. Only code 1 is handled, and it
    /// passes the timestamp to AppPool.UpdateServerUTCTime.
    /// </summary>
    public void ReceiveTimeStamp_5005(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                TimeStampResponse_5036 data = JsonReader.Deserialize<TimeStampResponse_5036>(result.data);
                AppPool.UpdateServerUTCTime(data.timestamp);
                break;
        }
    }

    #endregion


    #region ============1003==============
    /// <summary>
    /// Same parsing as 5005, but it also broadcasts AppVersionServerTime after the time update, so
    /// listeners run after the new time is applied. Other codes are silent.
    /// </summary>
    public void ReceiveTimeStamp_1003(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                TimeStampResponse_5036 data = JsonReader.Deserialize<TimeStampResponse_5036>(result.data);
                AppPool.UpdateServerUTCTime(data.timestamp);
                AppPool.Dispatch("AppVersionServerTime");
                break;
        }
    }

    #endregion

    #region ============5003==============

    /// <summary>
    /// The user data is applied first on every success. If AppPool.isUpdateUserData is false, the
    /// login setup runs: the guide step, lobby LoginUpdate and the exp bar. The flag is reset to
    /// false afterwards, so a true value skips that setup for one reply only.
    /// </summary>
    public void ReceiveUserData_5003(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                UserDataResponse_5003 data = JsonReader.Deserialize<UserDataResponse_5003>(result.data);
                AppPool.UpdateUserData(data);
                if (!AppPool.isUpdateUserData)
                {
                    SystemDataPool.SetCurrHelperStep(data.leadProgress);
                    AppPool.GetController<LobbyController>().LoginUpdate();
                    // expPercent is scaled to a fraction, so 45 becomes 0.45.
                    AppPool.GetController<LobbyController>().UpdateExpBar(data.expPercent / 100f, false, true);
                }
                AppPool.isUpdateUserData = false;
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                break;
        }
    }

    #endregion

    #region ============5301==============

    /// <summary>
    /// Code 1 passes the achievement types to AchievementDataPool and refreshes RoleMainController.
    /// </summary>
    public void ReceiveAchievementType_5301(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                AchievementTypeResponse_5301 data = JsonReader.Deserialize<AchievementTypeResponse_5301>(result.data);
                AchievementDataPool.UpdateAchievementType(data);
                AppPool.GetController<RoleMainController>().Refresh();
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                break;
        }
    }

    #endregion

    #region ============5302==============

    /// <summary>
    /// Code 1 passes the achievement list to AchievementDataPool and refreshes the content pane.
    /// </summary>
    public void ReceiveAchievemen_5302(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                AchievementListResponse_5302 data = JsonReader.Deserialize<AchievementListResponse_5302>(result.data);
                AchievementDataPool.UpdateAchievementInfo(data);
                AppPool.GetController<RoleMainController>().RefreshContent();
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                break;
        }
    }

    #endregion

    #region ============5303==============

    /// <summary>
    /// As with the mail award, the gold values are absolute and each display refreshes only on
    /// change. The achievement is then marked as taken, its row refreshed, and
    /// SystemController.ShowHelp called with 21. Code 103 is silent.
    /// </summary>
    public void ReceiveTakeAchievement_5303(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                AchievementGetResponse_5303 data = JsonReader.Deserialize<AchievementGetResponse_5303>(result.data);
                if (AppPool.MData.Gold1 != data.gold.gold1)
                {
                    AppPool.MData.Gold1 = data.gold.gold1;
                    AppPool.GetController<LobbyController>().UpdateMoney();
                }
                if (AppPool.MData.Gold2 != data.gold.gold2)
                {
                    AppPool.MData.Gold2 = data.gold.gold2;
                    AppPool.GetController<LobbyController>().UpdateDiamond();
                }
                AchievementDataPool.SetAchieveHaveGetState(data.aid);
                AppPool.GetController<RoleMainController>().RefreshState(data.aid);
				AppPool.GetController<SystemController>().ShowHelp(21);
                break;
            case 103:
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                break;
        }
    }

    #endregion

    #region ============5304==============

    /// <summary>
    /// Success needs no client action. Other codes show the generic error.
    /// </summary>
    public void ReceiveFightRecord_5304(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                break;
        }
    }

    #endregion

    #region ============1001==============
    /// <summary>
    /// Code 1 broadcasts AppVersionCheckInfo with the parsed version data as its argument. Code 103
    /// shows the resource-not-configured text.
    /// </summary>
    public void ReceiveVersion_1001(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                
                VersionResponse_1001 data = JsonReader.Deserialize<VersionResponse_1001>(result.data);
                AppPool.Dispatch("AppVersionCheckInfo", data);
                break;
            case 103:
                MsgBox.Show(AppPool.Lang.Res_Error_NotConfig); 
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                break;
        }
    }

    #endregion

    #region ===========5018========

    /// <summary>
    /// Success decrements WheelDataPool.LeftNum and adds the prize to Gold1 locally rather than
    /// reading a server total, then shows the award as a Money wheel. Every failure sets
    /// wheelIsError, and code 103 also shows the no-attempts text.
    /// </summary>
    private void ReceiveWheel_5018(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                WheelResponse_5018 data = JsonReader.Deserialize<WheelResponse_5018>(result.data);
                // The count is adjusted locally, so 3 becomes 2, instead of being read from the
                // reply.
                WheelDataPool.LeftNum--;
                AppPool.MData.Gold1 += data.prize;
                AppPool.GetController<LobbyController>().ShowWheelAward(data.prize, EWheelType.Money);
                break;

            case 103:
                MsgBox.Show(AppPool.Lang.Wheel_Error_NotNum);
                WheelDataPool.wheelIsError = true;
                break;

            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                WheelDataPool.wheelIsError = true;
                break;
        }
    }

    #endregion

    #region ===========5019========

    /// <summary>
    /// The award list is stored for the Money wheel before that wheel is redrawn.
    /// </summary>
    private void ReceiveWheelList_5019(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                WheelListResponse_5019 data = JsonReader.Deserialize<WheelListResponse_5019>(result.data);
                WheelDataPool.UpdateAwardList(data.list, EWheelType.Money);
                AppPool.GetController<LobbyController>().RefreshWheel(EWheelType.Money);
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                break;
        }
    }

    #endregion

    #region ===========5029========

    /// <summary>
    /// Same flow as 5018 but for the Diamond wheel: it reuses WheelResponse_5018, decrements zslNum
    /// and adds the prize to Gold2.
    /// </summary>
    private void ReceiveDiamondWheel_5029(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                WheelResponse_5018 data = JsonReader.Deserialize<WheelResponse_5018>(result.data);
                WheelDataPool.zslNum--;
                AppPool.MData.Gold2 += data.prize;
                AppPool.GetController<LobbyController>().ShowWheelAward(data.prize,EWheelType.Diamond);
                break;

            case 103:
                MsgBox.Show(AppPool.Lang.Wheel_Error_NotNum);
                WheelDataPool.wheelIsError = true;
                break;

            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                WheelDataPool.wheelIsError = true;
                break;
        }
    }

    #endregion

    #region ===========5028========

    /// <summary>
    /// Reuses WheelListResponse_5019 to fill the Diamond wheel's award list before redrawing it.
    /// </summary>
    private void ReceiveDiamondWheelList_5028(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                WheelListResponse_5019 data = JsonReader.Deserialize<WheelListResponse_5019>(result.data);
                WheelDataPool.UpdateAwardList(data.list,EWheelType.Diamond);
                AppPool.GetController<LobbyController>().RefreshWheel(EWheelType.Diamond);
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                break;
        }
    }

    #endregion

    #region ===========5030========

    /// <summary>
    /// Success subtracts a fixed 100 from zslNum, so 250 becomes 150. It then adds data.total, cast
    /// to ulong, to Gold2 and stores the multi-spin award list before showing it. Every other code
    /// sets wheelIsError.
    /// </summary>
    private void ReceiveDiamondWheelMore_5030(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                WheelDiamondResponse_5030 data = JsonReader.Deserialize<WheelDiamondResponse_5030>(result.data);
                WheelDataPool.zslNum -= 100;
                AppPool.MData.Gold2 += (ulong)data.total;
                WheelDataPool.UpdateMoreAwardList(data);
                AppPool.GetController<LobbyController>().ShowMoreAwardLis();
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                WheelDataPool.wheelIsError = true;
                break;
        }
    }

    #endregion

    #region ===========5031========

    private void ReceiveWheelWorshipRank_5031(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                WheelWorshipRankResponse_5031 data = JsonReader.Deserialize<WheelWorshipRankResponse_5031>(result.data);
                WheelDataPool.UpdateWorshipData(data);
                AppPool.GetController<LobbyController>().UpdateWorshipInfo();
                break;
            case 101:
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                break;
        }
    }

    #endregion

    #region ===========5032========

    /// <summary>
    /// Success records the current server UTC time as lastWorshipTime, adds the prize to Gold1,
    /// shows the award and returns early. Every failure code falls out of the switch to the lines
    /// below.
    /// </summary>
    private void ReceiveWheelWorship_5032(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                WheelWorshipResponse_5032 data = JsonReader.Deserialize<WheelWorshipResponse_5032>(result.data);
                WheelDataPool.lastWorshipTime = AppPool.ServerUTCTime;
                AppPool.MData.Gold1 += data.prize;
                AppPool.GetController<LobbyController>().ShowWheelWorshipAward(data.prize);
                MsgBox.Show(AppPool.Lang.WheelWorship_Title_CanGet);
                return;
                       
            case 103:
                MsgBox.Show(AppPool.Lang.WheelWorship_Title_NotTime);
                break;

            case 104:
                MsgBox.Show(AppPool.Lang.WheelWorship_Title_Received);
                break;

            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                break;
        }        
        // Reached only by failure codes, because the success branch returns first.
        WheelDataPool.wheelIsError = true;
        AppPool.GetController<LobbyController>().WheelWorshipFailure();

    }

    #endregion

    #region ===========5035========

    /// <summary>
    /// Success stores the remaining free count and looks up the award config by the returned
    /// rotary_id. Type 1 adds rotary_prize to Gold1, type 2 adds it to Gold2, type 3 only sets
    /// GData.isEmail, and other types change nothing. The award display receives the rotary id, not
    /// the prize.
    /// </summary>
    private void ReceiveFreeWheel_5035(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                FreeWheelResponse_5035 getFreeData = JsonReader.Deserialize<FreeWheelResponse_5035>(result.data);
                WheelDataPool.FreeNum = getFreeData.count;

                FreeWheelData freeData = WheelDataPool.freeAwardMoneyConfig[getFreeData.rotary_id];

                if (freeData.rotary_type == 1)
                {
                    AppPool.MData.Gold1 += freeData.rotary_prize;
                }
                else if (freeData.rotary_type == 2)
                {
                    AppPool.MData.Gold2 += freeData.rotary_prize;
                }
                else if (freeData.rotary_type == 3)
                {
                    AppPool.GData.isEmail = true;
                }
                AppPool.GetController<LobbyController>().ShowWheelAward((ulong)getFreeData.rotary_id,EWheelType.Free);
                // Returning here means only failure codes reach the wheelIsError line after the
                // switch.
                return;

            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                break;
        }
        WheelDataPool.wheelIsError = true;
    }

    #endregion

    #region ===========5034========

    /// <summary>
    /// Code 1 passes the free wheel list to WheelDataPool and redraws the Free wheel.
    /// </summary>
    private void ReceiveFreeWheelList_5034(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                FreeWheelListResponse_5034 data = JsonReader.Deserialize<FreeWheelListResponse_5034>(result.data);
                WheelDataPool.UpdateFreeAwardList(data);
                AppPool.GetController<LobbyController>().RefreshWheel(EWheelType.Free);
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code));
                break;
        }
    }

    #endregion
}
