/*
 * Shows the mailbox tab: a list of mail rows built from MailDataPool.mailList and a detail pane
 * for the mail that MailDataPool.GetCurrContent returns. Init runs once. It clears the selection,
 * asks the shared RoleMainController for the mail list, and wires the claim button and link
 * clicks. Refresh rebuilds the rows and redraws the pane. RefreshContent redraws only the pane and
 * counts the award kinds it shows in _awardTypeCount. RefreshState later reads that count to
 * decide whether claiming is still allowed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//邮箱
public class MailUI : BaseUIContent {
	
	//邮件列表
	public UIGrid mailListGrid;
	public UIScrollView mailListScrollView;
	public MailItem mailItemPrefab;
    //邮件内容
    public UILabel labMailContent;
    public UITexture imgContent;
    public UISprite[] icoAwards;
    public UIButton btnGetAward;
    public GameObject goDianjiEff;

	RoleMainController _controller;
	/// <summary>
	/// Rows keyed by MailItem.id so RefreshState can find the row for one mail; Add throws if two
	/// rows report the same id.
	/// </summary>
	Dictionary<int, MailItem> _listItem;

    public UILabel TitleNotMail;
    public UILabel TitleAward;

    /// <summary>
    /// Number of award icons filled by the last RefreshContent, from zero to two; it is also the
    /// index of the next free slot in icoAwards.
    /// </summary>
    int _awardTypeCount = 0;

    /// <summary>
    /// Request of the latest image download, kept so that starting a new download can dispose the
    /// previous one.
    /// </summary>
    private WWW www;

    public override void Init() {
        if (!isInited) {
            // The selection is cleared so that a claim sent before any mail is chosen carries 0
            // rather than an id left from an earlier visit.
            MailDataPool.SelectMailId = 0;      //默认没选
            Clean();

            _controller = AppPool.GetController<RoleMainController>();
            _listItem = new Dictionary<int, MailItem>();
            _controller.RequestMailList();

            // The mail id is read from MailDataPool.SelectMailId at click time, not when the
            // handler is wired.
            UIEventListener.Get(btnGetAward.gameObject).onClick = (GameObject go) => {
                AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
                _controller.RequestMailGetAward(MailDataPool.SelectMailId);		//领取奖励
            };

            isInited = true;

            UIEventListener.Get(labMailContent.gameObject).onClick = (GameObject go) => {
                AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
                // GetUrlAtPosition finds the url link in the label text under the last touch
                // point, and the click opens it.
                CommonFunc.OpenURL(labMailContent.GetUrlAtPosition(UICamera.lastHit.point), FrameID.Begin);
            };

            InitLang();
        }
    }

    public void InitLang() {
        BaseFrame.LabelValue(TitleNotMail, AppPool.Lang.Mail_Title_NoMail);
        BaseFrame.LabelValue(TitleAward, AppPool.Lang.Comm_Title_Award);
        BaseFrame.LabelValue(btnGetAward.GetComponentInChildren<UILabel>(), AppPool.Lang.Comm_Button_ClickGet);
    }

	public override void Refresh(){
        RefreshContent();

        // DestroyImmediate removes the old rows at once, so the Reposition below lays out only the
        // new ones; Destroy would leave them as grid children until the end of the frame.
        foreach (MailItem item in _listItem.Values) {
            DestroyImmediate(item.gameObject);
        }
        _listItem.Clear();

        if (MailDataPool.mailList.Count > 0) {
            foreach (Mail data in MailDataPool.mailList.Values) {
                MailItem item = Instantiate(mailItemPrefab);
                item.Initialize(mailListGrid.gameObject, data);
                _listItem.Add(item.id, item);
            }
            mailListGrid.Reposition();
            mailListScrollView.ResetPosition();

            TitleNotMail.gameObject.SetActive(false);
        }
        else {
            // With no mail, the placeholder title shows and the list stays empty.
            TitleNotMail.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Returns the detail pane to its empty state: no image, text, award icons or tap effect, the
    /// button disabled and the award count at zero. RefreshContent calls it first so a mail with
    /// fewer awards leaves no old icons visible.
    /// </summary>
    void Clean(){
        imgContent.gameObject.SetActive(false);
        TitleNotMail.gameObject.SetActive(false);
        labMailContent.text = string.Empty;
        foreach (UISprite sp in icoAwards) {
            sp.gameObject.SetActive(false);
        }
        btnGetAward.isEnabled = false;

        goDianjiEff.SetActive(false);

        _awardTypeCount = 0;
    }

    public override void RefreshContent(){
        Clean();
		MailContentResponse_5502 content = MailDataPool.GetCurrContent();
        
        if (content != null) {
            // The body is wrapped in an NGUI color tag, which [-] closes.
            labMailContent.text = "[2C2C2C]" + content.content + "[-]";
            // Each non-zero currency takes the next free icon slot: money alone uses slot 0, while
            // money and diamonds use slots 0 and 1, so icoAwards needs at least two entries.
            if (content.gold1 != 0) {
                icoAwards[_awardTypeCount].gameObject.SetActive(true);
                icoAwards[_awardTypeCount].spriteName = CommonFunc.GetMoneySpriteName(EMoneyType.Money);
                icoAwards[_awardTypeCount].MakePixelPerfect();
                icoAwards[_awardTypeCount].GetComponentInChildren<UILabel>().text = content.gold1.ToMoney();
                _awardTypeCount++;
            }
            if (content.gold2 != 0) {
                icoAwards[_awardTypeCount].gameObject.SetActive(true);
                icoAwards[_awardTypeCount].spriteName = CommonFunc.GetMoneySpriteName(EMoneyType.Diamond);
                icoAwards[_awardTypeCount].MakePixelPerfect();
                icoAwards[_awardTypeCount].GetComponentInChildren<UILabel>().text = content.gold2.ToMoney();
                _awardTypeCount++;
            }
            // Claiming is enabled only when there is at least one award and the mail's status is
            // not HaveGet.
            if (_awardTypeCount > 0 && content.status != (int)MailState.HaveGet) {
                btnGetAward.isEnabled = true;
                goDianjiEff.SetActive(true);
            }
            // A download starts only when the image field differs from the empty string; the image
            // widget stays hidden until the texture arrives.
            if (content.image != "") {
                StartCoroutine(DownloadImage(content.image));
            }
        }
	}
	
    /// <summary>
    /// Coroutine that waits for the request, prints the error and stops on failure, and otherwise
    /// shows the texture at its own pixel size.
    /// </summary>
    private IEnumerator DownloadImage(string url) {
        if (www != null) {
            www.Dispose();
        }
        www = new WWW(url);
        yield return www;
        if (!string.IsNullOrEmpty(www.error)) {
            print(www.error);
            yield break;
        }
        if (imgContent != null && www.texture != null) {
            imgContent.gameObject.SetActive(true);
            imgContent.mainTexture = www.texture;
            imgContent.width  = www.texture.width;
            imgContent.height = www.texture.height;
        }
    }

    /// <summary>
    /// Reached through RoleMainController.RefreshState and RoleMainFrame.RefreshState. It keeps the
    /// pane as drawn and re-evaluates only the button, using _awardTypeCount from the last
    /// RefreshContent. It then refreshes the row keyed by aid, but only if that key exists.
    /// </summary>
    public override void RefreshState(int aid = 0){
        MailContentResponse_5502 content = MailDataPool.GetCurrContent();
        if (content != null) {
            if (_awardTypeCount > 0 && content.status != (int)MailState.HaveGet) {
                btnGetAward.isEnabled = true;
            }
            else {
                btnGetAward.isEnabled = false;
            }
            // The tap effect follows the button, so both turn on and off together.
            goDianjiEff.SetActive(btnGetAward.isEnabled);
        }
        if (_listItem.ContainsKey(aid)) {
            _listItem[aid].RefState();
        }
    }
}
