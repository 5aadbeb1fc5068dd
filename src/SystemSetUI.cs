/*
 * Settings panel with sound and message toggles, review, fan club and contact buttons, the role
 * id, an exchange-code input and a return-to-login button. Init runs once, guarded by isInited,
 * requesting contact info if missing, wiring every handler and setting texts. Refresh copies the
 * role id and cached toggle states into the widgets, and toggle changes are written back to
 * CacheData and saved.
 */
using UnityEngine;

public class SystemSetUI : BaseUIContent
{
    /**设置声音**/
    public UIToggle toggleAudio;
    /**设置消息**/
    public UIToggle toggleMessage;
    /**游戏评论**/
    public UIButton btnComment;
    /**粉丝团**/
    public UIButton btnFansClub;
    /**联系我们**/
    public UIButton btnContactUs;
    /**游戏ID**/
    public UILabel labGameId;
    /**输入兑换码**/
    public UIInput inputCdKey;
    /**兑换按钮**/
    public UIButton btnCdKey;
    /**退出游戏**/
    public UIButton btnExitGame;
    /**声音标题**/
    public UILabel TitleAudio;
    /**信息提示标题**/
    public UILabel TitleMessage;
    /**点评标题**/
    public UILabel TItleComment;
    /**粉丝团标题**/
    public UILabel TitleFansClub;
    /**联系我们标题**/
    public UILabel TitleContactUs;
    /**游戏ID标题**/
    public UILabel TitleGameId;
    /**兑换码标题**/
    public UILabel TitleCdKey;
    /**退出游戏标题**/
    public UILabel TitleExitGame;

    public override void Init()
    {
        // Handlers are attached only on the first call, so repeated Init does not add duplicate
        // listeners.
        if (!isInited)
        {
            // Contact info is requested only when absent; the link buttons below do nothing until
            // it is present.
            if (SystemDataPool.ContactsInfo == null)
            {
                AppPool.GetController<RoleMainController>().RequestContactsInfo();
            }
            // Refresh runs before the toggle listeners are added, so its value changes happen
            // before any listener exists.
            Refresh();

            UIEventListener.Get(btnComment.gameObject).onClick = delegate(GameObject go)
            {
                AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
                if (SystemDataPool.ContactsInfo != null)
                {
                    CommonFunc.OpenURL(SystemDataPool.ContactsInfo.appraisal, FrameID.Begin);
                }
            };
            UIEventListener.Get(btnFansClub.gameObject).onClick = delegate(GameObject go)
            {
                AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
                if (SystemDataPool.ContactsInfo != null)
                {
                    CommonFunc.OpenURL(SystemDataPool.ContactsInfo.fans, FrameID.Begin);
                }
            };
            UIEventListener.Get(btnContactUs.gameObject).onClick = delegate(GameObject go)
            {
                AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
                UIFrameUtil.Active(FrameID.ContactUs, null);
            };
            UIEventListener.Get(btnExitGame.gameObject).onClick = delegate(GameObject go)
            {
                AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
                AppPool.GetController<SystemController>().ReturnLogin(true);
            };
            UIEventListener.Get(btnCdKey.gameObject).onClick = delegate(GameObject go)
            {
                AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
                // A blank or whitespace code shows an error and sends nothing; otherwise the
                // trimmed code goes to RequestExchangeCdKey.
                if (inputCdKey.value.Trim() == string.Empty)
                {
                    MsgBox.Show(AppPool.Lang.CdKey_Error_Null, UIWidget.Pivot.Center);
                    return;
                }
                AppPool.GetController<RoleMainController>().RequestExchangeCdKey(inputCdKey.value.Trim());
            };
            EventDelegate.Add(toggleAudio.onChange, delegate()
            {
                // Changes that already match the cache, such as Refresh writing the cached value
                // back, are skipped, so no click sound or save follows.
                if (CacheData.Data.OnAudio != toggleAudio.value)
                {
                    AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
                    CacheData.Data.OnAudio = toggleAudio.value;
                    // AudioToggle applies the new setting straight away, besides storing it.
                    AudioHelper.AudioToggle(toggleAudio.value);
                    CacheData.Save();
                }
            });
            EventDelegate.Add(toggleMessage.onChange, delegate()
            {
                if (CacheData.Data.OnMessage != toggleMessage.value)
                {
                    AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
                    CacheData.Data.OnMessage = toggleMessage.value;
                    // Turning messages on resumes push notifications through JPush; turning them
                    // off stops them.
                    if (toggleMessage.value)
                    {
                        JPush.JPushTriggerManager.triggerResumeJPush(JPush.CustomEventObj.EVENT_RESUME_JPUSH);
                    }
                    else
                    {
                        JPush.JPushTriggerManager.triggerStopJPush(JPush.CustomEventObj.EVENT_STOP_JPUSH);
                    }
                    CacheData.Save();
                }
            });
            InitLang();
        }
        isInited = true;
    }

    public override void Refresh()
    {
        labGameId.text = AppPool.GData.RoleId.ToString();
        toggleAudio.value = CacheData.Data.OnAudio;
        toggleMessage.value = CacheData.Data.OnMessage;
    }

    public void InitLang()
    {
        // LabelValue is BaseFrame's static helper, used because this class is not a frame.
        BaseFrame.LabelValue(TitleAudio, AppPool.Lang.SystmeSet_Title_Audio);
        BaseFrame.LabelValue(TitleMessage, AppPool.Lang.SystmeSet_Title_Message);
        BaseFrame.LabelValue(TItleComment, AppPool.Lang.SystmeSet_Title_Comment);
        BaseFrame.LabelValue(TitleFansClub, AppPool.Lang.SystmeSet_Title_FansClub);
        BaseFrame.LabelValue(TitleContactUs, AppPool.Lang.SystmeSet_Title_ContactUs);
        BaseFrame.LabelValue(TitleGameId, AppPool.Lang.SystmeSet_Title_GameId);
        BaseFrame.LabelValue(TitleCdKey, AppPool.Lang.SystmeSet_Title_CdKey);
        BaseFrame.LabelValue(TitleExitGame, AppPool.Lang.SystmeSet_Title_ExitGame);
    }
}
