/*
 * Shows Facebook friends in a grid paged seven items at a time. It opens only when the Facebook
 * SDK is initialized and logged in. Init either requests the friend list, at most once per 60
 * seconds, and waits for "FBEvent_UpdateFriend", or rebuilds at once from FBFriendDataPool.
 * UpdateFriendList recreates the items and asks for friend money at most once per 30 seconds. The
 * page buttons change pageIndex, whose setter enables the buttons, and center the grid. DeActive
 * plays the open tween in reverse and cleans up when it finishes.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class FBFriendFrame : BaseFrame {

    public FBFriendFrame() : base(FrameID.FBFriend, "Lobby/FBFriendUI", false, true)
    {
    }

    private FBFriendUI ui
    {
        get { return FrameObj ? FrameObj.GetComponent<FBFriendUI>() : null; }
    }

    private int _pageIndex = 0;
    private int pageIndex {
        get { return _pageIndex; }
        // The setter enables each arrow only when a page exists on that side; it needs ui to
        // exist.
        set
        {
            _pageIndex = value;
            ui.btnLeft.isEnabled = _pageIndex > 0 ? true : false;
            ui.btnRight.isEnabled = _pageIndex < this.pageCount -1 ? true : false;
        }
    }

    private List<FBFriendItem> _listItem = new List<FBFriendItem>();

    private int pageItemNum = 7;

    private int pageCount
    {
        get {
            // Rounds up with at least one page: 0 items give 1 page, 7 items give 1, and 8 items
            // give 2.
            return (_listItem.Count - 1) / pageItemNum + 1;
        }
    }

    public override void Active()
    {
        if (FB.IsInitialized && FB.IsLoggedIn)
        {
            base.Active();
            AppPool.GetController<LobbyController>().IsShowLobbyEffect(false);
        }
    }

    public override void DeActive()
    {
        if (ui != null)
        {
            // The cleanup is registered before the reverse tween starts, so it runs only after the
            // close animation ends. If ui is null, nothing is done, and base.DeActive is not
            // called either.
            ui.tpFBFriend.SetOnFinished(() =>
            {
                AppPool.RemoveListener("FBEvent_UpdateFriend", UpdateFriendList);
                _pageIndex = 0;
                _listItem.Clear();
                AppPool.GetController<LobbyController>().IsShowLobbyEffect(true);
                base.DeActive();
            });
            ui.tpFBFriend.Toggle();
            ui.tpFBFriend.PlayReverse();
        }
    }

    public override void Init()
    {
        AppPool.GetController<SystemController>().ShowHelp(41);
        UIEventListener.Get(ui.btnClose.gameObject).onClick = delegate(GameObject go)
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            DeActive();
        };

        // Both arrows stay disabled until a list arrives and pageIndex is set.
        ui.btnLeft.isEnabled = false;
        ui.btnRight.isEnabled = false;

        if (AppPool.ServerUTCTime - FBFriendDataPool.LaseRequestFBInfoTime > 60)
        {
            // The listener is added only when a request is made; DeActive removes it.
            AppPool.AddListener("FBEvent_UpdateFriend", UpdateFriendList, false);
            FacebookHelper.GetGameFriendList();

            FBFriendDataPool.LaseRequestFBInfoTime = AppPool.ServerUTCTime;
        }
        else
        {
            UpdateFriendList(null);
        }

        UIEventListener.Get(ui.btnLeft.gameObject).onClick = delegate(GameObject go)
        {
            if (pageIndex > 0)
            {
                AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
                pageIndex--;

                if (pageCount > 1)
                {
                    // Targets the fourth item of the page, which is the middle of seven. For
                    // example, page 1 gives index 10, clamped to 8 when there are 9 items.
                    int centorIndex = pageIndex * pageItemNum + 3;
                    centorIndex = Mathf.Clamp(centorIndex, 3, _listItem.Count - 1);
                    ui.centerOnChild.CenterOn(ui.listGrid.GetChildList()[centorIndex]);
                }
            }
        };

        UIEventListener.Get(ui.btnRight.gameObject).onClick = delegate(GameObject go)
        {
            if (pageIndex < pageCount - 1)
            {
                AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
                pageIndex++;
                int centorIndex = pageIndex * pageItemNum + 3;
                centorIndex = Mathf.Clamp(centorIndex, 3, _listItem.Count - 1);
                ui.centerOnChild.CenterOn(ui.listGrid.GetChildList()[centorIndex]);
            }
        };
        base.Init();
    }

    public override void Refresh()
    {
    }

    private void UpdateFriendList(TriggerEventArgs args)
    {
        foreach (FBFriendItem item in _listItem)
        {
            // Old rows are destroyed at once, before new ones are created under the same grid.
            UnityEngine.Object.DestroyImmediate(item.gameObject);
        }
        _listItem.Clear();
        // With no data, the grid is left empty and the arrows keep their last state.
        if (FBFriendDataPool.FriendDataList == null)
        {
            return;
        }
        foreach (FBFriendData data in FBFriendDataPool.FriendDataList) {
            FBFriendItem item = UnityEngine.Object.Instantiate(ui.friendItemPrefab);
            item.Initialize(ui.listGrid.gameObject, data);

            _listItem.Add(item);
        }

        pageIndex = 0;

        // Snap-centering is used only when there is more than one page.
        ui.centerOnChild.enabled = pageCount > 1 ? true : false;
        ui.listGrid.Reposition();
        ui.scrollView.ResetPosition();

        if (_listItem.Count > 0 && AppPool.ServerUTCTime - FBFriendDataPool.LaseRequestMoneyTime > 30)
        {
            AppPool.GetController<LobbyController>().RequestFBFriendMoney();

            FBFriendDataPool.LaseRequestMoneyTime = AppPool.ServerUTCTime;
        }
    }

    public void UpdateFBFriendMoney()
    {
        foreach (FBFriendItem item in _listItem)
        {
            // Skips items whose object has been destroyed, since Unity compares those to null.
            if (item != null)
            {
                item.UpdateMoney();
            }
        }
    }

    public override void InitControl()
    {
        UIEventListener.Get(ui.btnClose.gameObject).onClick = delegate(GameObject go)
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            DeActive();
        };
    }

    public override void InitLang()
    {
      
    }
}
