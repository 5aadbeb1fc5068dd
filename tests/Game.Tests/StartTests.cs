/*
 * Drives the game end to end through a GameRun harness and its test server. Each test starts a
 * run, looks for screen text with See, acts through Do, Call or server commands, and checks the
 * loaded level, the server log, the host's Quit flag and URLs, and values read back by name with
 * Get. Runs are disposed by using blocks, except in the language test, which stops its host by
 * hand so a second run can open the same data path. Where the outcome matters, the tests wait with
 * Until and assert its bool result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsTheLoginScreenAfterTheVersionCheck()
    {
        using (var game = new GameRun())
        {
            game.See("LoginUI/btnOpenLogin");
            Assert.Equal("GameLogin", game.Get("UnityEngine.Application.loadedLevelName"));
            var log = string.Join(",", game.Server.Log);
            // The pattern is anchored at the start, so the first entry must be 1003; 1001 and then
            // 5005 must follow in that order, and other entries may sit between them because .*
            // also matches commas.
            Assert.Matches("^1003 .*,1001 .*,5005 ", log);
            Assert.DoesNotContain("labLoading", game.Screen());
        }
    }

    [Fact]
    public void VersionAnswersOfferTheUpdateOrCloseTheGame()
    {
        // Each VersionMode gets its own fresh run, set through the before hook so the server holds
        // it before the game starts.
        using (var game = new GameRun(before: g => g.Server.VersionMode = "optional"))
        {
            game.See(game.Lang("Res_Version_Update"));
            game.Do("click UIRoot/ConfirmUI/btnCancel");
            game.See("LoginUI/btnOpenLogin");
        }
        using (var game = new GameRun(before: g => g.Server.VersionMode = "force"))
        {
            game.See(game.Lang("Res_Version_EnforceUpdate"));
            game.Do("click UIRoot/ConfirmUI/btnOk");
            // Until returns whether the condition came true, so asserting it turns a wait that
            // never succeeds into a failure.
            Assert.True(game.Until(() => game.Host.Quit));
            // The first URL the host opened must end with /update.
            Assert.EndsWith("/update", (string)game.Host.OpenedUrls[0]);
        }
        using (var game = new GameRun(before: g => g.Server.VersionMode = "closed"))
        {
            game.See((string)game.Server.ClosedDescription);
            game.Do("click UIRoot/ConfirmUI/btnOk");
            Assert.True(game.Until(() => game.Host.Quit));
            // Confirming the closed notice must quit without going on to the login screen.
            Assert.DoesNotContain("LoginUI", game.Screen());
        }
    }

    [Fact]
    public void ChosenLanguageChangesTheTextsAndIsKept()
    {
        // Not wrapped in using, so the run's DataPath stays usable after Stop for the second run
        // below.
        var game = new GameRun();
        string tw = game.See("LoginUI/btnOpenLogin");
        Assert.Contains(game.Lang("Login_Enter"), tw);
        game.Do("type UIRoot/__LangChoose/listLang English");
        // The texts change some time after the choice, so the test waits until the login label's
        // text differs from the default one before reading the English text.
        game.Until(() => game.Lang("Login_Enter") != "登入");
        string english = game.Lang("Login_Enter");
        Assert.NotEqual("登入", english);
        game.See("btnOpenLogin/Label: label \"" + english + "\"");
        game.Host.Stop();
        // A second run on the first run's DataPath checks that the choice was saved: the label and
        // the listLang popup must both show English without choosing again.
        using (var again = new GameRun(game.DataPath))
        {
            again.See("btnOpenLogin/Label: label \"" + english + "\"");
            Assert.Contains("listLang: popup \"English\"", again.Screen());
        }
    }

    [Fact]
    public void LoadingScreenShowsTheVersionCheckAndTheDeviceIdAfterThreeTaps()
    {
        using (var game = new GameRun(before: g => g.Server.VersionMode = "optional"))
        {
            game.See("SceneResLoadUI/InfoLabel: label \"" + game.Lang("Res_Version") + "\"");
            // Three clicks on the info label bring up the field, which must hold the value the
            // game's own CommonFunc.GetMacAddress returns.
            for (int i = 0; i < 3; i++) game.Do("click UIRoot/SceneResLoadUI/InfoLabel");
            game.See("gui: TextField: " + game.Call("CommonFunc", "GetMacAddress"));
        }
    }

    [Fact]
    public void ASceneFromTheAssetServerLoadsByItsPath()
    {
        using (var game = new GameRun())
        {
            game.See("LoginUI/btnOpenLogin");
            ((dynamic)game.Get("AppPool.CurrentLevel")).GotoScene("minigame/gameb", (dynamic)Enum.Parse(game.Type("LoadType"), "AssetBundle"));
            // The second argument is the failure message, so a failure prints the screen.
            Assert.True(game.Until(() => (string)game.Get("UnityEngine.Application.loadedLevelName") == "gameb"), game.Screen());
        }
        // with the asset server gone the download's error shows and the scene stays
        using (var game = new GameRun())
        {
            game.See("LoginUI/btnOpenLogin");
            // Stopping the test server after login makes the bundle download fail.
            game.Server.Stop();
            ((dynamic)game.Get("AppPool.CurrentLevel")).GotoScene("minigame/gameb", (dynamic)Enum.Parse(game.Type("LoadType"), "AssetBundle"));
            game.See("DownloadErrorMsgBoxUI/lblInfoLabel");
            Assert.Equal("GameLogin", (string)game.Get("UnityEngine.Application.loadedLevelName"));
        }
    }

    [Fact]
    public void FailedDownloadOffersToTryAgain()
    {
        using (var game = new GameRun())
        {
            game.See("LoginUI/btnOpenLogin");
            game.Server.Stop();
            game.Do("click UIRoot/LoginUI/btnOpenReg");
            game.See("DownloadMsgBoxUI/lblInfoLabel: label \"" + game.Lang("Res_LoadError"));
            // Starts a new server on the same port and bundles root by reflection and stores it in
            // the host's Server field, so the retry below can reach it.
            game.Type("PlayerHost").GetField("Server").SetValue(game.Host, game.Type("GameServer.Server").GetMethod("Start").Invoke(null, new object[] { game.Server.Port, game.Server.BundlesRoot }));
            game.Do("click UIRoot/DownloadMsgBoxUI/btnTryListener");
            game.See("LoginUI/btnOpenReg");
            game.Do("click UIRoot/LoginUI/btnOpenReg");
            game.See("RegisterUI/btnConfirm");
        }
        // on a carrier-data network nothing is fetched until the prompt's OK
        using (var game = new GameRun(before: g => g.Type("UnityEngine.Application").GetField("internetReachability").SetValue(null, Enum.ToObject(g.Type("UnityEngine.NetworkReachability"), 1))))
        {
            game.See("DownloadPromptUI/lblInfoLabel");
            // Three seconds with no answer to the prompt must leave the login screen unshown and
            // its asset uncached.
            game.Run(3);
            Assert.DoesNotContain("LoginUI", game.Screen());
            Assert.False((bool)game.Call("LoadAsset", "IsCached", "UI/Login/LoginUI"));
            game.Do("click UIRoot/DownloadPromptUI/btnOkListener");
            game.See("LoginUI/btnOpenLogin");
        }
    }

    [Fact]
    public void HeartbeatEveryThirtySecondsAndAtOnceAfterAPause()
    {
        using (var game = new GameRun())
        {
            game.Login();
            // Messages with code 6008 sent during login are the baseline.
            int beats = game.Sent(6008);
            game.Run(61);
            // Sixty-one seconds at one beat every thirty must add at least two.
            Assert.True(game.Until(() => game.Sent(6008) >= beats + 2), "beats " + game.Sent(6008));
            // A new baseline is taken before the pauses, and the final check counts from it.
            beats = game.Sent(6008);
            // focus and resume told with nothing lost before them, as the player tells them at its start
            game.Call("UnityEngine.UnityHost", "Focus", true);
            game.Call("UnityEngine.UnityHost", "Pause", false);
            // Audio must be back on after the resume.
            Assert.True((bool)game.Get("AudioHelper._isOn"));
            // a second in the background moves the game's clock on by it
            int serverTime = (int)game.Get("AppPool.ServerUTCTime");
            game.Call("UnityEngine.UnityHost", "Pause", true);
            System.Threading.Thread.Sleep(1000);
            game.Call("UnityEngine.UnityHost", "Pause", false);
            Assert.True((int)game.Get("AppPool.ServerUTCTime") >= serverTime + 1);
            // Two pauses have now ended since the baseline, the manual one and the pause 1 action,
            // and the beat count must reach exactly two more.
            game.Do("pause 1");
            Assert.True(game.Until(() => game.Sent(6008) == beats + 2));
            Assert.True((bool)game.Get("AudioHelper._isOn"));
        }
    }

    [Fact]
    public void KickBanAndMaintenanceShowTheOffLineDialog()
    {
        using (var game = new GameRun())
        {
            game.Login();
            game.Command("kick tester");
            game.See(game.Lang("System_Error_LineKill"));
            game.Do("click UIRoot/OffLineUI/btnOk");
            game.See("LoginUI/btnOpenLogin");
            // Signing in again gives the ban a live session to act on.
            game.SignIn("tester", "secret");
            game.Command("ban tester");
            game.See(game.Lang("System_BanAccount"));
            game.Do("click UIRoot/OffLineUI/btnOk");
            // Unlike the kick, confirming a ban quits the game.
            Assert.True(game.Until(() => game.Host.Quit));
        }
        using (var game = new GameRun())
        {
            game.Login();
            game.Command("maintenance");
            game.See(game.Lang("System_VersionUpdate"));
            // The maintenance notice quits on its own after 11 seconds, with no click.
            game.Run(11);
            Assert.True(game.Until(() => game.Host.Quit));
        }
    }

    [Fact]
    public void LostConnectionOrLoginElsewhereReturnsToLogin()
    {
        using (var game = new GameRun())
        {
            game.Login();
            // A pushed 6006 with status 2 must bring up the same dialog text as a kick.
            game.Server.Push(6006, new { status = 2 }, game.Server.Account("tester"));
            game.See(game.Lang("System_Error_LineKill"));
            game.Do("click UIRoot/OffLineUI/btnOk");
            game.See("LoginUI/btnOpenLogin");
        }
        using (var game = new GameRun())
        {
            game.Login();
            game.Server.Drop(game.Server.Account("tester"));
            game.See(game.Lang("System_Error_LineClose"));
            // After the dropped connection's notice, 11 seconds without a click must lead back to
            // the login level.
            game.Run(11);
            game.See("LoginUI/btnOpenLogin");
            Assert.Equal("GameLogin", game.Get("UnityEngine.Application.loadedLevelName"));
        }
    }

    [Fact]
    public void DebugKeysAskToQuitAndShowTheGuide()
    {
        using (var game = new GameRun())
        {
            game.Login();
            game.Do("key Escape");
            game.See(game.Lang("System_ExitGame"));
            game.Do("click UIRoot/ConfirmUI/btnCancel");
            // Typing D B G turns on Debuger.IsScreen, and F B M must not quit the game.
            game.Do("key D B G");
            Assert.True((bool)game.Get("Debuger.IsScreen"));
            game.Do("key F B M");
            Assert.False(game.Host.Quit);
        }
    }
}
