/*
 * Routes resource download events to the download frames. The constructor fetches the progress
 * frame and three message-box frames, then subscribes handlers to six RESOURCE_ events. Progress
 * events set the info text and bar value, the close event hides the progress frame, and each
 * message event passes its text to the matching box.
 */
using UnityEngine;

public class VersionCheckController : AbsController {
    VersionCheckFrame versionCheckFrame;
    DownloadErrorMsgBoxFrame downloadErrorMsgBoxFrame;
    DownloadMsgBoxFrame downloadMsgBoxFrame;
    DownloadPromptFrame downloadPromptFrame;

    public VersionCheckController()
    {
        versionCheckFrame = UIFrameUtil.GetFrame<VersionCheckFrame>(FrameID.VersionCheck);
        downloadErrorMsgBoxFrame = UIFrameUtil.GetFrame<DownloadErrorMsgBoxFrame>(FrameID.DownloadErrorMsgBox);
        downloadMsgBoxFrame = UIFrameUtil.GetFrame<DownloadMsgBoxFrame>(FrameID.DownloadMsgBox);
        downloadPromptFrame = UIFrameUtil.GetFrame<DownloadPromptFrame>(FrameID.DownloadPrompt);

        AppPool.AddListener("RESOURCE_DOWNLOADPROGRESSINFO", ChangeProgressInfo);
        AppPool.AddListener("RESOURCE_DOWNLOADPROGRESSVALUE", ChangeProgressValue);
        AppPool.AddListener("RESOURCE_CLOSEDOWNLOADUI", CloseUI);
        AppPool.AddListener("RESOURCE_MESSAGE", EchoMessage);
        AppPool.AddListener("RESOURCE_ERRORMESSAGE", EchoErrorMessage);
        AppPool.AddListener("RESOURCE_PROMPTMESSAGE", EchoPromptMessage);
    }

    private void ChangeProgressInfo(TriggerEventArgs args)
    {
        // Event data index 0 is the info text and index 1 the progress value.
        string info = args.GetData<string>(0);
        float progress = args.GetData<float>(1);
        versionCheckFrame.ChangeProgressInfo(info);
        versionCheckFrame.ChangeProgressValue(progress);
    }

    private void ChangeProgressValue(TriggerEventArgs args)
    {
        float progress = args.GetData<float>();
        versionCheckFrame.ChangeProgressValue(progress);
    }

    private void CloseUI(TriggerEventArgs args)
    {
        UIFrameUtil.DeActive(FrameID.VersionCheck);
    }

    private void EchoErrorMessage(TriggerEventArgs args)
    {
        string errorMessage = args.GetData<string>();
        // The box frame is deactivated before its setter receives the text; EchoMessage follows
        // the same order.
        UIFrameUtil.DeActive(FrameID.DownloadErrorMsgBox);
        downloadErrorMsgBoxFrame.SetErrorMessage(errorMessage);
    }

    private void EchoMessage(TriggerEventArgs args)
    {
        string message = args.GetData<string>();
        UIFrameUtil.DeActive(FrameID.DownloadMsgBox);
        downloadMsgBoxFrame.SetMessage(message);
    }

    private void EchoPromptMessage(TriggerEventArgs args)
    {
        string message = args.GetData<string>(0);
        // Index 1 carries the reachability as an int, cast to Unity's NetworkReachability enum.
        NetworkReachability type = (NetworkReachability)args.GetData<int>(1);
        UIFrameUtil.DeActive(FrameID.DownloadErrorMsgBox);
        downloadPromptFrame.SetPromptMessage(message, type);
    }

}
