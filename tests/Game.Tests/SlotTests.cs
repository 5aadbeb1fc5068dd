/*
 * Tests the slot screen against a logged-in game and the test server. Reels queues the grid of
 * each coming spin with the server's reels command before the spin click, one call per spin, in
 * the order the spins use them. Results are checked in the screen dump, in the client data pools
 * and in the server log by request number: 5002 when a theme is entered, 5008 for each spin, and
 * others per game. Enter opens a theme from the lobby at its starting stake. The contest tests log
 * in and open theme 4 themselves.
 */
using System;
using System.Linq;
using Xunit;
using static GameRunExtras;

// The slot screen (theme): stake and lines, spins on the server's grid, wins, free spins, the after-spin games.
public class SlotTests
{
    /// <summary>
    /// Lobby theme tiles; a tile name such as ThemeItem1 is appended.
    /// </summary>
    const string Tiles = "UIRoot/LobbyUI/gridthemePage/themePageItem(Clone)/gridTheme/";
    const string Spin = "click UIRoot/OneThemeUI/btnSpin";
    // Reels row by row (3 x 5): the middle row (line 1) holds five S01, nothing else pays.
    static readonly int[] LineOneWin = { 2, 3, 4, 5, 6, 1, 1, 1, 1, 1, 3, 4, 5, 6, 7 };
    /// <summary>
    /// The middle row 7, 8, 1, 2, 3 forms no run, and the tests use this grid where a spin must pay
    /// nothing, such as free spins whose gold stays unchanged.
    /// </summary>
    static readonly int[] NoWin = { 2, 3, 4, 5, 6, 7, 8, 1, 2, 3, 4, 5, 6, 7, 8 };
    // Three bonus symbols on line 1: the after-spin game of the theme starts.
    static readonly int[] ThreeBonus = { 2, 3, 4, 5, 6, 10, 10, 10, 7, 8, 3, 4, 5, 6, 7 };

    // Logs in and enters the theme by its lobby tile (level 1: 9 lines at the lowest stake, 100).
    static GameRun Enter(int theme)
    {
        // Waiting for the total label makes sure the theme screen is up before any stake or spin
        // click.
        var game = new GameRun();
        game.Login();
        game.OpenTheme(theme);
        game.See("UIRoot/ThemeUI/lblTotalAmount");
        return game;
    }

    /// <summary>
    /// Uses Unity's activeInHierarchy, so a line box counts as shown only if it and every parent
    /// are active.
    /// </summary>
    static bool Active(GameRun game, string path) { return game.Find(path).activeInHierarchy; }

    /// <summary>
    /// The server-side coin balance of the account, compared with the client's AppPool.MData.Gold1
    /// after payouts.
    /// </summary>
    static ulong ServerGold(GameRun game) { return game.Server.Account("tester").Gold1; }

    // The next spin's grid, by the operator's command.
    static void Reels(GameRun game, int[] grid) { game.Command("reels " + string.Join(" ", grid)); }

    [Fact]
    public void EnteringAThemeShowsItsStakeAndLines()
    {
        using (var game = Enter(1))
        {
            // Level 1 starts at 9 lines × 100 = 900 with the stake-down button disabled, and
            // entering sends 5002 with point 1 and area 0.
            string screen = game.See("UIRoot/ThemeUI/lblBetting: label \"100\"");
            Assert.Contains("UIRoot/ThemeUI/lblLineNumber: label \"9\"", screen);
            Assert.Contains("UIRoot/ThemeUI/lblTotalAmount: label \"900\"", screen);
            Assert.Contains("UIRoot/ThemeUI/btnBettingSub: button (disabled)", screen);
            Assert.Contains("5002 {\"roleName\":\"tester\",\"roleId\":10001,\"point\":1,\"area\":0}", (string[])game.Server.Log.ToArray());
        }
    }

    [Fact]
    public void StakeAndLinesChangeWithinTheLevelCap()
    {
        using (var game = Enter(1))
        {
            // One stake step takes 100 to 200, so 9 × 200 = 1,800. The next step would pass the
            // 1,800 cap, so the notice shows and the stake stays at 200.
            game.Do("click UIRoot/ThemeUI/btnBettingAdd");
            game.See("UIRoot/ThemeUI/lblTotalAmount: label \"1,800\"");
            game.Do("click UIRoot/ThemeUI/btnBettingAdd");
            string screen = game.See(Shown(string.Format(game.Lang("Theme_OpenMoneyLimit"), 1800)));
            Assert.Contains("UIRoot/ThemeUI/lblBetting: label \"200\"", screen);
            // Adding a line past 9 wraps to 1, so the total is 200 and only line box 01 is active.
            game.Do("click UIRoot/ThemeUI/btnLineAdd");
            screen = game.See("UIRoot/ThemeUI/lblLineNumber: label \"1\"");
            Assert.Contains("UIRoot/ThemeUI/lblTotalAmount: label \"200\"", screen);
            Assert.True(Active(game, "UIRoot/OneThemeUI/tsLineBox/01") && !Active(game, "UIRoot/OneThemeUI/tsLineBox/02"));
            // the max-line spin climbs to the cap: 3 lines of 500, one notice for the fourth
            game.Run(3.5f);
            game.Do("click UIRoot/ThemeUI/btnBettingAdd");
            // With one line, a total of 500 means the stake step from 200 went to 500.
            game.See("UIRoot/ThemeUI/lblTotalAmount: label \"500\"");
            game.Do("click UIRoot/ThemeUI/btnMaxSpin");
            screen = game.See("UIRoot/ThemeUI/lblLineNumber: label \"3\"");
            // Splitting on the notice text gives one more piece than matches, so Length - 1 = 1
            // means the notice occurs exactly once.
            Assert.Equal(1, screen.Split(Shown(string.Format(game.Lang("Theme_OpenMoneyLimit"), 1800))).Length - 1);
        }
    }

    [Fact]
    public void SpinStopsOnTheServersGridShowsTheWinLineAndPays()
    {
        using (var game = Enter(1))
        {
            Reels(game, LineOneWin);
            game.Do(Spin);
            // The max-line button is disabled while the reels run and is enabled again once the
            // win has shown.
            Assert.Contains("UIRoot/ThemeUI/btnMaxSpin: button (disabled)", game.Screen());
            string screen = game.See("UIRoot/WinEffectUI/goNormalWinEff/labNormalWinEff: label \"2,000\"");
            Assert.Contains("UIRoot/ThemeUI/lblWinMoney: label \"2,000\"", screen);
            Assert.Contains("5008 {\"roleName\":\"tester\",\"roleId\":10001,\"line\":9,\"bet\":100}", (string[])game.Server.Log.ToArray());
            // dicEchoSymbol is indexed by cell in row order, so cells 5 to 9 are the middle row of
            // S01 and cell 0 holds the grid's 2 as S02.
            dynamic tiles = game.Get("ThemeDataPool.dicEchoSymbol");
            for (int cell = 5; cell < 10; cell++) Assert.Equal("S01", tiles[cell].symbolType.ToString());
            Assert.Equal("S02", tiles[0].symbolType.ToString());
            game.Run(0.5f);
            Assert.True(Active(game, "UIRoot/OneThemeUI/tsLineBox/01"));
            // 100,000 − 900 + 2,000 = 101,100, and the client balance must equal the server's.
            Assert.Equal(100000UL - 900 + 2000, (ulong)game.Get("AppPool.MData.Gold1"));
            Assert.Equal(ServerGold(game), (ulong)game.Get("AppPool.MData.Gold1"));
            Assert.Contains("UIRoot/ThemeUI/btnMaxSpin: button", game.Screen());
            Assert.DoesNotContain("UIRoot/ThemeUI/btnMaxSpin: button (disabled)", game.Screen());
        }
    }

    [Fact]
    public void MaxLineSpinRaisesTheLinesToNine()
    {
        using (var game = Enter(1))
        {
            game.Do("click UIRoot/ThemeUI/btnLineSub");
            game.See("UIRoot/ThemeUI/lblLineNumber: label \"8\"");
            Reels(game, NoWin);
            game.Do("click UIRoot/ThemeUI/btnMaxSpin");
            game.See("UIRoot/ThemeUI/lblLineNumber: label \"9\"");
            Assert.True(game.Until(() => game.Sent(5008) == 1));
            Assert.Contains("\"line\":9", ((string[])game.Server.Log.ToArray()).Last(l => l.StartsWith("5008")));
        }
    }

    [Fact]
    public void AutoSpinRunsUntilStopped()
    {
        using (var game = Enter(1))
        {
            // Five grids cover the spins that run before the stop click; once auto-spin starts,
            // the button shows the stop text with 19.
            for (int i = 0; i < 5; i++) Reels(game, NoWin);
            game.Do("click UIRoot/ThemeUI/btnAtuoRoll");
            game.See(Shown(string.Format(game.Lang("Theme_StopNum"), 19)));
            Assert.True(game.Until(() => game.Sent(5008) >= 3, 30));
            game.Do("click UIRoot/ThemeUI/btnAtuoRoll");
            // After stopping, 8 s lets a spin already under way finish. The 5008 count must then
            // hold for 5 more seconds, and the button is back to the turn text with 20.
            game.Run(8);
            int spins = game.Sent(5008);
            game.Run(5);
            Assert.Equal(spins, game.Sent(5008));
            Assert.Contains(Shown(string.Format(game.Lang("Theme_TurnNum"), 20)), game.Screen());
        }
    }

    [Fact]
    public void ThreeScattersGiveFreeSpinsThatCostNothing()
    {
        using (var game = Enter(1))
        {
            // Symbol 11 sits in cells 0, 4 and 12, three scatters that award 5 free spins, which
            // the five NoWin grids then feed.
            Reels(game, new[] { 11, 3, 4, 5, 11, 7, 8, 1, 2, 3, 4, 5, 11, 7, 8 });
            for (int i = 0; i < 5; i++) Reels(game, NoWin);
            game.Do(Spin);
            game.See("UIRoot/OneThemeUI/goFreeNotice/lblFreeNotice: label \"5\"");
            // Gold is read after the paid spin took its stake. One paid spin plus five free spins
            // make six 5008s without changing either balance, and 6 more seconds bring no seventh.
            ulong gold = (ulong)game.Get("AppPool.MData.Gold1");
            Assert.True(game.Until(() => game.Sent(5008) == 6, 60));
            game.Run(6);
            Assert.Equal(6, game.Sent(5008));
            Assert.Equal(gold, (ulong)game.Get("AppPool.MData.Gold1"));
            Assert.Equal(gold, ServerGold(game));
        }
    }

    [Fact]
    public void ThrownOutBeforeTheFreeSpinsStartStopsThem()
    {
        using (var game = Enter(1))
        {
            // No grids follow the scatter grid, and the kick arrives while the free-spin notice is
            // still up.
            Reels(game, new[] { 11, 3, 4, 5, 11, 7, 8, 1, 2, 3, 4, 5, 11, 7, 8 });
            game.Do(Spin);
            game.See("UIRoot/OneThemeUI/goFreeNotice/lblFreeNotice: label \"5\"");
            string console = Console(() =>
            {
                game.Command("kick tester");
                game.See(game.Lang("System_Error_LineKill"));
                game.Do("click UIRoot/OffLineUI/btnOk");
                game.See("LoginUI/btnOpenLogin");
                game.Run(4);
            });
            // Only the scatter spin reached the server, and the console text captured during the
            // logout must hold no Exception.
            Assert.Equal(1, game.Sent(5008));
            Assert.DoesNotContain("Exception", console);
        }
    }

    [Fact]
    public void ASpinErrorShowsItsCodeAndTheNextSpinStillRuns()
    {
        using (var game = Enter(1))
        {
            // A MaxBet of 50, below the 100 stake, makes the server refuse the spin, and the
            // client shows the returned code with 5008. After the limit is restored, the next spin
            // is sent and pays normally, making two 5008s in all.
            game.Server.MaxBet = 50;
            game.Do(Spin);
            game.See(string.Format(game.Lang("Error_Code"), 5008, 102));
            game.Server.MaxBet = 100000;
            Reels(game, LineOneWin);
            game.Do(Spin);
            Assert.True(game.Until(() => game.Sent(5008) == 2));
            game.See("UIRoot/ThemeUI/lblWinMoney: label \"2,000\"");
            Assert.Equal(ServerGold(game), (ulong)game.Get("AppPool.MData.Gold1"));
        }
    }

    [Fact]
    public void ASpinShortOfGoldOffersThePiggyBankThenTheShop()
    {
        using (var game = Enter(1))
        {
            ((dynamic)game.Get("AppPool.MData")).Gold1 = 500UL;
            // Only the client balance is lowered to 500, below the 900 stake, so no 5008 is sent.
            // The first refusal offers the piggy bank, and the second, 3 s later, shows the
            // no-money text.
            game.Do(Spin);
            game.See(game.Lang("PiggyBanke_Title_NoMoneyTip"));
            game.Run(3);
            game.Do(Spin);
            game.See(game.Lang("Theme_NoMoney"));
            Assert.Equal(0, game.Sent(5008));
        }
    }

    [Fact]
    public void ARequestTimeOutGoesOffLineAndBackToLoginWithoutTheLateResult()
    {
        using (var game = Enter(1))
        {
            Reels(game, LineOneWin);
            game.Do(Spin);
            // The timeout is dispatched right after the spin click, so the win from the queued
            // grid must never reach the win label, even 6 s later.
            game.Call("AppPool", "Dispatch", "HTTP_REQUEST_TIMEOUT", new object[0]);
            game.See("OffLineUI/labContent: label \"" + game.Lang("System_Error_LineTimeOut"));
            game.Run(6);
            Assert.Contains("UIRoot/ThemeUI/lblWinMoney: label \"0\"", game.Screen());
            game.Do("click UIRoot/OffLineUI/btnOk");
            game.See("LoginUI/btnOpenLogin");
            // Signing in again after the off-line dialog shows the session can start over.
            game.SignIn("tester", "secret");
        }
    }

    [Fact]
    public void BigAndJackpotWinsShowTheWinDialogUntilClosed()
    {
        using (var game = Enter(1))
        {
            Reels(game, new[] { 2, 3, 4, 5, 6, 3, 3, 3, 3, 3, 3, 4, 5, 6, 7 });
            game.Do(Spin);
            string screen = game.See("UIRoot/WinEffectUI/goWinEff/labWinEffMoney: label \"6,000\"");
            Assert.Contains("goWinEff/btnGrid/btnWinEffectAgain", screen);
            game.Run(3);
            Assert.Contains("UIRoot/ThemeUI/btnMaxSpin: button (disabled)", game.Screen());
            game.Do("click UIRoot/WinEffectUI/goWinEff/btnGrid/btnWinEffClose");
            game.Run(1);
            Assert.DoesNotContain("UIRoot/ThemeUI/btnMaxSpin: button (disabled)", game.Screen());
            Assert.DoesNotContain("labWinEffMoney", game.Screen());

            // Five of symbol 9 pay the jackpot, read from betOtherInfo.prizeTotal once it passes
            // 40,000; this dialog has no again button.
            Reels(game, new[] { 2, 3, 4, 5, 6, 9, 9, 9, 9, 9, 3, 4, 5, 6, 7 });
            game.Do(Spin);
            Assert.True(game.Until(() => (ulong)game.Get("ThemeDataPool.betOtherInfo.prizeTotal") > 40000));
            ulong jackpot = (ulong)game.Get("ThemeDataPool.betOtherInfo.prizeTotal");
            screen = game.See("UIRoot/WinEffectUI/goWinEff/labWinEffMoney: label \"" + jackpot.ToString("N0") + "\"");
            Assert.DoesNotContain("btnWinEffectAgain", screen);
        }
    }

    [Fact]
    public void DoubleOrNothingEndsWithTheSameGoldAsTheServer()
    {
        using (var game = Enter(1))
        {
            Reels(game, LineOneWin);
            game.Do(Spin);
            game.See("UIRoot/ThemeUI/lblWinMoney: label \"2,000\"");
            game.Run(0.5f);
            // The double-or-nothing screen starts from the 2,000 win and offers 4,000.
            game.Do("click UIRoot/ThemeUI/btnBetAgain");
            string screen = game.See("UIRoot/PatBigSmallUI/get/lblGetMoney: label \"4,000\"");
            Assert.Contains("UIRoot/PatBigSmallUI/curr/lblCurrMoney: label \"2,000\"", screen);
            game.Do("click UIRoot/PatBigSmallUI/leftBox");
            // && binds tighter than ||, so this waits either for one 5010 with the server
            // account's Stake back at 0 or for an enabled collect button; only the second case
            // collects with a 5012.
            Assert.True(game.Until(() => game.Sent(5010) == 1 && (ulong)game.Server.Account("tester").Stake == 0 || game.Screen().Contains("PatBigSmallUI/btnGetMoney: button\n")));
            game.Run(0.5f);
            if (game.Screen().Contains("UIRoot/PatBigSmallUI/btnGetMoney: button\n"))
            {
                game.Do("click UIRoot/PatBigSmallUI/btnGetMoney");
                Assert.True(game.Until(() => game.Sent(5012) == 1));
            }
            // Either way the screen closes within 10 s and the client balance equals the server's.
            Assert.True(game.Until(() => !game.Screen().Contains("PatBigSmallUI"), 10));
            Assert.Equal(ServerGold(game), (ulong)game.Get("AppPool.MData.Gold1"));
        }
    }

    [Fact]
    public void CardPickGamePaysTheStakeTimesThePickedMultiples()
    {
        // Three bonus symbols start theme 5's card-pick game with one 5015, and collecting before
        // any pick shows the error for 3 picks left.
        using (var game = Enter(5))
        {
            Reels(game, ThreeBonus);
            game.Do(Spin);
            game.See("UIRoot/SmallGameUI/gameBody/labAutoOpen", 30);
            Assert.Equal(1, game.Sent(5015));
            game.Do("click UIRoot/SmallGameUI/gameBody/btnGetMoney");
            game.See(string.Format(game.Lang("SmallGame_Error_HasNum"), 3));
            // The three cards are flipped 0.6 s apart before collecting.
            for (int i = 0; i < 3; i++)
            {
                game.Do("click UIRoot/SmallGameUI/gameBody/gridList/guessIcon(Clone)/CloseState");
                game.Run(0.6f);
            }
            ulong before = ServerGold(game);
            // two taps on collect in one frame
            object collect = game.Find("UIRoot/SmallGameUI/gameBody/btnGetMoney");
            game.Call("NGUIHost", "Click", collect);
            game.Call("NGUIHost", "Click", collect);
            string screen = game.See("UIRoot/SmallGameUI/goEndInfo/labMutl");
            // The multiple is the server's gain over the 900 stake: a gain of 5,400 gives X6 and
            // 900 × 6 = 5,400 shown as the money got, asserted between 3 and 12.
            ulong sum = (ServerGold(game) - before) / 900;
            Assert.InRange(sum, 3UL, 12UL);
            Assert.Contains("goEndInfo/labMutl: label \"X" + sum + "\"", screen);
            Assert.Contains("goEndInfo/labBetMoney: label \"900\"", screen);
            Assert.Contains("goEndInfo/labGetMoney: label \"" + (900 * sum).ToString("N0") + "\"", screen);
            Assert.Equal(ServerGold(game), (ulong)game.Get("AppPool.MData.Gold1"));
            // the award is asked for once, and the screen leaves by itself
            game.Run(7);
            Assert.Equal(1, game.Sent(5016));
            Assert.DoesNotContain("SmallGameUI", game.Screen());
            Assert.DoesNotContain("UIRoot/ThemeUI/btnMaxSpin: button (disabled)", game.Screen());
        }
    }

    [Fact]
    public void BonusGameStartsAndItsScoreShowsOnTheResultScreen()
    {
        using (var game = Enter(1))
        {
            // Theme 1's bonus game replaces the slot screen. EndGame(105) ends it with 105%,
            // paying 900 × 105 / 100 = 945.
            Reels(game, ThreeBonus);
            game.Do(Spin);
            Assert.True(game.Until(() => game.Screen().Contains("gamea(Clone)"), 30));
            Assert.DoesNotContain("UIRoot/ThemeUI", game.Screen());
            ulong before = ServerGold(game);
            ((dynamic)game.Get("BonusGame_Mgr.Instance")).EndGame(105);
            string screen = game.See("UIRoot/SmallGameClosingUI/labMutl: label \"105%\"");
            Assert.Contains("UIRoot/SmallGameClosingUI/labGetMoney: label \"945\"", screen);
            Assert.DoesNotContain("gamea(Clone)", screen);
            Assert.True(game.Until(() => game.Sent(5016) == 1));
            // Waits for the server gain of 945 and for the client balance to catch up with it.
            Assert.True(game.Until(() => ServerGold(game) == before + 945 && ServerGold(game) == (ulong)game.Get("AppPool.MData.Gold1")));
            game.Run(7);
            Assert.DoesNotContain("SmallGameClosingUI", game.Screen());
            Assert.DoesNotContain("UIRoot/ThemeUI/btnMaxSpin: button (disabled)", game.Screen());
        }
    }

    [Fact]
    public void JackpotPoolPushUpdatesTheThemeTiles()
    {
        using (var game = new GameRun())
        {
            game.Login();
            // Push 6002 sets theme 2's pool to 7,654,321, which the tile shows in thousands as
            // 7,654K.
            game.Server.Push(6002, new { max = new { point = 2, prize = 7654321UL }, list = new[] { new { point = 2, prize = 7654321UL } } });
            Assert.True(game.Until(() => (ulong)game.Call("LotteryDataPool", "GetPrizeByThemeId", 2) == 7654321UL));
            game.See(Tiles + "ThemeItem2/goLineMoney/labLineMoney: label \"7,654K\"");
        }
    }

    [Fact]
    public void RulesPagesTurnAndClose()
    {
        using (var game = Enter(1))
        {
            game.Do("click UIRoot/ThemeUI/btnLadbrokes");
            game.See("UIRoot/RuleExplainUI/scrollView/pageGrild/page2/TitleRuleSC: label \"" + game.Lang("Rule_Title_RuleSC") + "\"");
            // UICenterOnChild's centeredObject names the page in view after each arrow click:
            // btnLeft centers page3 and btnRight then page1.
            dynamic center = game.Find("UIRoot/RuleExplainUI/scrollView").GetComponent(game.Type("UICenterOnChild"));
            game.Do("click UIRoot/RuleExplainUI/btnLeft");
            Assert.Equal("page3", (string)center.centeredObject.name);
            game.Do("click UIRoot/RuleExplainUI/btnRight");
            Assert.Equal("page1", (string)center.centeredObject.name);
            game.Do("click UIRoot/RuleExplainUI/btnReturn");
            game.Run(0.5f);
            Assert.DoesNotContain("RuleExplainUI", game.Screen());
        }
    }

    [Fact]
    public void ReturnLeavesTheSlotScreenForTheLobby()
    {
        using (var game = Enter(1))
        {
            // Going back also clears ThemeDataPool.TotalAmount to 0.
            game.Do("click UIRoot/TopBarUI/btnReturn");
            string screen = game.See(Tiles + "ThemeItem1/btnOpenTheme");
            Assert.DoesNotContain("UIRoot/ThemeUI", screen);
            Assert.DoesNotContain("OneThemeUI", screen);
            Assert.Equal(0UL, (ulong)game.Get("ThemeDataPool.TotalAmount"));
        }
    }

    [Fact]
    public void ThemeSkinsDownloadOneAtATime()
    {
        using (var game = new GameRun())
        {
            game.Login();
            // Each poll samples the loading id and appends it only when it differs from the last
            // recorded one; -1 means nothing is loading.
            var loading = new System.Collections.Generic.List<int>();
            Assert.True(game.Until(() =>
            {
                int id = (int)game.Get("ThemeSkinDataPool._currLoadingId");
                if (id != -1 && (loading.Count == 0 || loading.Last() != id)) loading.Add(id);
                return new[] { "Themes/Theme1", "Themes/Theme2", "UI/MaryGame/MaryGameUI", "Themes/Theme4", "Themes/Theme5", "Themes/Theme7", "Themes/Theme9", "Themes/Theme10", "Themes/Theme11" }
                    .All(p => (bool)game.Call("LoadAsset", "IsCached", p));
            }));
            // The list equals its sorted, de-duplicated copy only if the ids strictly rise, so 1,
            // 2, 4 passes and 1, 2, 1 fails. Theme6 is never fetched.
            Assert.Equal(loading.OrderBy(i => i).Distinct(), loading);
            Assert.False((bool)game.Call("LoadAsset", "IsCached", "Themes/Theme6"));
            Assert.Equal(-1, (int)game.Get("ThemeSkinDataPool._currLoadingId"));
        }
    }

    [Fact]
    public void AFailedSkinDownloadLeavesTheTileToOpen()
    {
        using (var game = new GameRun())
        {
            game.See("LoginUI/btnOpenLogin");
            // Registering first lets the login be typed by hand, which leaves time to switch the
            // asset address while skins download.
            game.Server.Register("tester", (string)game.Call("CommonFunc", "MD5Encrypt", "secret"), "tester@example.com");
            game.Do("click UIRoot/LoginUI/btnOpenLogin");
            game.Do("type UIRoot/LoginUI/goLoginView/inputAccount tester");
            game.Do("type UIRoot/LoginUI/goLoginView/inputPwd secret");
            game.Do("click UIRoot/LoginUI/goLoginView/btnLogin");
            // the asset server can't be reached once the first skin is in
            var url = game.Type("LoadAsset").GetField("_assetUrl", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            Assert.True(game.Until(() => (bool)game.Call("LoadAsset", "IsCached", "Themes/Theme1"), 30));
            // The served address is kept for restoring, and after the switch the loader must go
            // idle (-1) without caching Theme11.
            object served = url.GetValue(null);
            url.SetValue(null, "http://127.0.0.1:1/");
            Assert.True(game.Until(() => (int)game.Get("ThemeSkinDataPool._currLoadingId") == -1));
            Assert.False((bool)game.Call("LoadAsset", "IsCached", "Themes/Theme11"));
            url.SetValue(null, served);
            game.Run(0.5f);
            // With the address restored and the skin still uncached, tile 11 must still open the
            // theme.
            game.Do("click " + Tiles + "ThemeItem11/btnOpenTheme");
            game.See("UIRoot/ThemeUI/lblTotalAmount");
        }
    }

    // The server's schedule: a contest on theme 4 running for about an hour, the next one on theme 5.
    const string Contest = "UIRoot/LobbyUI/btnThemeActivity";

    [Fact]
    public void ContestScheduleDrivesTheLobbyTimerAndMovesOnWhenAContestEnds()
    {
        using (var game = new GameRun())
        {
            game.Login();
            // After login the schedule has theme 4 first and theme 5 next, and the lobby timer
            // shows under an hour (00:5x).
            Assert.Equal(4, (int)game.Get("ThemeActivityDataPool.FirstThemeData.point"));
            Assert.Equal(5, (int)game.Get("ThemeActivityDataPool.NextThemeData.point"));
            game.See(Contest + "/goThemeActivityHave/labThemeActivityTiem: label \"00:5");
            int now = (int)game.Get("AppPool.ServerUTCTime");
            // Push 6005 replaces the schedule: theme 4 now ends 2 s from now and theme 5 starts
            // 100 s from now.
            game.Server.Push(6005, new { list = new[] {
                new { type = 1, point = 4, stime = now - 60, etime = now + 2, activityImage = "" },
                new { type = 1, point = 5, stime = now + 100, etime = now + 200, activityImage = "" } } });
            Assert.True(game.Until(() => (int)game.Get("ThemeActivityDataPool.NextThemeData.point") == 5 && (int)game.Get("ThemeActivityDataPool.FirstThemeData.etime") == now + 2));
            // After 4 s theme 4 has ended, so theme 5 moves first and the timer counts to its
            // start: about 100 − 4 = 96 s, shown as 00:01:…
            game.Run(4);
            Assert.Equal(5, (int)game.Get("ThemeActivityDataPool.FirstThemeData.point"));
            game.See(Contest + "/goThemeActivityHave/labThemeActivityTiem: label \"00:01:");
        }
    }

    [Fact]
    public void ActivityScreenShowsTheContestAndItsList()
    {
        using (var game = new GameRun())
        {
            game.Login();
            game.Do("click " + Contest);
            // The screen names theme 4 as the current contest, shows it in progress with its
            // challenge button enabled, and the more list holds two contests, each with a
            // challenge button.
            string screen = game.See("UIRoot/ThemeActivityUI/goMain/labCurrTheme: label \"" + game.Call("ThemeDataPool", "GetThemeName", 4) + "\"");
            Assert.Contains("UIRoot/ThemeActivityUI/goMain/btnChallenge: button\n", screen);
            Assert.Contains("UIRoot/ThemeActivityUI/goMain/labCurrTime: label \"" + game.Lang("Comm_Title_InProgress"), screen);
            game.Do("click UIRoot/ThemeActivityUI/goMain/btnMore");
            screen = game.See("UIRoot/ThemeActivityUI/goMore/scrollView/listGrid/activityItem(Clone)");
            Assert.Equal(2, screen.Split('\n').Count(l => l.Contains("activityItem(Clone)/btnChallenge: button")));
            game.Do("click UIRoot/ThemeActivityUI/btnClose");
            game.Run(0.5f);
            Assert.DoesNotContain("ThemeActivityUI", game.Screen());
        }
    }

    [Fact]
    public void ChallengeZonePickEntersTheContestThemeWithTheZoneStakes()
    {
        using (var game = new GameRun())
        {
            game.Login();
            // Opening contest theme 4 sends one 5050 and shows the zone picker, where zone 2
            // offers up to 200,000.
            game.OpenTheme(4);
            string screen = game.See("UIRoot/ThemeActivityChallengeUI/zone2/labMaxAward: label \"200,000\"");
            Assert.Equal(1, game.Sent(5050));
            // Zone 2 sets the stake to 500, so 9 × 500 = 4,500, and its 5002 carries point 4 and
            // area 2.
            game.Do("click UIRoot/ThemeActivityChallengeUI/zone2/btnChallenge");
            screen = game.See("UIRoot/ThemeUI/lblTotalAmount: label \"4,500\"");
            Assert.Contains("UIRoot/ThemeUI/lblBetting: label \"500\"", screen);
            Assert.Contains("5002 {\"roleName\":\"tester\",\"roleId\":10001,\"point\":4,\"area\":2}", (string[])game.Server.Log.ToArray());
        }
    }

    [Fact]
    public void RankPanelAndAwardTableOfTheContestTheme()
    {
        using (var game = new GameRun())
        {
            game.Login();
            game.OpenTheme(4);
            game.See("UIRoot/ThemeActivityChallengeUI/zone1/btnChallenge");
            game.Do("click UIRoot/ThemeActivityChallengeUI/zone1/btnChallenge");
            game.See("UIRoot/ThemeUI/lblTotalAmount");
            Reels(game, LineOneWin);
            game.Do(Spin);
            // One winning spin in zone 1 and 6 s of play put the account at rank 1 in the list
            // loaded by 5053, and the award table lists three zones.
            game.Run(6);
            game.Do("click UIRoot/ThemeActivityRankUI/btnLookRank");
            Assert.True(game.Until(() => game.Sent(5053) == 1));
            string screen = game.See("UIRoot/ThemeActivityRankUI/leftContent/listGrid/activityRandItem(Clone)/labRank: label \"1\"");
            Assert.Contains("activityRandItem(Clone)/labScore: label", screen);
            game.Do("click UIRoot/ThemeActivityRankUI/btnLookAward");
            screen = game.See("UIRoot/ThemeActivityAwardUI/listGrid/activityRandItem(Clone)/labZoneName");
            Assert.Equal(3, screen.Split('\n').Count(l => l.Contains("activityRandItem(Clone)/labZoneName")));
            Assert.Contains("UIRoot/ThemeActivityAwardUI/labMyRank: label \"1\"", screen);
        }
    }
}
