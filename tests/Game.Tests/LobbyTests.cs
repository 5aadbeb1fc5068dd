/*
 * Drives the running game through one GameRun per test: log in, act on UI paths by clicking or
 * typing, then wait until the printed screen, the server's request log or a client value shows the
 * result. The tests cover the lobby theme pages, the online award, the announcement, buffs, the
 * top bar, notices, chat, Facebook friends, level up, the tutorial, resource loading, activity
 * posters and payment pushes. Server state is changed either through an account object or by
 * pushing a numbered message with a payload. Client types and fields are reached by reflection
 * through Call, Get, Type and Find.
 */
using System;
using System.Collections.Generic;
using Xunit;
using static GameRunExtras;

public class LobbyTests
{
    /// <summary>
    /// Path prefix of the theme grid. It ends with a slash so a tile name such as ThemeItem6 can be
    /// appended directly.
    /// </summary>
    const string Tiles = "UIRoot/LobbyUI/gridthemePage/themePageItem(Clone)/gridTheme/";

    /// <summary>
    /// Current UTC time in whole Unix seconds, cast to int. Buff ends and notice expiry are set
    /// relative to it, so Now + 600 is ten minutes ahead of the real clock.
    /// </summary>
    static int Now { get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }

    // A text as the screen prints it.

    static bool Sent(GameRun game, string start, string part = "")
    {
        // Polls through Until until some server log line starts with start and contains part, and
        // returns that result for the caller to assert. With the default empty part, any line with
        // the prefix matches. The prefixes passed in end with a space, so "5002 " cannot match a
        // longer code.
        return game.Until(() => ((List<string>)game.Server.Log).Exists(l => l.StartsWith(start) && l.Contains(part)));
    }

    [Fact]
    public void ThemePagesShowTilesByStateAndEnterAnOpenTheme()
    {
        // The Facebook button logs in without the Login helper, and RunFor advances the host for 8
        // seconds. The text returned by Console for that block must not contain "Exception".
        using (var game = new GameRun())
        {
            // the lobby entered in real time, as the player runs: its answers may come while its screen still loads
            Assert.DoesNotContain("Exception", Console(() =>
            {
                game.See("LoginUI/btnFBLogin");
                game.Do("click UIRoot/LoginUI/btnFBLogin");
                game.Host.RunFor(8f, true);
            }));
            string screen = game.Screen();
            // The trailing newline ensures no " (disabled)" suffix follows, so tile 1's open
            // button is enabled.
            Assert.Contains(Tiles + "ThemeItem1/btnOpenTheme: button\n", screen);
            // Tile 6 is locked behind level 5 with its button disabled. Tile 8 shows "?" instead
            // of a level.
            Assert.Contains(Tiles + "ThemeItem6/goLock/labUnLockLevel: label \"5\"", screen);
            Assert.Contains(Tiles + "ThemeItem6/btnOpenTheme: button (disabled)", screen);
            Assert.Contains(Tiles + "ThemeItem8/goLock/labUnLockLevel: label \"?\"", screen);
            // The page dots: four pages, the first one highlighted, and no left arrow on the first
            // page.
            var dots = game.Find("UIRoot/LobbyUI/gridSwitchPage").transform;
            Assert.Equal(4, (int)dots.childCount);
            Assert.True((bool)dots.GetChild(0).Find("imgHighlight").gameObject.activeSelf);
            Assert.DoesNotContain("LobbyUI/btnLeft", screen);
            // Moving right shifts the highlight from dot 0 to dot 1 and makes the left arrow
            // appear.
            game.Do("click UIRoot/LobbyUI/btnRight");
            Assert.True((bool)dots.GetChild(1).Find("imgHighlight").gameObject.activeSelf);
            Assert.False((bool)dots.GetChild(0).Find("imgHighlight").gameObject.activeSelf);
            Assert.Contains("LobbyUI/btnLeft: button", game.Screen());

            // Each locked tile gives its own message: tile 6 the level limit formatted with 5,
            // tile 8 the not-open text.
            game.Do("click " + Tiles + "ThemeItem6");
            game.See(Shown(string.Format(game.Lang("Theme_MinLeveLimite"), 5)));
            game.Do("click " + Tiles + "ThemeItem8");
            game.See(Shown(game.Lang("Theme_NotOpen")));
            // Waits until the theme 1 asset is cached, plus half a second, before clicking tile 1.
            // The test then expects a "5002 " request carrying "point":1.
            Assert.True(game.Until(() => (bool)game.Call("LoadAsset", "IsCached", "Themes/Theme1")));
            game.Run(0.5f);
            game.Do("click " + Tiles + "ThemeItem1");
            Assert.True(Sent(game, "5002 ", "\"point\":1"));
        }
    }

    [Fact]
    public void OnlineAwardCountsDownThenCollects()
    {
        using (var game = new GameRun())
        {
            game.Login();
            // The award countdown label starts with "00:0" right after login.
            game.See("goNormalState/labOnlineAwardTime: label \"00:0");
            dynamic player = game.Server.Account("tester");
            // The account's award time is moved 61 seconds before at, and the client's server
            // clock is set to at. The award state is then expected to switch to collectable.
            int at = player.OnlineAwardAt;
            player.OnlineAwardAt = at - 61;
            game.Call("AppPool", "UpdateServerUTCTime", at);
            game.See("goCanGetlState/TitleGetAward");
            game.Do("click UIRoot/LobbyUI/goOnlineAward/goCanGetlState");
            // Collecting shows +1,000, so the 100,000 starting gold becomes 101,000 in both the
            // top bar and MData.Gold1.
            game.See("tableAward/labMoney: label \"+1,000\"");
            Assert.Contains("TopBarUI/labMoney: label \"101,000\"", game.Screen());
            Assert.Equal("101000", game.Get("AppPool.MData.Gold1").ToString());
            game.See("goNormalState/labOnlineAwardTime: label \"00:0");
        }
    }

    [Fact]
    public void LoginAnnouncementPopsUpAndBannersShow()
    {
        using (var game = new GameRun())
        {
            // After login the announcement window opens and the bottom banner bar is active.
            game.Login();
            game.See("LoginBillUI/btnClose");
            Assert.True((bool)game.Find("UIRoot/LobbyUI/bottonBillBar").activeSelf);
            game.Do("click UIRoot/LoginBillUI/billTexture");
            // Clicking the announcement picture opens a URL containing the server's BaseUrl. Half
            // a second later the window is gone.
            Assert.Contains(game.Server.BaseUrl, string.Join(" ", game.Host.OpenedUrls));
            game.Run(0.5f);
            Assert.DoesNotContain("LoginBillUI", game.Screen());
        }
    }

    [Fact]
    public void BuffHoldsItsValueUntilItEnds()
    {
        using (var game = new GameRun())
        {
            // The login setup gives the account a buff of value 5 that ends 600 seconds from now.
            game.Login(p => { p.AutoSpinBuff = 5; p.AutoSpinBuffEnd = Now + 600; });
            // Builds value 1 of the client's EBufferType enum by reflection, since the enum type
            // is only known at run time.
            object autoSpin = Enum.ToObject(game.Type("EBufferType"), 1);
            Assert.True(game.Until(() => (int)game.Call("BufferDataPool", "GetBuffValue", autoSpin) == 5));
            // One second past the buff's end, GetBuffValue reports -1 instead of 5.
            game.Call("AppPool", "UpdateServerUTCTime", Now + 601);
            Assert.Equal(-1, (int)game.Call("BufferDataPool", "GetBuffValue", autoSpin));
        }
    }

    [Fact]
    public void TopBarShowsMoneyLevelJackpotAndTips()
    {
        using (var game = new GameRun())
        {
            // Shows thousand separators (123456 prints as "123,456"). Level 3 with 1500 exp is
            // expected to draw the level bar at 0.5.
            game.Login(p => { p.Gold1 = 123456UL; p.Gold2 = 42UL; p.Level = 3; p.Exp = 1500; });
            string screen = game.See("TopBarUI/labMoney: label \"123,456\"");
            Assert.Contains("TopBarUI/labDiamond: label \"42\"", screen);
            Assert.Contains("TopBarUI/labLevel: label \"3\"", screen);
            Assert.Contains("TopBarUI/progressLevel: progress 0.5", screen);
            Assert.Contains("TopBarUI/labWheelNum: label \"1\"", screen);
            Assert.True((bool)game.Find("UIRoot/TopBarUI/btnChat/goHelperTip").activeSelf);
            // A pushed pool with a prize of 5,000,000 is shown in the top bar as "5,000K". The
            // same object serves as both the max entry and the only list entry.
            var pool = new { point = 2, prize = 5000000UL };
            game.Server.Push(6002, new { max = pool, list = new[] { pool } });
            game.See("TopBarUI/labMaxMoney: label \"5,000K\"");
            game.Do("click UIRoot/TopBarUI/btnWheel");
            game.See("WheelUI/btnSpin");
        }
    }

    [Fact]
    public void MarqueeAndPopUpNoticesShow()
    {
        using (var game = new GameRun())
        {
            game.Login();
            // Pushes a type 2 notice with an empty content and an info block, expiring an hour
            // from now.
            game.Server.Push(6003, new { id = 5, type = 2, content = "", etime = Now + 3600,
                info = new { roleName = "bob", point = 1, prize = 50000UL, goodsName = "" } });
            // The marquee text is Notice_Type2 filled with the role name, the name of theme 1 and
            // the prize with separators. The second argument of 60 gives See a longer wait.
            game.See(Shown(string.Format(game.Lang("Notice_Type2"), "bob", game.Call("ThemeDataPool", "GetThemeName", 1), "50,000")), 60);
            // A server command raises a pop-up notice whose text appears in NoticeTipUI; closing
            // it removes the window within half a second.
            game.Command("notice 2 Big event tonight");
            game.See("NoticeTipUI/labNotice: label \"Big event tonight\"");
            game.Do("click UIRoot/NoticeTipUI/btnClose");
            game.Run(0.5f);
            Assert.DoesNotContain("NoticeTipUI", game.Screen());
        }
    }

    [Fact]
    public void ChatSendsReceivesFacesAndCoolsDown()
    {
        using (var game = new GameRun())
        {
            game.Login();
            game.Do("click UIRoot/TopBarUI/btnChat");
            game.See("ChatUI/menuTabs1: toggle on");
            // Sending with an empty input gives the empty-content error and no request.
            game.Do("click UIRoot/ChatUI/btnSend");
            game.See(Shown(game.Lang("Chat_Error_ContentNull")));
            game.Do("type UIRoot/ChatUI/input hello");
            // A typed message is sent as a "5004 " request and echoed in the world channel with
            // the player's own tag.
            game.Do("click UIRoot/ChatUI/btnSend");
            Assert.True(Sent(game, "5004 ", "\"content\":\"hello\""));
            game.See("【" + game.Lang("Chat_World") + "】" + game.Lang("Chat_My") + " ：hello");

            game.Do("click UIRoot/ChatUI/btnFace");
            game.Run(0.5f);
            // Pressing and releasing the first face inserts the code "[:1]" into the input.
            // Sending right after the first message hits the send cooldown.
            game.Do("press UIRoot/ChatUI/goFaceView/gridFaceList/faceAnimationPrefab(Clone)");
            game.Do("release UIRoot/ChatUI/goFaceView/gridFaceList/faceAnimationPrefab(Clone)");
            game.See("ChatUI/input: input \"[:1]\"");
            game.Do("click UIRoot/ChatUI/btnSend");
            game.See(Shown(game.Lang("Chat_Error_SendCd")));

            // Pushed chat messages are shown as the sender's name, " ：" and the content.
            game.Server.Push(6004, new { fromRoleId = 77, fromRoleName = "bob", type = 1, content = "hi there" });
            game.See("bob ：hi there");
            // a face code with no face stays as it was typed
            game.Server.Push(6004, new { fromRoleId = 77, fromRoleName = "bob", type = 1, content = "see [:99]" });
            game.See("bob ：see [:99]");
            game.Do("click UIRoot/ChatUI/btnClose");
            game.Run(0.5f);
            // With the chat window closed, a new pushed message turns on the chat tip in the top
            // bar.
            game.Server.Push(6004, new { fromRoleId = 77, fromRoleName = "bob", type = 1, content = "again" });
            Assert.True(game.Until(() => (bool)game.Find("UIRoot/TopBarUI/goChatTip").activeSelf));
        }
    }

    [Fact]
    public void BannedPlayerCannotChat()
    {
        using (var game = new GameRun())
        {
            game.Login();
            // The mute command on the test account makes the next send show the ban message.
            game.Command("mute tester");
            game.Do("click UIRoot/TopBarUI/btnChat");
            game.See("ChatUI/input");
            game.Do("type UIRoot/ChatUI/input hello");
            game.Do("click UIRoot/ChatUI/btnSend");
            game.See(Shown(game.Lang("System_BanChat")));
        }
    }

    [Fact]
    public void FacebookFriendsShowMoneyAndGetInvited()
    {
        // Sets the Facebook friend list as comma-separated id:name entries, the first one with an
        // extra ":app" field. The finally block clears it even when the test fails.
        Environment.SetEnvironmentVariable("FB_FRIENDS", "200001:Ann:app,200002:Bob");
        try
        {
            using (var game = new GameRun())
            {
                // Only the first friend gets a server account, given 5,000 gold, so its list item
                // shows money. The second is listed by name only.
                dynamic ann = game.Server.Register("ann", "", "");
                ann.FacebookId = "200001";
                ann.Gold1 = 5000UL;
                game.LoginFacebook();
                game.Do("click UIRoot/TopBarUI/btnFacebook");
                string list = "UIRoot/FBFriendUI/scrollView/listGrid/";
                game.See(list + "FBFriendItem_0/objMoeny/labMoney: label \"5,000\"");
                Assert.Contains(list + "FBFriendItem_1/labName: label \"Bob\"", game.Screen());
                // Inviting the second friend sends a "5023 " request carrying that friend's id.
                game.Do("click " + list + "FBFriendItem_1/btnInvite");
                Assert.True(Sent(game, "5023 ", "\"uid\":\"200002\""));
            }
        }
        finally { Environment.SetEnvironmentVariable("FB_FRIENDS", null); }
    }

    [Fact]
    public void LevelUpDialogOpensTheWheelAtEveryFifthLevel()
    {
        using (var game = new GameRun())
        {
            game.Login();
            // Setting the client's level to 5 directly brings up the level-up dialog and the
            // theme-open tip. Tile 6, locked at level 5 before, gets an enabled button.
            dynamic data = game.Get("AppPool.GData");
            data.Level = 5;
            game.See(Shown(string.Format(game.Lang("LeveUp_HaveZZL"), 5)));
            game.See(Shown(game.Lang("Theme_OpenTip")));
            Assert.Contains(Tiles + "ThemeItem6/btnOpenTheme: button\n", game.Screen());
            // Closing the level-up dialog opens the wheel.
            game.Do("click UIRoot/LevelUpUI/btnClose");
            game.See("WheelUI/btnSpin");
        }
    }

    [Fact]
    public void TutorialStepPointsAtTheFirstThemeAndSavesProgress()
    {
        using (var game = new GameRun())
        {
            game.Login();
            // Right after login the helper text and its arrows show, together with the
            // announcement.
            game.See("HelperUI/labContent");
            Assert.True((bool)game.Find("UIRoot/HelperUI/goArrows").activeSelf);
            game.See("LoginBillUI/btnClose");
            // Closing the announcement saves tutorial progress 11112: it is sent as "5025 " and
            // stored on the server account.
            game.Do("click UIRoot/LoginBillUI/btnClose");
            Assert.True(Sent(game, "5025 ", "\"leadProgress\":11112"));
            Assert.Equal("11112", game.Server.Account("tester").LeadProgress.ToString());
            object newPlayer = Enum.Parse(game.Type("EHelperType"), "NewPlayer");
            // The NewPlayer help counts as finished only once the current helper step is set to 5.
            Assert.False((bool)game.Call("SystemDataPool", "HelpIsFinish", newPlayer));
            game.Call("SystemDataPool", "SetCurrHelperStep", 5UL);
            Assert.True((bool)game.Call("SystemDataPool", "HelpIsFinish", newPlayer));
        }
    }

    [Fact]
    public void WithWebLoadingOffAScreenOpensFromTheBuiltInResources()
    {
        using (var game = new GameRun())
        {
            game.Login();
            // Turns off the static isWWWLoadRes flag by reflection after login. The wheel window
            // must still open.
            game.Type("GameSettings").GetField("isWWWLoadRes").SetValue(null, false);
            game.Do("click UIRoot/TopBarUI/btnWheel");
            game.See("UIRoot/WheelUI/btnSpin");
        }
    }

    [Fact]
    public void ActivityPostersLoadInTheProfile()
    {
        using (var game = new GameRun())
        {
            game.Login();
            // The profile button sends a "5051 " request. The activity list is then filled, and
            // its first poster image path ends in activity/poster.png.
            game.Do("click UIRoot/TopBarUI/btnRoleRecord");
            Assert.True(Sent(game, "5051 "));
            Assert.True(game.Until(() => game.Get("ActivityDataPool.activityList") != null));
            Assert.EndsWith("activity/poster.png", (string)((dynamic)game.Get("ActivityDataPool.activityList"))[0].image);
        }
    }

    [Fact]
    public void PaymentPushUpdatesMoneyVipWheelsAndPiggyBank()
    {
        using (var game = new GameRun())
        {
            game.Login();
            dynamic player = game.Server.Account("tester");
            // Changes gold, VIP level, wheel count and piggy bank on the server account. It then
            // pushes a 6007 message with the user built from that account and a null activity,
            // passing the account as the third argument.
            player.Gold1 = 777777UL;
            player.VipLevel = 2;
            player.MoneyWheels = 3;
            player.HeapBreak = 1;
            game.Server.Push(6007, new { user = game.Server.User(player), activity = (object)null }, player);
            game.See("TopBarUI/labMoney: label \"777,777\"");
            Assert.Contains("TopBarUI/labWheelNum: label \"3\"", game.Screen());
            Assert.Equal(2, (int)game.Get("VipDataPool.VipLevel"));
            Assert.Equal(1, (int)game.Get("BuyMoneyDataPool.PiggyBankeState"));
        }
    }
}
