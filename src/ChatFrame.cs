/*
 * Runs the chat window: it wires the close, send, face and channel tab controls, and keeps the
 * selected channel in _currChatType, which both sending and display use. The face picker is built
 * once per activation from a prefab, with one animated item per atlas sprite, and HOTween slides
 * and scales it in and out. Sending checks for non-empty text and a 5.5 second cooldown, sends
 * request 5004, stores the message in ChatDataPool, and redraws the label from the pool's list for
 * the current channel.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
/// <summary>
/// 聊天界面
/// </summary>
public class ChatFrame : BaseFrame {

    public ChatFrame(): base(FrameID.Chat, "Lobby/ChatUI", false, true) {
    }

    /// <summary>
    /// The component is looked up on each access and is null when the frame object does not exist.
    /// </summary>
    private ChatUI ui {
        get {
            return FrameObj ? FrameObj.GetComponent<ChatUI>() : null;
        }
    }

    private EChatType _currChatType = EChatType.None;

    public override void Refresh() {
    }

    private bool _isShowFaceView = false;

    private bool _isInitFaceView = false;

    public override void InitControl() {
        AppPool.GetController<SystemController>().ShowHelp(31);
        AppPool.GetController<LobbyController>().IsShowLobbyEffect(false);
        // These values match the hidden end state in showHideFace, so the first opening tween
        // starts from a small, offset panel.
        ui.goFaceView.transform.localScale = Vector3.one * 0.1f;
        ui.goFaceView.transform.localPosition = new Vector3(200, 0, 0);
        ui.goFaceView.gameObject.SetActive(false);
        // 关闭
        UIEventListener.Get(ui.btnClose.gameObject).onClick = delegate(GameObject go) {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            DeActive();
        };

        //发送
        UIEventListener.Get(ui.btnSend.gameObject).onClick = delegate(GameObject go) {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            SendMessage();
        };
        
        // 表情
        UIEventListener.Get(ui.btnFace.gameObject).onClick = delegate(GameObject go) {
            // The picker is built on first use, then each click flips it between shown and hidden.
            initFaceView();
            showHideFace(!_isShowFaceView);
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
        };
        
        // A click on the picker's own background closes it.
        UIEventListener.Get(ui.goFaceView).onClick = delegate(GameObject go) {
            showHideFace(false);
        };


        //聊天类型
        foreach (UIToggle toggle in ui.menuTabs) {
            // Every tab change runs Toggle, which re-reads all tabs.
            EventDelegate.Add(toggle.onChange, Toggle);
        }
    }
    
    #region  表情动画
    private void showHideFace(bool isShow) {
        _isShowFaceView = isShow;
        // The panel is activated even when hiding, so the closing tween is visible; it is
        // deactivated only in the OnComplete callback after the 0.2 second tween ends.
        ui.goFaceView.gameObject.SetActive(true);
        TweenParms parms = new TweenParms();
        if (isShow) {
            parms.Prop("localScale", Vector3.one).Ease(EaseType.EaseInSine);
            parms.Prop("localPosition", new Vector3(120f, 200f, 0)).Ease(EaseType.EaseInSine);
        } else {
            parms.Prop("localScale", Vector3.one * 0.1f).Ease(EaseType.Linear);
            parms.Prop("localPosition", new Vector3(200f, 0, 0)).Ease(EaseType.EaseInSine);
            parms.OnComplete(new TweenDelegate.TweenCallback(() => {
                ui.goFaceView.gameObject.SetActive(false);
            }));
        }
        HOTween.To(ui.goFaceView.transform, 0.2f, parms);
    }

    private void initFaceView() {
        // This flag is cleared in DeActive, so the next activation builds the items again.
        if (_isInitFaceView) {
            return;
        }
        _isInitFaceView = true;

        // Creates one item per sprite in the prefab's atlas; the item's own Start later replaces
        // the zero scale set below with showWidth over oneImgWidth.
        int faceNum = ui.faceAnimationPrefab.GetComponent<UISprite>().atlas.spriteList.Count;
        for (int i = 0; i < faceNum; i++) {
            ChatFameItemAnimation faceItem = UnityEngine.Object.Instantiate(ui.faceAnimationPrefab);
            // Setting this before the item is parented adds its collider and press tween.
            faceItem.IsPressAnim = true;
            faceItem.transform.parent = ui.gridFaceList.transform;
            faceItem.transform.localScale = Vector3.zero;
            faceItem.insertTextInput = ui.input;
            faceItem.onSelect = delegate() {
                // After a face is picked, focus returns to the input field and the picker closes.
                UIInput.selection = ui.input;
                showHideFace(false);
            };

            // Sprite names are numbered from 1, matching the "[:n]" codes that the item's
            // SelectFaceEvent builds from the name.
            faceItem.GetComponent<UISprite>().spriteName = "Face" + (i + 1);
            faceItem.gameObject.SetActive(true);
        }
        ui.gridFaceList.Reposition();
    }

    #endregion

    //选项卡
    public void Toggle() {
        AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
        bool isSelected = false;
        int i = ui.menuTabs.Length;
        // Walks the tabs from last to first and skips inactive ones; the selected tab sets the
        // text color from chatTextColor at the same index and picks the channel (0 Friend, 1
        // World, 2 Private, 3 System). An index above 3 leaves the channel unchanged.
        while ( i-- > 0 ) {
            if (!ui.menuTabs[i].gameObject.activeSelf) continue;
            isSelected = ui.menuTabs[i].value;
            ui.menuTabs[i].GetComponentInChildren<UILabel>().color = isSelected ? ui.menuSelectColor : ui.menuNormalColor;
            if ( isSelected ) {
                ui.labContent.SetTextColor(ui.chatTextColor[i]);
                switch (i) {
                    case 0: _currChatType = EChatType.Friend; break;
                    case 1: _currChatType = EChatType.World; break;
                    case 2: _currChatType = EChatType.Private; break;
                    case 3: _currChatType = EChatType.System; break;
                }
            }
        }
        UpdateChateContent();
    }

    public void SendMessage() {
        if (ui.input.value.Trim() == string.Empty) {
            MsgBox.Show(AppPool.Lang.Chat_Error_ContentNull, UIWidget.Pivot.Center);
            return;
        }
        // For example, a message sent at 100 blocks sending at 104, because 4 is less than 5.5,
        // but allows it at 106.
        if (AppPool.ServerUTCTime - _lastSendTime < 5.5f) {
            MsgBox.Show(AppPool.Lang.Chat_Error_SendCd, UIWidget.Pivot.Center);
            return;
        }
        _lastSendTime = AppPool.ServerUTCTime;

        ChatRequest_5004 chatRequest = new ChatRequest_5004();
        chatRequest.fromRoleId = AppPool.GData.RoleId;
        chatRequest.type = (int)_currChatType;
        // The trimmed text is sent, and is stored locally before the input is cleared.
        chatRequest.content = ui.input.value.Trim();
        AppPool.HttpGameAction.SendToGameServer<ChatRequest_5004>(WebProtocol.Chat_5004, chatRequest, 0);
        // UpdateMyChat stores the message under the World type, whatever channel is selected.
        UpdateMyChat(ui.input.value.Trim());
        UpdateChateContent();
        ui.input.value = string.Empty;
    }

    public override void Update() {
        if (Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Return)) {
            // Pressing Enter with empty text is ignored silently, while the Send button shows the
            // error box.
            if (ui.input.value.Trim() != string.Empty) {
                SendMessage();
            }
        }
    }

    public override void InitLang() {
        if (ui == null) return;
        // Of the tabs, only tab index 1 gets a localized label here.
        SetLabelValue(ui.menuTabs[1].GetComponentInChildren<UILabel>(), AppPool.Lang.Chat_World);
        SetLabelValue(ui.TitleSay, AppPool.Lang.Chat_Title_Say);
        SetLabelValue(ui.btnSend.GetComponentInChildren<UILabel>(), AppPool.Lang.Chat_Title_Send);
    }

    private int _lastSendTime = 0;

    public override void DeActive() {
        AppPool.GetController<LobbyController>().IsShowLobbyEffect(true); 
        // Clearing both flags makes the next activation start with the picker hidden and rebuild
        // its items.
        _isShowFaceView = false;
        _isInitFaceView = false;
        base.DeActive();
    }

    private void UpdateMyChat(string content ) {
        ChatDataPool.AddChat(new ChatResponse_6004() {
            fromRoleId = AppPool.GData.RoleId,
            content = content,
            type = (int)EChatType.World,
        });
    }

    public void UpdateChateContent() {
        List<ChatResponse_6004> chatList = ChatDataPool.GetChatList(_currChatType);
        string channelText = string.Empty;
        if (chatList != null) {
            string channelStr = string.Empty;
            string roleName = string.Empty;
            foreach (ChatResponse_6004 chat in chatList) {
                // The player's own messages are labelled with Chat_My instead of the sender name.
                roleName = (chat.fromRoleId == AppPool.GData.RoleId ? AppPool.Lang.Chat_My : chat.fromRoleName) + " ：";
                // Only the World channel builds a prefix; the other channels keep channelStr
                // empty, so only the content is shown.
                switch (_currChatType ) {
                    case EChatType.World:
                        channelStr = "【" + AppPool.Lang.Chat_World + "】" + roleName;
                        break;
                    case EChatType.System:
                    case EChatType.Private:
                    case EChatType.Friend:
                        break;
                }
                channelText += channelStr + chat.content + "\n";
            }
            // The trailing newline after the last message is removed; a null list leaves the label
            // empty.
            channelText = channelText.TrimEnd(new char[] { '\n' });
        }
        ui.labContent.SetValue(channelText);
        NGUIText.Update(true);
    }
}
