/*
 * Manages one BestHTTP WebSocket to the game server. Connect opens it and wires the four event
 * callbacks. Send wraps any payload in a signed WebRequestData envelope. OnMessageReceived parses
 * each WebResponseResult with LitJson and routes it by protocol to a private handler. Handlers
 * deserialize result.data with JsonFx, update static data pools or GameData, then refresh
 * controllers, and most handlers show a message box for unexpected codes. The webSocket field is
 * the shared state: Close, OnClosed and OnError set it to null. Closing, errors, kicks and version
 * notices all surface as one "WEBSOCKET_CLOSED" dispatch that carries an EScoketCloseType reason.
 */
using System;
using System.Linq;
using BestHTTP.WebSocket;
using BestHTTP;
using LitJson;

public sealed class  WSGameAction {

    /// <summary>
    /// Code 1 updates ThemeActivityDataPool before the lobby and activity controllers refresh, so
    /// they read the new data. Any other code shows Error_Code formatted with protocol and code.
    /// </summary>
    private void ReceiveThemeActivityDataList_6005(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                ThemeActivityDataResponse_6005 data = JsonFx.Json.JsonReader.Deserialize<ThemeActivityDataResponse_6005>(result.data);
                ThemeActivityDataPool.UpdateActivityData(data);
                AppPool.GetController<LobbyController>().UpdateThemeActivity();
                AppPool.GetController<ActivityController>().ThemeActivityRefresh();
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code), UIWidget.Pivot.Center);
                break;
        }
    }

    /// <summary>
    /// On success, a message whose fromRoleId equals the local RoleId is skipped, so the player's
    /// own messages are not added to the pool from this path. Code 104 shows the send-cooldown text
    /// and 106 the chat-ban text. Codes 103, 105 and any others show the generic error text.
    /// </summary>
    private void ReceviceChat_6004(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                ChatResponse_6004 data = JsonFx.Json.JsonReader.Deserialize<ChatResponse_6004>(result.data);
                if (data.fromRoleId != AppPool.GData.RoleId)
                {
                    ChatDataPool.AddChat(data);
                    AppPool.GetController<LobbyController>().UpdateChateContent();
                }
                break;
            case 104:
                MsgBox.Show(AppPool.Lang.Chat_Error_SendCd, UIWidget.Pivot.Center);
                break;
            case 103:
            case 105:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code), UIWidget.Pivot.Center);
                break;
            case 106:
                MsgBox.Show(AppPool.Lang.System_BanChat, UIWidget.Pivot.Center);
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code), UIWidget.Pivot.Center);
                break;
        }
    }

    /// <summary>
    /// One server timestamp both resyncs server UTC time and records the last heartbeat. Codes 101,
    /// 102 and any other code are ignored without a message.
    /// </summary>
    private void HeartBeatReturn_6008(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                HeartBeatResponse_6008 data = JsonFx.Json.JsonReader.Deserialize<HeartBeatResponse_6008>(result.data);
                AppPool.UpdateServerUTCTime(data.timestamp);
                AppPool.LastReceiveHeartBeatTime = data.timestamp;
                break;
            case 101:
            case 102:
                break;
        }
    }

    /// <summary>
    /// The prize pool is updated before the lobby redraws its line money from it.
    /// </summary>
    private void GetLotteryPool_6002(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                LotteryResponse_6002 data = JsonFx.Json.JsonReader.Deserialize<LotteryResponse_6002>(result.data);
                LotteryDataPool.UpdatePrizePool(data);
                AppPool.GetController<LobbyController>().UpdateLineMoney();
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code), UIWidget.Pivot.Center);
                break;
        }
    }

    /// <summary>
    /// Code 2 is accepted silently. Only codes other than 1 and 2 show an error.
    /// </summary>
    private void ReceviceNotice_6003(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                NoticeResponse_6003 data = JsonFx.Json.JsonReader.Deserialize<NoticeResponse_6003>(result.data);
                NoticeDataPool.AddNotice(data);
                break;
            case 2:
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code), UIWidget.Pivot.Center);
                break;
        }
    }

    /// <summary>
    /// Only code 1 is handled. Every other code is ignored without a message.
    /// </summary>
    private void ReceviceNoticeTip_6010(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                NoticeTipDataResponse_6010 data = JsonFx.Json.JsonReader.Deserialize<NoticeTipDataResponse_6010>(result.data);
                NoticeDataPool.UpdateTipData(data);
                break;
        }
    }

    /// <summary>
    /// Gold is written and the lobby money redrawn only when the value differs. The other fields
    /// are then copied into their pools, and the three views refresh afterwards so they see the new
    /// values. Setting isHeap to false dispatches Event_PiggyState_Change only if it was true.
    /// </summary>
    private void ReceivePayReturn_6007(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                PayReturnResponse_6007 data = JsonFx.Json.JsonReader.Deserialize<PayReturnResponse_6007>(result.data);
                if (AppPool.MData.Gold1 != data.user.gold)
                {
                    AppPool.MData.Gold1 = data.user.gold;
                    AppPool.GetController<LobbyController>().UpdateMoney(true, true, false);
                }
                AppPool.GData.isEmail = data.user.isEmail;
                WheelDataPool.LeftNum = data.user.zzl;
                WheelDataPool.zslNum = data.user.zsl;
                WheelDataPool.FreeNum = data.user.rotaryCount;
                VipDataPool.UpdateVipData(data.user.vipLevel, data.user.vipUpPro, data.user.vipNextExp);
                BuyMoneyDataPool.PiggyBankeState = data.user.heapBreak;
                BuyMoneyDataPool.buyMoneyActivity = data.activity;
                AppPool.GData.isHeap = false;
                AppPool.GetController<LobbyController>().UpdateWheelNum();
                AppPool.GetController<WindowsController>().UpdatePiggyBank();
                AppPool.GetController<LobbyController>().UpdateBuyMoneyActivity();
                break;
            default:
                MsgBox.Show(string.Format(AppPool.Lang.Error_Code, result.protocol, result.code), UIWidget.Pivot.Center);
                break;
        }
    }

    /// <summary>
    /// Only code 1 dispatches LoginGameServerComplete. Any other code produces no event and no
    /// message.
    /// </summary>
    private void VerifyLogin_6001(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                AppPool.Dispatch("LoginGameServerComplete");
                break;
        }
    }

    /// <summary>
    /// Status 1 closes with BanAccount, and statuses 2 and 3 close with Kill. Other statuses and
    /// codes other than 1 do nothing.
    /// </summary>
    private void ReceiveOffLine_6006(WebResponseResult result)
    {
        switch (result.code)
        {
            case 1:
                OffLineResponse_6006 data = JsonFx.Json.JsonReader.Deserialize<OffLineResponse_6006>(result.data);
                switch (data.status)//1：账号异常 2：客户端同一账户异地登陆 3：踢出游戏
                {
                    case 1:
                        AppPool.Dispatch("WEBSOCKET_CLOSED", EScoketCloseType.BanAccount);
                        break;
                    case 2:
                    case 3:
                        AppPool.Dispatch("WEBSOCKET_CLOSED", EScoketCloseType.Kill);
                        break;
                }
                break;
        }
    }
    #region C#客户端主动调用
    /// <summary>
    /// Public and shared. Connect reuses it when it is not null, and Close, OnClosed and OnError
    /// reset it to null.
    /// </summary>
    public WebSocket webSocket;
    /// <summary>
    /// A socket is created only when none exists, so a later call with another URL reuses the
    /// existing socket. Callbacks are reassigned on each call, and the HTTPManager proxy is copied
    /// onto the request when one is set.
    /// </summary>
    public void Connect(string wsUrl)
    {
        if (webSocket == null)
        {
            webSocket = new WebSocket(new Uri(wsUrl));
        }

        // Subscribe to the WS events
        if (HTTPManager.Proxy != null)
            webSocket.InternalRequest.Proxy = new HTTPProxy(HTTPManager.Proxy.Address, HTTPManager.Proxy.Credentials, false);
        webSocket.OnOpen = OnOpen;
        webSocket.OnMessage = OnMessageReceived;
        webSocket.OnClosed = OnClosed;
        webSocket.OnError = OnError;

        webSocket.StartPingThread = true;
        // 60000 ms, so a ping is sent once a minute.
        webSocket.PingFrequency = 60000;

        // Start connecting to the server
        webSocket.Open();
    }

    /// <summary>
    /// False when no socket exists, as well as when the socket is not open.
    /// </summary>
    public bool IsOpen
    {
        get
        {
            if (webSocket != null && webSocket.IsOpen)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// The sign is MD5 of protocol, time, data and AppSettings.HttpKey joined with no separators.
    /// Example: protocol 5051, time 123 and data {"roleId":7} give 5051123{"roleId":7} followed by
    /// the key. Action is always empty, and time comes from AppPool.ServerUTCTime.
    /// </summary>
    public void Send<T>(short webProtocol, T t) where T : class
    {
        // A null socket drops the message silently, with no queue, log or error.
        if (webSocket == null)
        {
            return;
        }
        WebRequestData webdata = new WebRequestData();
        webdata.protocol = webProtocol;
        webdata.action = string.Empty;
        webdata.time = AppPool.ServerUTCTime;

        webdata.data = JsonMapper.ToJson(t);
        string signString = string.Format("{0}{1}{2}{3}", webdata.protocol, webdata.time, webdata.data, AppSettings.HttpKey);
        webdata.sign = CommonFunc.MD5Encrypt(signString);
        string reqJsonData = JsonMapper.ToJson(webdata);
        Debuger.Log("[WebSocket]发送消息(" + AppPool.ServerTime.ToString("HH:mm:ss") + " "+webSocket.IsOpen+ ")>>>>>>>>[" + webProtocol + "]:" + reqJsonData);
        webSocket.Send(reqJsonData);
    }

    /// <summary>
    /// The field is cleared even after Close() is called. A close callback for this socket then
    /// fails the ws == webSocket check in OnClosed, so no Close-type event is dispatched for it.
    /// </summary>
    public void Close()
    {
        if (webSocket != null)
        {
            webSocket.Close();
        }
        webSocket = null;
    }

    #region WebSocket Event Handlers
    void OnOpen(WebSocket ws)
    {
        AppPool.Dispatch("WEBSOCKET_CONNENT_SUCESS");
    }

    /// <summary>
    /// Protocol 6002 and protocol 0 are not logged. Codes 2 to 1000 are also logged as warnings,
    /// for example chat code 104, which is still routed to its handler afterwards.
    /// </summary>
    void OnMessageReceived(WebSocket ws, string message)
    {
        WebResponseResult result = JsonMapper.ToObject<WebResponseResult>(message);
        if (result.protocol != WebProtocol.GetLotteryPool_6002 && result.protocol != 0)
        {
            Debuger.Log("[WebSocket]接收消息(" + AppPool.ServerTime.ToString("HH:mm:ss") + ")--------[" + result.protocol + "]:" + message);
        }
        if (result.code >= 2 && result.code <= 1000)
        {
            Debuger.LogWarning(message);
        }
        //"code":6,"" 下线
        if (result.code == 6)
        {
            // This check comes before protocol routing, so code 6 on any protocol never reaches a
            // handler.
            AppPool.Dispatch("WEBSOCKET_CLOSED", EScoketCloseType.OffLine);
            return;
        }
        switch (result.protocol)
        {
            case WebProtocol.CheckLogin_6001:
                VerifyLogin_6001(result);
                break;
            case WebProtocol.GetLotteryPool_6002:
                GetLotteryPool_6002(result);
                break;
            case WebProtocol.Notice_6003:
                ReceviceNotice_6003(result);
                break;
            case WebProtocol.Chat_6004:
                ReceviceChat_6004(result);
                break;
            case WebProtocol.ThemeActivity_6005:
                ReceiveThemeActivityDataList_6005(result);
                break;
            case WebProtocol.OffLine_6006:
                ReceiveOffLine_6006(result);
                break;
            case WebProtocol.PayReturn_6007:
                ReceivePayReturn_6007(result);
                break;
            case WebProtocol.HeartBeat_6008:
                HeartBeatReturn_6008(result);
                break;
            case WebProtocol.OffLine_6009:
                // 6009 is dispatched as VersionUpdate without checking result.code.
                AppPool.Dispatch("WEBSOCKET_CLOSED", EScoketCloseType.VersionUpdate);
                break;
            case WebProtocol.BackGround_6010:
                ReceviceNoticeTip_6010(result);
                break;
            // Protocols not listed here are ignored after logging.
            default:
                break;
        }
    }

    /// <summary>
    /// Only the current socket triggers the Close event. A close from any other socket instance is
    /// only logged.
    /// </summary>
    void OnClosed(WebSocket ws, UInt16 code, string message)
    {
        string reason = string.Format("-WebSocket closed! Code: {0} Message: {1}\n", code, message);
        Debuger.Log(reason);
        if (ws == webSocket)
        {
            webSocket = null;
            AppPool.Dispatch("WEBSOCKET_CLOSED", EScoketCloseType.Close);
        }
    }

    /// <summary>
    /// An error from any socket other than the current one is ignored entirely.
    /// </summary>
    void OnError(WebSocket ws, Exception ex)
    {
        if (ws == webSocket)
        {
            string errorMsg = string.Empty;
            if (ws.InternalRequest.Response != null)
                errorMsg = string.Format("Status Code from Server: {0} and Message: {1}", ws.InternalRequest.Response.StatusCode,
                                                                                          ws.InternalRequest.Response.Message);

            // errorMsg appears only when ex is null. It includes the server status and message
            // when a response exists.
            string reason = string.Format("-WebSocket An error occured: {0}\n", (ex != null ? ex.Message : "Unknown Error " + errorMsg));
            webSocket = null;
            Debuger.LogWarning("WebReceived Error:" + reason);
            AppPool.Dispatch("WEBSOCKET_CLOSED", EScoketCloseType.Error);
        }
    }
    #endregion
    #endregion
}
