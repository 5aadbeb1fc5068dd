/*
 * Tests the profile window. OpenProfile logs in, clicks a button, waits for the return button and
 * half a second, then hands the run to the caller's using block. Count checks that refreshing an
 * open tab adds no duplicate items. Tests also check server log entries and gold and diamond
 * totals.
 */
using Xunit;

// The profile window (RoleMain): role info, achievements, ranking, mail and system settings tabs.
public class RoleMainTests
{
    /// <summary>
    /// Tab prefix; a tab index is appended, as in menuTabs0.
    /// </summary>
    const string Tab = "UIRoot/RoleMainUI/menuTabs";

    static GameRun OpenProfile(string button = "UIRoot/TopBarUI/btnRoleRecord")
    {
        var game = new GameRun();
        game.Login();
        game.Do("click " + button);
        game.See("RoleMainUI/btnReturn");
        game.Run(0.5f);
        return game;
    }


    /// <summary>
    /// Counts occurrences through Split: text present twice gives three pieces, so 2.
    /// </summary>
    static int Count(string screen, string text) { return screen.Split(text).Length - 1; }

    [Fact]
    public void RoleInfoTabShowsThePlayer()
    {
        using (var game = OpenProfile())
        {
            game.See("RoleInfo/labName: label \"tester\"");
            string screen = game.See("RoleInfo/labLeftMoney: label \"100,000\"");
            Assert.Contains("RoleInfo/labLeftDiamond: label \"100\"", screen);
            Assert.Contains(Tab + "0: toggle on", screen);
            // Opening the profile sends a "5051 " request.
            Assert.Contains("5051 ", game.Log());
        }
    }

    [Fact]
    public void AchievementOfAnotherTypeIsTaken()
    {
        using (var game = OpenProfile())
        {
            game.Do("click " + Tab + "1");
            game.See("AchieveTypeItem_2/labTypeName");
            // the profile button again, with the window open, refreshes the tab in place
            game.Do("click UIRoot/TopBarUI/btnRoleRecord");
            game.Run(0.5f);
            // After the refresh the type 2 item appears exactly once.
            Assert.Equal(1, Count(game.Screen(), "AchieveTypeItem_2/labTypeName"));
            game.Do("click UIRoot/RoleMainUI/Achievement/gridType/AchieveTypeItem_2/togBackground");
            game.See("AchieveInfoItem201/spStateBG1/btnGetAward");
            game.Do("click UIRoot/RoleMainUI/Achievement/gridInfo/AchieveInfoItem201/spStateBG1/btnGetAward");
            string screen = game.See("AchieveInfoItem201/spStateBG2/TitleHaveGet");
            Assert.DoesNotContain("AchieveInfoItem201/spStateBG1", screen);
            // The award raises gold from 100,000 to 101,000 and diamonds from 100 to 101.
            Assert.Equal(101000UL, game.Get("AppPool.MData.Gold1"));
            Assert.Equal(101UL, game.Get("AppPool.MData.Gold2"));
            // [\s\S]* spans lines, so the "5302 " request with type 2 must be logged before the
            // "5303 " request with aid 201.
            Assert.Matches("5302 .*\"type\":2[\\s\\S]*5303 .*\"aid\":201", game.Log());
        }
    }

    [Fact]
    public void RankingShowsThisContestAndAsksForTheLastOne()
    {
        using (var game = new GameRun())
        {
            game.Login();
            // With the integral set, the test account is shown in the ranking and in the list at
            // rank 1.
            game.Server.Account("tester").Integral = 4321UL;
            game.Do("click UIRoot/TopBarUI/btnRank");
            game.See("Ranking/ranking30/labName: label \"tester\"");
            string screen = game.See("Ranking/currPlayRanking/labRank: label \"1\"");
            Assert.Contains("Ranking/listGrid/ThemeActRankingItem/labName: label \"tester\"", screen);
            // The other ranking type shows "---" for the name and sends a "5052 " request with
            // type 2.
            game.Do("click UIRoot/RoleMainUI/Ranking/toogleType1");
            game.See("Ranking/ranking30/labName: label \"---\"");
            Assert.Contains("5052 {\"roleName\":\"tester\",\"roleId\":10001,\"type\":2}", game.Log());
        }
    }

    [Fact]
    public void MailAwardIsTakenOnce()
    {
        using (var game = OpenProfile("UIRoot/LobbyUI/btnMail"))
        {
            game.See("Mail/mailListGrid/MailItem00_1");
            game.Do("click UIRoot/TopBarUI/btnRoleRecord");
            game.Run(0.5f);
            // After a refresh the mail list holds the mail once.
            Assert.Equal(1, Count(game.Screen(), "MailItem00_1/labName"));
            game.Do("click UIRoot/RoleMainUI/Mail/mailListGrid/MailItem00_1/togBackground");
            game.See("Mail/labMailContent: label \"Welcome! A gift to start with.\"");
            game.See("Mail/btnGetAward: button \"" + game.Lang("Comm_Button_ClickGet") + "\"\n");
            game.Do("click UIRoot/RoleMainUI/Mail/btnGetAward");
            // After taking the award the button stays but is disabled. Gold rises by 5,000 and
            // diamonds by 5.
            game.See("Mail/btnGetAward: button \"" + game.Lang("Comm_Button_ClickGet") + "\" (disabled)");
            Assert.Equal(105000UL, game.Get("AppPool.MData.Gold1"));
            Assert.Equal(105UL, game.Get("AppPool.MData.Gold2"));
        }
    }

    [Fact]
    public void ExchangeCodeIsCheckedAndRedeemed()
    {
        using (var game = OpenProfile("UIRoot/TopBarUI/btnSystem"))
        {
            const string key = "UIRoot/RoleMainUI/SystemSet/";
            game.See("SystemSet/labGameId: label \"10001\"");
            game.Do("click " + key + "btnCdKey");
            // The code field is checked in this order: empty, unknown code, valid code, then the
            // same code again.
            game.See("MsgBoxUI/labContent: label \"" + game.Lang("CdKey_Error_Null") + "\"");
            game.Do("type " + key + "inputCdKey NOSUCH");
            game.Do("click " + key + "btnCdKey");
            game.See(game.Lang("CdKey_Error_NotExist"));
            game.Do("type " + key + "inputCdKey GIFT2026");
            game.Do("click " + key + "btnCdKey");
            game.See(game.Lang("CdKey_Succeed"));
            game.Do("click " + key + "btnCdKey");
            game.See(game.Lang("CkKey_Error_NotRepeat"));
        }
    }

    [Fact]
    public void SystemSettingsSoundContactAndLogOut()
    {
        using (var game = OpenProfile("UIRoot/TopBarUI/btnSystem"))
        {
            const string key = "UIRoot/RoleMainUI/SystemSet/";
            game.See("SystemSet/toggleAudio: toggle on");
            // Turning audio off writes false to CacheData.Data.OnAudio.
            game.Do("click " + key + "toggleAudio");
            Assert.Equal(false, game.Get("CacheData.Data.OnAudio"));
            game.Do("click " + key + "btnContactUs");
            game.See("ContactUsUI/labTel: label \"000-000\"");
            game.Do("click UIRoot/ContactUsUI/btnClose");
            // Exiting asks for confirmation, then loads the GameLogin scene, where the login
            // button shows again.
            game.Do("click " + key + "btnExitGame");
            game.See(game.Lang("System_ReturnLogin"));
            game.Do("click UIRoot/ConfirmUI/btnOk");
            Assert.True(game.Until(() => (string)game.Get("UnityEngine.Application.loadedLevelName") == "GameLogin"));
            game.See("LoginUI/btnOpenLogin");
        }
    }
}
