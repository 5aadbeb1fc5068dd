/*
 * Tests the login scene. Account login is checked for empty fields, a wrong password and
 * remembering the account into a second GameRun that shares the first one's DataPath. Facebook
 * login, registration checks and the config load after login are also covered. Level reads the
 * loaded scene name by reflection, and logins are awaited with a 30 wait and the screen as the
 * failure message.
 */
using System.Linq;
using Xunit;

public class LoginTests
{
    static string Level(GameRun game) { return (string)game.Get("UnityEngine.Application.loadedLevelName"); }

    [Fact]
    public void AccountLoginChecksFieldsAndPasswordAndRemembersTheAccount()
    {
        // Not in a using block because the host is stopped by hand before a second run opens on
        // the same DataPath to read what this one saved.
        var game = new GameRun();
        game.See("LoginUI/btnOpenLogin");
        // The server account stores the digest made by the client's own MD5Encrypt, so it matches
        // what a login sends.
        game.Server.Register("amy", (string)game.Call("CommonFunc", "MD5Encrypt", "pw1"), "amy@example.com");
        game.Do("click UIRoot/LoginUI/btnOpenLogin");
        // Both fields empty gives Login_AccPwdNull in the message box.
        game.Do("click UIRoot/LoginUI/goLoginView/btnLogin");
        game.See("MsgBoxUI/labContent: label \"" + game.Lang("Login_AccPwdNull") + "\"");
        game.Do("type UIRoot/LoginUI/goLoginView/inputAccount amy");
        game.Do("type UIRoot/LoginUI/goLoginView/inputPwd wrong");
        // A wrong password shows Login_NamePwdError and no logging-in indicator.
        game.Do("click UIRoot/LoginUI/goLoginView/btnLogin");
        game.See(game.Lang("Login_NamePwdError"));
        Assert.DoesNotContain("goLogining", game.Screen());
        game.Do("type UIRoot/LoginUI/goLoginView/inputPwd pw1");
        // Remember is switched on before the successful login, so the account is saved.
        game.Do("click UIRoot/LoginUI/goLoginView/rememberAccount");
        game.Do("click UIRoot/LoginUI/goLoginView/btnLogin");
        Assert.True(game.Until(() => Level(game) == "Lobby", 30), game.Screen());
        game.Host.Stop();
        using (var again = new GameRun(game.DataPath))
        {
            again.See("LoginUI/btnOpenLogin");
            again.Do("click UIRoot/LoginUI/btnOpenLogin");
            // The second run prefills the account and a password field of "md5:" plus the digest,
            // with the remember toggle on.
            string screen = again.See("inputAccount: input \"amy\"");
            string digest = (string)again.Call("CommonFunc", "MD5Encrypt", "pw1");
            Assert.Contains("inputPwd: input \"md5:" + digest + "\"", screen);
            Assert.Contains("rememberAccount: toggle on", screen);
            // the saved data holds the digest that the login sends, not the password, and logs in
            Assert.DoesNotContain("pw1", System.IO.File.ReadAllText(System.IO.Path.Combine(game.DataPath, "PlayerPrefs.json")));
            // with "remember" turned off the remembered digest still logs in, and the account is no longer saved
            again.Server.Register("amy", digest, "amy@example.com");
            // This click turns remember off. After the login, the prefs file no longer contains
            // the account name.
            again.Do("click UIRoot/LoginUI/goLoginView/rememberAccount");
            again.Do("click UIRoot/LoginUI/goLoginView/btnLogin");
            Assert.True(again.Until(() => Level(again) == "Lobby", 30), again.Screen());
            Assert.DoesNotContain("amy", System.IO.File.ReadAllText(System.IO.Path.Combine(game.DataPath, "PlayerPrefs.json")));
        }
    }

    [Fact]
    public void FacebookLoginUsesTheSignInUserAndNickName()
    {
        using (var game = new GameRun())
        {
            // Facebook login gives the role name "Player" on the client and on the server account
            // "100001".
            game.LoginFacebook();
            Assert.Equal("Player", game.Get("AppPool.GData.RoleName"));
            Assert.Equal("Player", (string)game.Server.Account("100001").RoleName);
        }
    }

    [Fact]
    public void RegisterChecksItsFieldsThenOpensTheLogin()
    {
        using (var game = new GameRun())
        {
            game.See("LoginUI/btnOpenReg");
            game.Do("click UIRoot/LoginUI/btnOpenReg");
            game.See("RegisterUI/btnConfirm");
            // The dataChecked box is clicked first, before the field checks are tried in turn:
            // mismatched passwords, then a malformed email.
            game.Do("click UIRoot/RegisterUI/dataChecked");
            game.Do("type UIRoot/RegisterUI/inputAccount bob");
            game.Do("type UIRoot/RegisterUI/inputPwd pw1");
            game.Do("type UIRoot/RegisterUI/inputPwdAgain pw2");
            game.Do("click UIRoot/RegisterUI/btnConfirm");
            game.See(game.Lang("Login_Reg_PwdAgain"));
            game.Do("type UIRoot/RegisterUI/inputPwdAgain pw1");
            game.Do("type UIRoot/RegisterUI/inputEmail bad");
            game.Do("click UIRoot/RegisterUI/btnConfirm");
            game.See(game.Lang("Shop_CheckEmail"));
            game.Do("type UIRoot/RegisterUI/inputEmail bob@example.com");
            game.Do("click UIRoot/RegisterUI/btnConfirm");
            // A valid form leads to a confirm box, then back to the login view, and the server now
            // has the account.
            game.See("ConfirmUI/btnOk");
            game.Do("click UIRoot/ConfirmUI/btnOk");
            game.See("goLoginView/inputAccount");
            Assert.NotNull(game.Server.Account("bob"));
            game.Do("click UIRoot/LoginUI/btnOpenReg");
            game.Do("click UIRoot/RegisterUI/dataChecked");
            game.Do("type UIRoot/RegisterUI/inputAccount bob");
            game.Do("type UIRoot/RegisterUI/inputPwd pw1");
            game.Do("type UIRoot/RegisterUI/inputPwdAgain pw1");
            game.Do("type UIRoot/RegisterUI/inputEmail bob@example.com");
            // Registering the same name again gives Login_Reg_SameName.
            game.Do("click UIRoot/RegisterUI/btnConfirm");
            game.See(game.Lang("Login_Reg_SameName"));
        }
    }

    [Fact]
    public void AfterLoginTheConfigTablesLoadAndTheLobbyOpens()
    {
        using (var game = new GameRun())
        {
            game.Login();
            // After login leftCreateNum is 0.
            Assert.Equal(0, game.Get("ConfigDataPool.leftCreateNum"));
            // Finds the parameterless static Select method on ConfigDataPool, closes it over
            // ThemeConfig, and requires a non-empty theme table.
            var themes = (System.Collections.ICollection)game.Type("ConfigDataPool").GetMethods().First(m => m.Name == "Select" && m.GetParameters().Length == 0)
                .MakeGenericMethod(game.Type("ThemeConfig")).Invoke(null, null);
            Assert.True(themes.Count > 0);
            Assert.Contains("LobbyUI/", game.Screen());
        }
    }
}
