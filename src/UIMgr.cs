/*
 * Owns the persistent UI root and a cache of frames keyed by FrameID. GetFrame builds a frame
 * through a fixed switch the first time its id is asked for and keeps it in a dictionary for
 * lookup and in a list that sets the order of per-frame callbacks. Update, LateUpdate and
 * RefreshLang reach only frames that are both active and loaded, while focus and pause reach every
 * active frame. Init must run before AttachUIObj, which parents objects under Root.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 界面管理: 持有UI根节点, 每个FrameID一个界面对象, 驱动界面的Update等
/// </summary>
public class UIMgr
{
    /// <summary>
    /// Both collections hold the same frames; the list keeps creation order for iteration.
    /// </summary>
    private Dictionary<FrameID, IFrame> frames = new Dictionary<FrameID, IFrame>();
    private List<IFrame> frameList = new List<IFrame>();

    public MainUIRoot Root
    {
        get;
        private set;
    }

    public void Init()
    {
        // Root is a Unity object, so a destroyed root also counts as missing and a new one is
        // built.
        if (Root)
            return;
        GameObject go = Object.Instantiate(Resources.Load("UI/UIRoot")) as GameObject;
        go.name = "UIRoot";
        // Keeps the root and the frames under it alive across scene loads.
        Object.DontDestroyOnLoad(go);
        Root = go.GetComponent<MainUIRoot>();
        Root.loadMask.SetActive(false);
    }

    /// <summary>
    /// 已创建的界面
    /// </summary>
    public IFrame[] Frames
    {
        // Returns a copy, so frames created while a caller iterates do not change that caller's
        // loop.
        get { return frameList.ToArray(); }
    }

    public IFrame GetFrame(FrameID id)
    {
        IFrame frame;
        if (!frames.TryGetValue(id, out frame))
        {
            frame = createFrame(id);
            // Ids without a case are not cached, so every later request tries again and gets null.
            if (frame == null)
                return null;
            frames.Add(id, frame);
            frameList.Add(frame);
        }
        return frame;
    }

    private IFrame createFrame(FrameID id)
    {
        switch (id)
        {
            case FrameID.VersionCheck: return new VersionCheckFrame();
            case FrameID.DownloadPrompt: return new DownloadPromptFrame();
            case FrameID.DownloadMsgBox: return new DownloadMsgBoxFrame();
            case FrameID.DownloadErrorMsgBox: return new DownloadErrorMsgBoxFrame();
            case FrameID.SceneResLoad: return new SceneResLoadFrame();
            case FrameID.Login: return new LoginFrame();
            case FrameID.Register: return new RegisterFrame();
            case FrameID.Lobby: return new LobbyFrame();
            case FrameID.TopBar: return new TopBarFrame();
            case FrameID.Helper: return new HelperFrame();
            case FrameID.OffLine: return new OffLineFrame();
            case FrameID.Chat: return new ChatFrame();
            case FrameID.FBFriend: return new FBFriendFrame();
            case FrameID.ContactUs: return new ContactUsFrame();
            case FrameID.NoticeTip: return new NoticeTipFrame();
            case FrameID.LevelUp: return new LevelUpFrame();
            case FrameID.RoleMain: return new RoleMainFrame();
            case FrameID.RuleExplain: return new RuleExplainFrame();
            case FrameID.Wheel: return new WheelFrame();
            case FrameID.DiamondWheel: return new DiamondWheelFrame();
            case FrameID.FreeWheel: return new FreeWheelFrame();
            case FrameID.BuyMoney: return new BuyMoneyFrame();
            case FrameID.PiggyBanke: return new PiggyBankeFrame();
            case FrameID.LoginBill: return new LoginBillFrame();
            case FrameID.Shop: return new ShopFrame();
            case FrameID.ShopItemInfo: return new ShopItemInfoFrame();
            case FrameID.ShopItemBuy: return new ShopItemBuyFrame();
            case FrameID.ShopItemBuyLog: return new ShopItemBuyLogFrame();
            case FrameID.ShopItemBuyMessage: return new ShopItemBuyMessageFrame();
            case FrameID.Vip: return new VipFrame();
            case FrameID.OneTheme: return new OneThemeFrame();
            case FrameID.Theme: return new ThemeFrame();
            case FrameID.PatBigSmall: return new PatBigSmallFrame();
            case FrameID.SmallGame: return new SmallGameFrame();
            case FrameID.SmallGameClosing: return new SmallGameClosingFrame();
            case FrameID.WinEffect: return new WinEffectFrame();
            case FrameID.MaryGame: return new MaryGameFrame();
            case FrameID.MaryGameExplain: return new MaryGameExplainFrame();
            case FrameID.ThemeActivity: return new ThemeActivityFrame();
            case FrameID.ThemeActivityChallenge: return new ThemeActivityChallengeFrame();
            case FrameID.ThemeActivityRank: return new ThemeActivityRankFrame();
            case FrameID.ThemeActivityAward: return new ThemeActivityAwardFrame();
        }
        return null;
    }

    /// <summary>
    /// 加载好的界面挂到UI根节点下
    /// </summary>
    public void AttachUIObj(GameObject go)
    {
        // Removes the "(Clone)" suffix Unity adds to instantiated objects, so "LobbyUI(Clone)"
        // becomes "LobbyUI".
        go.name = go.name.Replace("(Clone)", string.Empty);
        Transform t = go.transform;
        // Setting parent keeps the world position, so local position, rotation and scale are reset
        // afterward to place the object exactly at the root's origin.
        t.parent = Root.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
    }

    public void Update()
    {
        // Indexes the live list, not a copy, so a frame created during a callback is appended and
        // still visited in this pass.
        for (int i = 0; i < frameList.Count; i++)
        {
            if (frameList[i].Actived && frameList[i].Loaded)
                frameList[i].Update();
        }
    }

    public void LateUpdate()
    {
        for (int i = 0; i < frameList.Count; i++)
        {
            if (frameList[i].Actived && frameList[i].Loaded)
                frameList[i].LateUpdate();
        }
    }

    public void OnApplicationFocus()
    {
        for (int i = 0; i < frameList.Count; i++)
        {
            // Only Actived is checked here, so frames that are still loading also get focus and
            // pause callbacks.
            if (frameList[i].Actived)
                frameList[i].OnApplicationFocus();
        }
    }

    public void OnApplicationPause()
    {
        for (int i = 0; i < frameList.Count; i++)
        {
            if (frameList[i].Actived)
                frameList[i].OnApplicationPause();
        }
    }

    /// <summary>
    /// 切换语言后刷新打开界面的文字
    /// </summary>
    public void RefreshLang()
    {
        for (int i = 0; i < frameList.Count; i++)
        {
            if (frameList[i].Actived && frameList[i].Loaded)
                frameList[i].InitLang();
        }
    }
}
