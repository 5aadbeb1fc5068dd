/*
 * Wraps the Facebook SDK calls the game uses. After Init, GetUserId reads the logged-in user's id
 * and name into static fields and dispatches an event, or reports a login failure.
 * GetGameFriendList runs two Graph requests one after the other and publishes the merged list to
 * FBFriendDataPool. Profile pictures are cached by user id, and shares and payments only log their
 * results.
 */
using System;
using System.Collections.Generic;
using Facebook;
using LitJson;
using UnityEngine;

/// <summary>
/// Facebook封装: 登录用户资料, 好友, 头像, 分享, 支付
/// </summary>
public static class FacebookHelper
{
    /// <summary>
    /// Facebook用户ID, 未以Facebook登录时为空
    /// </summary>
    public static string UserId = string.Empty;

    public static string UserName = string.Empty;

    private static Dictionary<string, Texture> _faces = new Dictionary<string, Texture>();

    public static void Init(Action onInitComplete)
    {
        // The given callback runs only when FB.Init reports completion, and a null callback is
        // allowed.
        FB.Init(() =>
        {
            if (onInitComplete != null)
                onInitComplete();
        });
    }

    /// <summary>
    /// 获取登录用户的ID与名称, 完成后派发"FBEvent_UpdateUserInfo"
    /// </summary>
    public static void GetUserId()
    {
        FB.API("/me?fields=id,name", HttpMethod.GET, (FBResult result) =>
        {
            // On error, UserId and UserName keep their old values, and the login controller is
            // told the login failed.
            if (result.Error != null)
            {
                Debuger.LogWarning("FB GetUserId:" + result.Error);
                MsgBox.Show(AppPool.Lang.Login_Failure);
                AppPool.GetController<LoginController>().LoginFailure();
                return;
            }
            JsonData json = JsonMapper.ToObject(result.Text);
            UserId = json["id"].ToString();
            // name is optional and becomes empty when the reply lacks it, while id is read
            // unconditionally.
            UserName = json.Keys.Contains("name") ? json["name"].ToString() : string.Empty;
            AppPool.Dispatch("FBEvent_UpdateUserInfo");
        });
    }

    /// <summary>
    /// 获取好友列表(在玩的好友与可邀请的好友), 完成后派发"FBEvent_UpdateFriend"
    /// </summary>
    public static void GetGameFriendList()
    {
        List<FBFriendData> list = new List<FBFriendData>();
        // The second request starts inside the first callback, so app friends come before
        // invitable ones. A failed request only logs, so the list is still published, possibly
        // with one part empty.
        FB.API("/me/friends", HttpMethod.GET, (FBResult result) =>
        {
            addFriends(list, result, true);
            FB.API("/me/invitable_friends", HttpMethod.GET, (FBResult invitable) =>
            {
                addFriends(list, invitable, false);
                // Each call replaces the pool's list rather than merging into it.
                FBFriendDataPool.FriendDataList = list;
                AppPool.Dispatch("FBEvent_UpdateFriend");
            });
        });
    }

    private static void addFriends(List<FBFriendData> list, FBResult result, bool isAppFriend)
    {
        if (result.Error != null)
        {
            Debuger.LogWarning("FB friends:" + result.Error);
            return;
        }
        JsonData friends = JsonMapper.ToObject(result.Text)["data"];
        for (int i = 0; i < friends.Count; i++)
        {
            FBFriendData data = new FBFriendData();
            data.id = friends[i]["id"].ToString();
            data.name = friends[i]["name"].ToString();
            data.isAppFriend = isAppFriend;
            // Only invitable friends get a picture URL from the reply; app friends keep faceUrl
            // null.
            if (!isAppFriend) data.faceUrl = friends[i]["picture"]["data"]["url"].ToString();
            list.Add(data);
        }
    }

    /// <summary>
    /// 自己的头像
    /// </summary>
    public static void GetPicture(UITexture texture)
    {
        GetUserFace(UserId, texture);
    }

    /// <summary>
    /// 用户头像
    /// </summary>
    public static void GetUserFace(string userId, UITexture texture)
    {
        if (string.IsNullOrEmpty(userId))
            return;

        Texture face;
        // A cached face is applied at once. Otherwise the picture is requested, and calls made
        // before the reply arrives each send their own request.
        if (_faces.TryGetValue(userId, out face))
        {
            if (texture != null)
                texture.mainTexture = face;
            return;
        }

        FB.API("/" + userId + "/picture?type=square", HttpMethod.GET, (FBResult result) =>
        {
            // Nothing is cached on failure, so a later call tries again.
            if (result.Error != null || result.Texture == null)
                return;
            _faces[userId] = result.Texture;
            if (texture != null)
                texture.mainTexture = result.Texture;
        });
    }

    /// <summary>
    /// 升级分享
    /// </summary>
    public static void LevelUpShare(int level)
    {
        FB.Feed(string.Empty, string.Empty, AppPool.Lang.FBShare_Title_LvUp, string.Empty,
            string.Format(AppPool.Lang.FBShare_Title_LvUpContent, level), string.Empty, shareCallback);
    }

    /// <summary>
    /// 中奖分享
    /// </summary>
    public static void WimMoneyShare(ulong betMoney, ulong winMoney)
    {
        FB.Feed(string.Empty, string.Empty, AppPool.Lang.FBShare_Title_Win, string.Empty,
            string.Format(AppPool.Lang.FBShare_Title_WinContent, betMoney.ToMoney(), winMoney.ToMoney()), string.Empty, shareCallback);
    }

    /// <summary>
    /// 支付(美元), 到账由服务器推送6007
    /// </summary>
    public static void Pay(float usd)
    {
        // The product URL ends with the price at two decimals, so 4.99 gives product/4.99 and 5
        // gives product/5.00; the quantity is always 1.
        FB.Canvas.Pay(GameSettings.ServerURL + "product/" + usd.ToString("0.00"), "purchaseitem", 1, (FBResult result) =>
        {
            if (result.Error != null)
                Debuger.LogWarning("FB Pay:" + result.Error);
            else
                Debuger.Log("FB Pay:" + result.Text);
        });
    }

    private static void shareCallback(FBResult result)
    {
        // Share errors are only logged, and success is not reported anywhere.
        if (result.Error != null)
            Debuger.LogWarning("FB Share:" + result.Error);
    }
}
