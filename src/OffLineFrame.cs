/*
 * Disconnect dialog: Refresh reads the reason and an exit flag from HTData, resets a ten-second
 * countdown and fills the labels through InitLang. Update adds frame time and ticks the countdown
 * once per elapsed second, updating the label until it reaches zero. Either the button or the end
 * of the countdown calls close, which hides the frame and then quits the game or returns to login,
 * depending on the exit flag.
 */
using UnityEngine;

/// <summary>
/// 断线界面: 显示原因, 点击或倒计时结束后返回登录(封号/维护时退出游戏).
/// HTData: "msg" 原因, "exit" 是否退出游戏
/// </summary>
public class OffLineFrame : BaseFrame
{
    private const int WAIT_TIME = 10;

    private bool isExit;
    private int leftTime;
    private float timeCount;

    public OffLineFrame()
        : base(FrameID.OffLine, "System/OffLineUI", false, false)
    {
    }

    OffLineUI ui
    {
        get { return FrameObj ? FrameObj.GetComponent<OffLineUI>() : null; }
    }

    public override void InitControl()
    {
        UIEventListener.Get(ui.btnOk.gameObject).onClick = go =>
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            close();
        };
    }

    public override void InitLang()
    {
        if (ui == null)
            return;
        SetLabelValue(ui.btnOk.GetComponentInChildren<UILabel>(), isExit ? AppPool.Lang.Comm_Button_Exit : AppPool.Lang.Comm_Button_Return);
        showLeftTime();
    }

    public override void Refresh()
    {
        // A null HTData or a missing "exit" key means returning to login rather than quitting.
        isExit = HTData != null && HTData.ContainsKey("exit") && (bool)HTData["exit"];
        SetLabelValue(ui.labContent, HTData != null ? HTData["msg"] as string : string.Empty);
        leftTime = WAIT_TIME;
        timeCount = 0;
        InitLang();
    }

    public override void Update()
    {
        timeCount += Time.deltaTime;
        if (timeCount >= 1)
        {
            // Subtracting 1 instead of zeroing keeps the leftover fraction: a 1.3 s frame leaves
            // 0.3 s toward the next tick.
            timeCount -= 1;
            leftTime--;
            if (leftTime <= 0)
                close();
            else
                showLeftTime();
        }
    }

    private void showLeftTime()
    {
        SetLabelValue(ui.labLeftTime, leftTime + (isExit ? AppPool.Lang.System_Warn_ExitLeftTime : AppPool.Lang.System_Warn_ReturnLeftTime));
    }

    private void close()
    {
        DeActive();
        if (isExit)
            AppPool.GetController<SystemController>().QuitGame();
        else
            AppPool.GetController<SystemController>().ReturnLogin(false);
    }
}
