/*
 * Checks each wheel by spinning it through the UI and comparing what the client holds, read with
 * Get, with the test server's account for the player. Message codes in the log are checked where
 * their presence or order matters. Tests log in first and open a wheel from the top bar, a theme
 * or the lobby, and some set WheelDataPool slots or spin counts directly.
 */
using System;
using Xunit;

// The money wheel (with buying a spin and sharing luck), the diamond wheel and the free wheel.
public class WheelTests
{

    [Fact]
    public void MoneyWheelSpinPaysAndABoughtSpinStaysUnpaid()
    {
        using (var game = new GameRun())
        {
            game.Login();
            game.Do("click UIRoot/TopBarUI/btnWheel");
            game.See("WheelUI/labAwardList7: label");
            game.See("WheelUI/labLeftNum: label \"1\"");
            game.Do("click UIRoot/WheelUI/btnSpin");
            game.See("WheelUI/labLeftNum: label \"0\"", 10);
            // The newline right after "button" requires the button's line to end there, so
            // anything written after it fails the match.
            game.See("WheelUI/btnSpin: button\n");
            ulong gold = (ulong)game.Get("AppPool.MData.Gold1");
            Assert.True(gold > 100000UL);
            Assert.Equal(game.Server.Account("tester").Gold1, gold);
            // The screen must show the gold less 100000 in N0 format under the current culture;
            // for example, 250000 gold shows as "150,000" with comma grouping.
            Assert.Contains("label \"" + (gold - 100000UL).ToString("N0") + "\"", game.Screen());
            game.Do("click UIRoot/WheelUI/btnSpin");
            game.See("WheelUI/goBuy/TitleBuyCost");
            game.Do("click UIRoot/WheelUI/goBuy/btnBuy");
            game.Run(2);
            // Buying must leave both the client's LeftNum and the server's MoneyWheels at 0.
            Assert.Equal(0, game.Get("WheelDataPool.LeftNum"));
            Assert.Equal(0, game.Server.Account("tester").MoneyWheels);
            game.Do("click UIRoot/WheelUI/goBuy/btnCloleBuy");
            Assert.DoesNotContain("WheelUI/goBuy/", game.Screen());
        }
    }

    [Fact]
    public void APrizeOffTheWheelStillEndsTheSpin()
    {
        using (var game = new GameRun())
        {
            game.Login();
            game.Do("click UIRoot/TopBarUI/btnWheel");
            game.See("WheelUI/labAwardList7: label");
            // none of the slots shown holds what the server pays
            ulong[] slots = (ulong[])game.Get("WheelDataPool.RandonAward");
            for (int i = 0; i < slots.Length; i++) slots[i] = 1;
            game.Do("click UIRoot/WheelUI/btnSpin");
            game.See("WheelUI/labLeftNum: label \"0\"", 10);
            game.Do("click UIRoot/WheelUI/btnClose");
            // Half a second after the close, no WheelUI entry may remain on screen.
            game.Run(0.5f);
            Assert.DoesNotContain("WheelUI/", game.Screen());

            game.OpenTheme(1);
            game.See("ThemeUI/btnMaxSpin");
            game.Do("click UIRoot/OneThemeUI/DiamondWheel");
            game.See("DiamondWheelUI/labAwardList7: label");
            slots = (ulong[])game.Get("WheelDataPool.diamondRandonAward");
            // Every diamond slot is set to 7, so none of them holds what the server pays.
            for (int i = 0; i < slots.Length; i++) slots[i] = 7;
            game.Do("click UIRoot/DiamondWheelUI/btnSpin");
            // One spin must bring the count down to 99 and leave the spin button usable.
            game.See("DiamondWheelUI/labLeftNum: label \"99\"", 10);
            game.See("DiamondWheelUI/btnSpin: button\n");
            // The diamonds held by the client must match the server even though the prize was on
            // none of the slots.
            Assert.Equal(game.Server.Account("tester").Gold2, game.Get("AppPool.MData.Gold2"));
        }
    }

    [Fact]
    public void WorshipShowsTheTopPlayerAndSharesLuckOnlyInItsHours()
    {
        using (var game = new GameRun())
        {
            game.Login();
            game.Server.Register("ann", "x", "ann@example.com").Integral = 900UL;
            game.Server.Register("bob", "x", "bob@example.com").Integral = 800UL;
            game.Server.Account("tester").Integral = 700UL;
            game.Do("click UIRoot/TopBarUI/btnWheel");
            // The top three take turns by the hour: the third from 12:00, the second from 17:00, else the first.
            int hour = DateTime.Now.Hour;
            // For example, at 14:00 this expects tester, at 18:00 bob, and at 21:00 or 09:00 ann,
            // since from 21:00 the first takes over again.
            string shown = hour >= 12 && hour < 17 ? "tester" : hour >= 17 && hour < 21 ? "bob" : "ann";
            game.See("WheelUI/worship/labName: label \"" + shown + "\"");
            game.Do("click UIRoot/WheelUI/worship/btnWorship");
            game.Run(2);
            // Luck is shared only in the first hour of each turn, 12, 17 or 21, where a 5032 must
            // be logged and the gold must match the server.
            if (hour == 12 || hour == 17 || hour == 21)
            {
                game.See(game.Lang("WheelWorship_Title_CanGet"));
                Assert.Contains("5032 ", game.Log());
                Assert.Equal(game.Server.Account("tester").Gold1, game.Get("AppPool.MData.Gold1"));
            }
            else
            {
                game.See(game.Lang("WheelWorship_Title_NotTime"));
                Assert.DoesNotContain("5032 ", game.Log());
            }
        }
    }

    [Fact]
    public void DiamondWheelSpinsOnceAndAHundredTimes()
    {
        using (var game = new GameRun())
        {
            game.Login();
            // One more spin than the x100 takes, told the way a payment tells it (6007).
            var player = game.Server.Account("tester");
            player.DiamondWheels = 101;
            game.Server.Push(6007, new { user = game.Server.User(player) }, player);
            // Waits until the pushed count reaches the client's zslNum before the wheel is opened.
            Assert.True(game.Until(() => (int)game.Get("WheelDataPool.zslNum") == 101));
            game.OpenTheme(1);
            game.See("ThemeUI/btnMaxSpin");
            game.Do("click UIRoot/OneThemeUI/DiamondWheel");
            game.See("DiamondWheelUI/labLeftNum: label \"101\"");
            game.See("DiamondWheelUI/labAwardList7: label");
            game.Do("click UIRoot/DiamondWheelUI/btnSpinMore");
            string screen = game.See("goMoreSpinList/labMoreAllTotal", 10);
            ulong diamonds = (ulong)game.Get("AppPool.MData.Gold2");
            Assert.Equal(game.Server.Account("tester").Gold2, diamonds);
            // The total uses the language format filled with the diamonds less 100; for example,
            // 5,000 diamonds held gives 4,900.
            Assert.Contains(string.Format(game.Lang("WheelDiamon_Title_TotalAward"), diamonds - 100), screen);
            Assert.Contains("listMoreAward/row7/labCount", screen);
            // 101 spins less the 100 taken leave 1.
            Assert.Contains("DiamondWheelUI/labLeftNum: label \"1\"", screen);
            game.Do("click UIRoot/DiamondWheelUI/goMoreSpinList/btnCloseMoreList");
            game.Do("click UIRoot/DiamondWheelUI/btnSpin");
            game.See("DiamondWheelUI/labLeftNum: label \"0\"", 10);
            game.See("DiamondWheelUI/btnSpin: button\n");
            Assert.Equal(game.Server.Account("tester").Gold2, game.Get("AppPool.MData.Gold2"));
            game.Do("click UIRoot/DiamondWheelUI/btnSpin");
            // With no spins left, the wheel shows the out-of-spins error instead of spinning.
            game.See(game.Lang("Wheel_Error_NotNum"));
            // [\s\S]* crosses line breaks, so the log must hold a 5028, later a 5030 whose data
            // has count 100, and after that a 5029.
            Assert.Matches("5028 [\\s\\S]*5030 .*\"count\":100[\\s\\S]*5029 ", game.Log());
        }
    }

    [Fact]
    public void FreeWheelSpinLandsOnThePrize()
    {
        using (var game = new GameRun())
        {
            // past the new-player guide, which the lobby shows first, a player with a free spin sees the free wheel open
            game.Login(p => p.LeadProgress = 5UL);
            game.See("FreeWheelUI/goWhele/slot7/labAward");
            game.See("FreeWheelUI/labLeftNum: label \"1\"");
            game.Do("click UIRoot/FreeWheelUI/btnSpin");
            game.See("FreeWheelUI/labLeftNum: label \"0\"", 10);
            Assert.Equal(game.Server.Account("tester").Gold1, game.Get("AppPool.MData.Gold1"));
            Assert.Equal(game.Server.Account("tester").Gold2, game.Get("AppPool.MData.Gold2"));
            // Both currencies must match the server, and a 5034 must appear in the log.
            Assert.Contains("5034 ", game.Log());
            game.Do("click UIRoot/FreeWheelUI/btnSpin");
            // A second spin with none left must show the out-of-spins error.
            game.See(game.Lang("Wheel_Error_NotNum"));
        }
    }
}
