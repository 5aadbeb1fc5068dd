/*
 * Handles disconnects and leaving the session. The constructor subscribes to login-complete,
 * socket-closed and HTTP error and timeout events. Socket close and timeout go through offLine:
 * before login it shows a message box and reports login failure; after login it opens the OffLine
 * frame once per disconnect. ReturnLogin resets the login and offline flags, closes the websocket
 * and loads the login scene. QuitGame and ExitGame end the application, optionally after a
 * confirmation, and the last methods forward help steps to HelperFrame and send 5025 and 5033
 * requests.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 系统控制: 断线, 封号, 退出, 返回登录, 新手引导, 增益
/// </summary>
public class SystemController : AbsController
{
    HelperFrame helperFrame;

    /// <summary>
    /// 已登录游戏服务器
    /// </summary>
    private bool isLogined = false;

    /// <summary>
    /// 正在返回登录
    /// </summary>
    public bool isGogoLogin = false;

    /// <summary>
    /// 已断线
    /// </summary>
    public bool IsOffLine
    {
        get;
        private set;
    }

    public SystemController() : base()
    {
        helperFrame = UIFrameUtil.GetFrame<HelperFrame>(FrameID.Helper);
        AppPool.AddListener("LoginGameServerComplete", loginComplete, true);
        AppPool.AddListener("WEBSOCKET_CLOSED", socketClosed, true);
        AppPool.AddListener("HTTP_REQUEST_ERROR", requestError, true);
        AppPool.AddListener("HTTP_REQUEST_TIMEOUT", requestTimeOut, true);
    }

    private void loginComplete(TriggerEventArgs args)
    {
        isLogined = true;
        // Clearing IsOffLine here lets a later disconnect open the offline frame again.
        IsOffLine = false;
    }

    private void socketClosed(TriggerEventArgs args)
    {
        // The close reason is the first dispatched argument; GetData converts it to
        // EScoketCloseType, so an int becomes the matching enum value.
        EScoketCloseType type = args.GetData<EScoketCloseType>();
        AppPool.WSGameAction.Close();

        string msg;
        switch (type)
        {
            case EScoketCloseType.OffLine:
                msg = AppPool.Lang.System_Error_OffLine;
                break;
            case EScoketCloseType.BanAccount:
                msg = AppPool.Lang.System_BanAccount;
                break;
            case EScoketCloseType.Kill:
                msg = AppPool.Lang.System_Error_LineKill;
                break;
            case EScoketCloseType.VersionUpdate:
                msg = AppPool.Lang.System_VersionUpdate;
                break;
            case EScoketCloseType.Error:
                msg = AppPool.Lang.System_Error_LineError;
                break;
            default:
                msg = AppPool.Lang.System_Error_LineClose;
                break;
        }
        // Only BanAccount and VersionUpdate set exit, so the offline frame quits the game instead
        // of returning to login.
        offLine(msg, type == EScoketCloseType.BanAccount || type == EScoketCloseType.VersionUpdate);
    }

    // 断线提示: 登录中可重新登录, 已登录则显示断线框后返回登录
    private void offLine(string msg, bool exit)
    {
        // isLogined is set only by the login-complete event and cleared only by ReturnLogin.
        if (!isLogined)
        {
            // 登录过程中断开: 提示后可重新登录
            MsgBox.Show(msg);
            AppPool.GetController<LoginController>().LoginFailure();
            return;
        }

        // Stops a second disconnect event, such as a timeout after a socket close, from opening
        // the frame again; reset by login completion or ReturnLogin.
        if (IsOffLine)
            return;
        IsOffLine = true;

        Hashtable data = new Hashtable();
        data.Add("msg", msg);
        data.Add("exit", exit);
        UIFrameUtil.Active(FrameID.OffLine, data);
    }

    /// <summary>
    /// HTTP errors always show the line-error message and report login failure, even after login,
    /// without going through offLine.
    /// </summary>
    private void requestError(TriggerEventArgs args)
    {
        MsgBox.Show(AppPool.Lang.System_Error_LineError);
        AppPool.GetController<LoginController>().LoginFailure();
    }

    private void requestTimeOut(TriggerEventArgs args)
    {
        offLine(AppPool.Lang.System_Error_LineTimeOut, false);
    }

    /// <summary>
    /// 账号被封(登录时)
    /// </summary>
    public void BanAccount()
    {
        MsgBox.Show(AppPool.Lang.System_BanAccount);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    public void ExitGame(bool isConfirm)
    {
        if (isConfirm)
        {
            Confirm.Show(AppPool.Lang.System_ExitGame, new EventDelegate(QuitGame), null, true, UIWidget.Pivot.Center, true);
        }
        else
        {
            QuitGame();
        }
    }

    /// <summary>
    /// 返回登录界面
    /// </summary>
    public void ReturnLogin(bool isConfirm)
    {
        if (isConfirm)
        {
            // Confirming calls this method again with false, which does the actual return.
            Confirm.Show(AppPool.Lang.System_ReturnLogin, new EventDelegate(() => ReturnLogin(false)), null, true, UIWidget.Pivot.Center, true);
            return;
        }

        // Flags are reset before the socket is closed, so a socket-closed event handled after this
        // point sees isLogined false and takes the message-box path instead of the offline frame.
        isGogoLogin = true;
        isLogined = false;
        IsOffLine = false;
        AppPool.WSGameAction.Close();
        AppPool.CurrentLevel.GotoScene("GameLogin", LoadType.BuiltIn);
    }

    /// <summary>
    /// 显示新手引导步骤
    /// </summary>
    public void ShowHelp(int id)
    {
        helperFrame.ShowHelper(id);
    }

    /// <summary>
    /// 保存新手引导进度(5025)
    /// </summary>
    public void SaveHelperProgress(ulong progress)
    {
        HelperProgressRequest_5025 request = new HelperProgressRequest_5025();
        request.roleName = AppPool.GData.RoleName;
        request.roleId = AppPool.GData.RoleId;
        request.leadProgress = progress;
        AppPool.HttpGameAction.SendToGameServer<HelperProgressRequest_5025>(5025, request);
    }

    /// <summary>
    /// 请求增益数据(5033)
    /// </summary>
    public void RequestBuffer()
    {
        BufferRequest_5033 request = new BufferRequest_5033();
        request.roleName = AppPool.GData.RoleName;
        request.roleId = AppPool.GData.RoleId;
        AppPool.HttpGameAction.SendToGameServer<BufferRequest_5033>(5033, request);
    }
}
