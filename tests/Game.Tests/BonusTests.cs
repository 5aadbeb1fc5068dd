/*
 * Drives the bonus mini-games and the Mary slot theme through a GameRun, reaching every game type
 * by name through reflection and dynamic. Mini-games are loaded as prefabs from the asset server,
 * started on BonusGame_Mgr, and then played frame by frame. Play calls a per-frame move callback
 * and then runs 0.1 s of frames, until the game reports a score to the list that StartMiniGame
 * registers. The Mary tests sign in, set the account and the queued spin results on the server
 * (NextMary), and then click through the screen. They count the 7002 and 7003 requests in the
 * server log and check the on-screen labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

public class BonusTests
{
    // Loads minigame/<name> from the asset server and starts it as the slot screen does; returns the score box.
    static List<int> StartMiniGame(GameRun game, string name, int bonusSymbols, bool audio = true)
    {
        // Waiting for the login button ensures the boot scenes are up before the asset request;
        // the request only completes as frames run.
        game.See("LoginUI/btnOpenLogin");
        object asset = Activator.CreateInstance(game.Type("AssetObject"), "minigame/" + name, name, null, null, true);
        FieldInfo field = asset.GetType().GetField("asset");
        // The request is polled through its public asset field, with Until running frames for up
        // to 20 s; a still-null asset fails the test with the bundle name.
        Assert.True(game.Until(() => field.GetValue(asset) != null), "no minigame/" + name);
        // The loaded prefab is cloned through the static Instantiate(Object), found by reflection
        // because the type lives in the run's own load context; the clone is what later click
        // paths name as "<name>(Clone)".
        game.Type("UnityEngine.Object").GetMethod("Instantiate", new[] { game.Type("UnityEngine.Object") }).Invoke(null, new[] { field.GetValue(asset) });
        // The manager singleton is read after instantiation and started with the bonus symbol
        // count, the game name and the audio flag.
        dynamic mgr = game.Get("BonusGame_Mgr.Instance");
        mgr.StartGame(bonusSymbols, name, audio);
        List<int> scores = new List<int>();
        // Every reported score is appended, so the callers' Assert.Single also catches a game that
        // reports twice.
        mgr.AddEndGameEvent(new Action<int>(scores.Add));
        return scores;
    }

    static dynamic Find(GameRun game, string name) { return game.Call("UnityEngine.GameObject", "Find", name); }

    // Puts one finger on the screen over the world point (no point: lifts it).
    static void Touch(GameRun game, dynamic world)
    {
        // A null world point sends the bare touch command, which lifts the finger.
        if (world == null) { game.Do("touch"); return; }
        // Only x and y of the main camera's screen point are sent; the depth is dropped.
        dynamic screen = ((dynamic)game.Get("UnityEngine.Camera.main")).WorldToScreenPoint(world);
        game.Do("touch " + (float)screen.x + " " + (float)screen.y);
    }

    /// <summary>
    /// Casting the engine's array items to dynamic lets callers read transform and components
    /// without compile-time types.
    /// </summary>
    static dynamic[] Tagged(GameRun game, string tag) { return ((Array)game.Call("UnityEngine.GameObject", "FindGameObjectsWithTag", tag)).Cast<dynamic>().ToArray(); }

    // Plays until the game reports its score; each frame the player's move comes from play.
    static int Play(GameRun game, List<int> scores, Action play, float seconds = 60)
    {
        // Time is counted in game seconds: the default 60 s allows at most about 600 passes of 0.1
        // s, and the loop stops on the first reported score.
        for (float t = 0; t < seconds && scores.Count == 0; t += 0.1f)
        {
            play();
            game.Run(0.1f);
        }
        // Fails both when time ran out with no score and when more than one score came in.
        Assert.Single(scores);
        return scores[0];
    }

    [Fact]
    public void FruitSlicerScoresTheSlicedFruit()
    {
        using (var game = new GameRun())
        {
            List<int> scores = StartMiniGame(game, "gamea", 3);
            // The countdown label reaching "3" within 5 s shows the game has started.
            game.See("Label_Countdown: label \"3\"", 5);
            int score = Play(game, scores, () =>
            {
                // Fruits at or below y = -4 are skipped; the first remaining one in tag-search
                // order is touched, and with none the finger is lifted.
                dynamic fruit = Tagged(game, "Fruit").FirstOrDefault(f => f.transform.position.y > -4);
                Touch(game, fruit == null ? null : fruit.transform.position);
            });
            Assert.True(score > 100, "score " + score);
            // The end label must show exactly the reported number followed by a percent sign.
            game.See("Label_Score: label \"" + score + "%\"");
        }
    }

    [Fact]
    public void DessertCatcherScoresTheCaughtDesserts()
    {
        using (var game = new GameRun())
        {
            List<int> scores = StartMiniGame(game, "gameb", 4);
            int score = Play(game, scores, () =>
            {
                // A caught bomb ends the game: chase the dessert that lands first with no bomb in its column, else lift the finger.
                dynamic[] bombs = Tagged(game, "Enemy");
                // Sorts by estimated seconds until a dessert reaches y = -4: at y = 2 falling at 3
                // units/s it gets (2 + 4) / 3 = 2 s. Math.Max floors the fall speed at 0.1, so a
                // still or rising dessert gets a large key instead of a division by zero or a
                // negative time. The filter then drops any dessert within 1.6 units of a bomb's x.
                dynamic dessert = Tagged(game, "Fruit").OrderBy(f => ((float)f.transform.position.y + 4) / Math.Max(0.1f, -(float)f.GetComponent(game.Type("UnityEngine.Rigidbody")).velocity.y))
                    .FirstOrDefault(f => bombs.All(b => Math.Abs((float)b.transform.position.x - (float)f.transform.position.x) > 1.6f));
                // The finger goes to the dessert's x on the y = -4 line rather than onto the
                // dessert itself.
                Touch(game, dessert == null ? null : Activator.CreateInstance(game.Type("UnityEngine.Vector3"), (float)dessert.transform.position.x, -4f, 0f));
            });
            Assert.True(score > 100, "score " + score);
            // The game ends either by time or by lives, so the expected end label is chosen from
            // the Lives left on the dessert game manager.
            bool alive = (int)game.Get("BonusGame_Dessert_GameManager.Instance.Lives") > 0;
            game.See("label_GameOver_Center: label \"" + (alive ? "Time's UP" : "Game Over") + "\"");
        }
    }

    /// <summary>
    /// Reads the UISprite name of the object that GameObject.Find returns for the name.
    /// </summary>
    static string Sprite(GameRun game, string name) { return ((dynamic)Find(game, name)).GetComponent(game.Type("UISprite")).spriteName; }

    /// <summary>
    /// Reads whether the named object's BoxCollider is enabled, used as the sign that a button can
    /// be clicked.
    /// </summary>
    static bool ColliderOn(GameRun game, string name) { return ((dynamic)Find(game, name)).GetComponent(game.Type("UnityEngine.BoxCollider")).enabled; }

    [Fact]
    public void FeedTheAnimalScoresTheRightFood()
    {
        using (var game = new GameRun())
        {
            List<int> scores = StartMiniGame(game, "gamec", 3);
            string fed = null;
            int score = Play(game, scores, () =>
            {
                string animal = Sprite(game, "Sprite_Animal");
                // While the animal sprite has no name the round has not begun, so this frame does
                // nothing.
                if (string.IsNullOrEmpty(animal)) return;
                // For example, an animal sprite starting with "Dog" needs DogBone, one starting
                // with "Cat" needs FishBone, and any other name needs Carrot.
                string food = animal.StartsWith("Dog") ? "DogBone" : animal.StartsWith("Cat") ? "FishBone" : "Carrot";
                // If Button_1 does not show the food, Button_2 is clicked without being checked.
                string button = Sprite(game, "Button_1") == food ? "Button_1" : "Button_2";
                // fed holds both button sprites and the animal from the last click, so the same
                // round is never clicked twice; a disabled collider on the chosen button also
                // skips the frame.
                if (fed == Sprite(game, "Button_1") + Sprite(game, "Button_2") + animal || !ColliderOn(game, button)) return;
                fed = Sprite(game, "Button_1") + Sprite(game, "Button_2") + animal;
                game.Do("click gamec(Clone)/UI/" + button);
            });
            // The bar here is 120 or more, higher than the other games' "above 100".
            Assert.True(score >= 120, "score " + score);
            game.See("label_GameOver_Center: label \"Time's UP\"");
        }
    }

    [Fact]
    public void PickThreeOfTenEndsAfterThreePicks()
    {
        using (var game = new GameRun())
        {
            List<int> scores = StartMiniGame(game, "gameh", 5);
            // Six seconds of frames pass before any click; the clicks themselves run no frames
            // between them.
            game.Run(6);
            game.Do("click gameh(Clone)/UI/Sprite_2");
            // The repeated Sprite_2 click must not count as a pick: four clicks reach only three
            // distinct balls, and the score list stays empty until the fourth.
            game.Do("click gameh(Clone)/UI/Sprite_2");
            game.Do("click gameh(Clone)/UI/Sprite_7");
            Assert.Empty(scores);
            game.Do("click gameh(Clone)/UI/Sprite_10");
            Assert.Single(scores);
            Assert.InRange(scores[0], 325, 475); // 100 + three picks of 25 on the balls' scale, less 0, 25 or 50 each
            // The reported score must equal nScore on the game manager.
            Assert.Equal(scores[0], (int)game.Get("BonusGame_H_GameManager.Instance.nScore"));
            game.See("label_GameOver_Center: label \"Complete!\"");
        }
    }

    [Fact]
    public void BalloonsEndWhenThreeBallsAreTaken()
    {
        using (var game = new GameRun())
        {
            List<int> scores = StartMiniGame(game, "gameg", 3);
            game.Run(6);
            foreach (string ball in new[] { "Ball1", "Ball4", "Ball6" })
            {
                game.Do("click gameg(Clone)/Board/" + ball);
                // One second after each click the ball must be gone, so GameObject.Find returns
                // null.
                game.Run(1);
                Assert.Null(Find(game, ball));
            }
            // each pick's "+N%" label (a clone of Label_Add_Score) is what it added: 20 on the balls' scale, less 0, 25 or 50
            int[] shown = System.Text.RegularExpressions.Regex.Matches(game.Screen(), @"Label_Add_Score\(Clone\): label ""\+(-?\d+)%""").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
            // Exactly three added-score labels must be on screen, one per pick.
            Assert.Equal(3, shown.Length);
            Assert.All(shown, n => Assert.Contains(n, new[] { 100, 75, 50 }));
            // The single reported score is 100 plus what the labels show, for example 100 + 100 +
            // 75 + 50 = 325.
            Assert.Equal(new[] { 100 + shown.Sum() }, scores);
            game.See("label_GameOver_Center: label \"Complete!\"");
        }
    }

    [Fact]
    public void RepeatTheSequenceReportsWhenTheLivesRunOut()
    {
        using (var game = new GameRun())
        {
            List<int> scores = StartMiniGame(game, "gamee", 3);
            game.Run(6);
            dynamic panel = ((dynamic)Find(game, "TempletPanel")).transform;
            // The template panel's children, in child order, hold the sequence to repeat; each
            // sprite name is also the suffix of the button to press, so an answer of "1" means
            // Button_1.
            string[] answer = Enumerable.Range(0, (int)panel.childCount).Select(i => (string)panel.GetChild(i).GetComponent(game.Type("UISprite")).spriteName).ToArray();
            Assert.Equal(10, answer.Length);
            // The first two steps are answered correctly, half a second apart.
            for (int i = 0; i < 2; i++)
            {
                game.Do("click gamee(Clone)/UI/Button_" + answer[i]);
                game.Run(0.5f);
            }
            // The wrong button for step three is whichever of Button_1 and Button_2 the answer
            // does not name; any other answer value gets Button_1.
            string wrong = "Button_" + (answer[2] == "1" ? "2" : "1");
            for (int i = 0; i < 3; i++)
            {
                // Checked before each wrong click, so the score must come only after the third
                // miss.
                Assert.Empty(scores);
                game.Do("click gamee(Clone)/UI/" + wrong);
                game.Run(0.5f);
            }
            // Two right answers followed by three misses must end with exactly 140.
            Assert.Equal(new[] { 140 }, scores);
            game.See("label_GameOver_Center: label \"Game Over\"");
            // the play time runs out later and leaves the end as it was
            game.Run(25);
            game.See("label_GameOver_Center: label \"Game Over\"");
            Assert.Single(scores);
        }
    }

    [Fact]
    public void JumpThroughRingsScoresTheRingsPassed()
    {
        using (var game = new GameRun())
        {
            List<int> scores = StartMiniGame(game, "gamef", 3);
            int score = Play(game, scores, () =>
            {
                dynamic ring = Find(game, "Ring(Clone)");
                // Space is pressed only while the first ring clone found has x in (-3.5, -3]; with
                // no ring clone the frame passes.
                if (ring != null && (float)ring.transform.position.x > -3.5f && (float)ring.transform.position.x <= -3f) game.Do("key space");
            });
            Assert.True(score > 100, "score " + score);
            game.See("Label_Score: label \"" + score + "%\"");
        }
    }

    /// <summary>
    /// Gives the UISprite on a card's SpriteMain child, used both for the card to match and for the
    /// cards to pick.
    /// </summary>
    static dynamic Face(GameRun game, dynamic card) { return card.transform.Find("SpriteMain").GetComponent(game.Type("UISprite")); }

    [Fact]
    public void MemoryMatchCompletesWhenEveryPairIsFound()
    {
        using (var game = new GameRun())
        {
            List<int> scores = StartMiniGame(game, "gamed", 3);
            int score = Play(game, scores, () =>
            {
                // A CardAnswer whose face is showing and whose Cardshow is not open is the target;
                // with none there is nothing to do this frame.
                dynamic shown = Tagged(game, "CardAnswer").FirstOrDefault(c => (bool)Face(game, c).enabled && !(bool)c.GetComponent(game.Type("Cardshow")).bOpen);
                if (shown == null) return;
                // First throws if no Card shows the same face; the click goes to that card's
                // SpriteCard child, using the path that UnityHost.PathOf gives.
                dynamic pick = Tagged(game, "Card").First(c => (string)Face(game, c).spriteName == (string)Face(game, shown).spriteName);
                game.Do("click " + game.Call("UnityEngine.UnityHost", "PathOf", pick) + "/SpriteCard");
            });
            // Finding every pair must score exactly 500.
            Assert.Equal(500, score);
            game.See("label_GameOver_Center: label \"Complete!\"");
        }
    }

    /// <summary>
    /// Path prefix of the Mary screen for click commands.
    /// </summary>
    const string Mary = "UIRoot/MaryGameUI/";

    // Logs in, sets the account on the server and opens the Mary theme (id 3) from the lobby once its tile has
    // loaded; the odds of 7001 are on the bet buttons.
    static void OpenMary(GameRun game, Action<dynamic> prepare = null)
    {
        game.Login(prepare);
        game.OpenTheme(3, "UI/MaryGame/MaryGameUI");
        game.See("bet8/Symbol08/labWinVal: label \"50\"");
    }

    [Fact]
    public void MaryScreenClosedOrReopenedWhileLoadingOpensWhole()
    {
        using (var game = new GameRun())
        {
            game.Login();
            // Waits until the Mary asset is cached, so the opens and closes below run against a
            // loaded asset.
            Assert.True(game.Until(() => (bool)game.Call("LoadAsset", "IsCached", "UI/MaryGame/MaryGameUI")));
            object mary = Enum.Parse(game.Type("FrameID"), "MaryGame");
            // Opening and closing in the same frame must leave no Mary screen once a second of
            // frames has run.
            game.Call("UIFrameUtil", "Active", mary);
            game.Call("UIFrameUtil", "DeActive", mary);
            game.Run(1);
            Assert.DoesNotContain("MaryGameUI", game.Screen());
            // Open, close and open again in one frame must end with the screen open and its odds
            // filled in.
            game.Call("UIFrameUtil", "Active", mary);
            game.Call("UIFrameUtil", "DeActive", mary);
            game.Call("UIFrameUtil", "Active", mary);
            game.See("bet8/Symbol08/labWinVal: label \"50\"");
            game.Run(1);
            // Once settled there must be 24 roll symbol items and exactly one MaryGameUI object,
            // so the repeated opens built no second copy.
            Assert.Equal(24, (int)game.Get("MaryGameMgr.RollSymbolItems.Count"));
            Assert.Single(((System.Collections.IEnumerable)game.Call("UnityEngine.UnityHost", "AllObjects")).Cast<dynamic>(), o => (string)o.name == "MaryGameUI");
        }
    }

    [Fact]
    public void MarySpinBetsPerSymbolAndPaysTheServersPrize()
    {
        using (var game = new GameRun())
        {
            OpenMary(game);
            // Queues the server's result for the next spin.
            game.Server.NextMary.Enqueue(new[] { 9 });
            game.Do("click " + Mary + "BetSymbolList/bet0");
            // bet0 plus btnBetAdd gives the logged list [2,1,1,1,1,1,1,1,1] at bet 200, and (2 + 8
            // × 1) × 200 = 2,000 is the total shown.
            game.Do("click " + Mary + "btnBetAdd");
            game.See("labTotalBetMoney: label \"2,000\"");
            game.Do("click " + Mary + "btnAuto");
            game.See("labWinMoney: label \"800\"");
            // The 7002 spin request must carry the role name, role id, per-symbol list and bet as
            // JSON in exactly this field order.
            Assert.Contains("7002 {\"roleName\":\"tester\",\"roleId\":10001,\"list\":[2,1,1,1,1,1,1,1,1],\"bet\":200}", game.Server.Log);
            // The balance label and AppPool.MData.Gold1 must agree on 98,800 after the 800 win.
            game.See("TopBarUI/labMoney: label \"98,800\"");
            Assert.Equal(98800UL, game.Get("AppPool.MData.Gold1"));
        }
    }

    [Fact]
    public void MaryMaxBetSpinsNineOnEverySymbol()
    {
        using (var game = new GameRun())
        {
            OpenMary(game);
            game.Do("click " + Mary + "btnMaxBet");
            // Max bet must send a spin by itself, with no press of btnAuto.
            Assert.True(game.Until(() => game.Sent(7002) == 1));
            // Nine symbols at 9 each with bet 100 gives 81 × 100 = 8,100, the total shown next.
            Assert.Contains("\"list\":[9,9,9,9,9,9,9,9,9],\"bet\":100}", game.Server.Log[game.Server.Log.Count - 1]);
            game.See("labTotalBetMoney: label \"8,100\"");
        }
    }

    [Fact]
    public void MaryAutoSpinRunsUntilStopped()
    {
        using (var game = new GameRun())
        {
            OpenMary(game);
            // Four results are queued although three spins are awaited, which leaves a spare
            // result if a fourth spin starts before the stop click.
            for (int i = 0; i < 4; i++) game.Server.NextMary.Enqueue(new[] { 9 });
            // Holding btnAuto for 0.8 s and then releasing it starts auto spin, which the stop
            // title label then shows.
            game.Do("press " + Mary + "btnAuto");
            game.Run(0.8f);
            game.Do("release " + Mary + "btnAuto");
            game.See("btnStopTitle: label");
            Assert.True(game.Until(() => game.Sent(7002) == 3, 30), game.Screen());
            game.See("labAutoNum: label \"17\"");
            // A click while auto spin runs stops it: five more seconds must send no fourth spin,
            // and the button must return with no label after its name.
            game.Do("click " + Mary + "btnAuto");
            game.Run(5);
            Assert.Equal(3, game.Sent(7002));
            game.See("btnAuto: button\n");
        }
    }

    [Fact]
    public void MaryFullHeatGivesThreeFreeCrazySpins()
    {
        using (var game = new GameRun())
        {
            OpenMary(game);
            // Sets the account's heat on the server before the first spin.
            game.Server.Account("tester").Heat = 199;
            for (int i = 0; i < 5; i++) game.Server.NextMary.Enqueue(new[] { 9 });
            game.Do("click " + Mary + "btnAuto");
            // The crazy panel's buttons must appear within 20 s.
            game.See(Mary + "goCrazy/btnCZ0: button", 20);
            ulong gold = (ulong)game.Get("AppPool.MData.Gold1");
            // no Double Up between the free crazy spins
            bool doubleUp = false;
            // doubleUp is or-ed, so a Double Up button seen on any frame while heatFree is above
            // zero stays recorded. Until stops as soon as that happens or once four spins in all
            // have been sent; if neither comes within 60 s, the test fails with the screen.
            Assert.True(game.Until(() => (doubleUp |= (int)game.Get("MaryGameDataPool.heatFree") > 0 && game.Screen().Contains(Mary + "btnBetAgain: button\n")) || game.Sent(7002) == 4, 60), game.Screen());
            Assert.False(doubleUp);
            // This wait's result is ignored; the next assert checks that the crazy panel has gone.
            game.Until(() => !game.Screen().Contains("goCrazy/"), 20);
            Assert.DoesNotContain("goCrazy/", game.Screen());
            // The free spins may pay, but they must not lower the balance taken before them.
            Assert.True((ulong)game.Get("AppPool.MData.Gold1") >= gold);
        }
    }

    [Fact]
    public void MaryCollectsTheCoinsWhenThePotIsFull()
    {
        using (var game = new GameRun())
        {
            // prepare runs between registering and signing in, so the player arrives with 30 spins
            // and a pot of 5,000 that the pool already reports as full.
            OpenMary(game, player => { player.MarySpins = 30; player.MaryPot = 5000UL; });
            Assert.True((bool)game.Get("MaryGameDataPool.isFull"));
            game.Do("click " + Mary + "goOutCoins");
            // Collecting must send exactly one 7003; the balance then shows 105,000 and the pot no
            // longer counts as full.
            Assert.True(game.Until(() => game.Sent(7003) == 1));
            game.See("TopBarUI/labMoney: label \"105,000\"");
            Assert.False((bool)game.Get("MaryGameDataPool.isFull"));
        }
    }

    [Fact]
    public void MaryWinOpensTheDoubleUpGuess()
    {
        using (var game = new GameRun())
        {
            OpenMary(game);
            game.Server.NextMary.Enqueue(new[] { 9 });
            game.Do("click " + Mary + "btnAuto");
            game.See("labWinMoney: label \"200\"");
            // The trailing "\n" requires the Double Up button with no label line after it;
            // clicking it must open PatBigSmallUI.
            game.See(Mary + "btnBetAgain: button\n");
            game.Do("click " + Mary + "btnBetAgain");
            game.See("PatBigSmallUI/");
        }
    }

    [Fact]
    public void MaryRulesShowTheOddsAndTurnPages()
    {
        using (var game = new GameRun())
        {
            OpenMary(game);
            game.Do("click " + Mary + "btnExplain");
            // The odds labels of page0 and page1 are both built at once, before any page turn.
            game.See("page0/odds10/labOdds: label \"200\"");
            game.See("page1/oddsCZ10/labOdds: label \"400\"");
            game.Do("click UIRoot/MaryGameExplainUI/btnRight");
            // btnRight centres page1 after the screen opens on page0.
            Assert.Equal("page1", (string)((dynamic)Find(game, "pageGrild")).GetComponent(game.Type("UICenterOnChild")).centeredObject.name);
            game.Do("click UIRoot/MaryGameExplainUI/btnLeft");
            // From page1, two btnLeft presses pass page0 and land on page3, so going left from the
            // first page wraps to the last.
            game.Do("click UIRoot/MaryGameExplainUI/btnLeft");
            Assert.Equal("page3", (string)((dynamic)Find(game, "pageGrild")).GetComponent(game.Type("UICenterOnChild")).centeredObject.name);
            game.Do("click UIRoot/MaryGameExplainUI/btnReturn");
            // Return must close the rules screen within a second.
            game.Run(1);
            Assert.DoesNotContain("MaryGameExplainUI/", game.Screen());
        }
    }

    [Fact]
    public void MarySoundAndMovieTogglesAndLeave()
    {
        using (var game = new GameRun())
        {
            OpenMary(game);
            game.Do("click " + Mary + "toogelAudio");
            Assert.False((bool)game.Get("CacheData.Data.OnAudio"));
            // moviePanel is found before the click and its activeSelf read after it, since the
            // toggle is what hides it.
            dynamic movie = Find(game, "moviePanel");
            game.Do("click " + Mary + "toogetMovie");
            Assert.False((bool)movie.activeSelf);
            // The top bar's return leads back to the lobby theme grid, and the Mary screen must be
            // gone.
            game.Do("click UIRoot/TopBarUI/btnReturn");
            game.See("LobbyUI/gridthemePage");
            Assert.DoesNotContain("MaryGameUI/", game.Screen());
        }
    }

    [Fact]
    public void MarySpinErrorShowsTheCodeAndLetsThePlayerSpinAgain()
    {
        using (var game = new GameRun())
        {
            OpenMary(game);
            dynamic player = game.Server.Account("tester");
            // With the server gold at 0 the spin is refused, and the screen must show the
            // Error_Code text formatted with 7002 and 101.
            player.Gold1 = 0UL;
            game.Do("click " + Mary + "btnAuto");
            game.See(string.Format(game.Lang("Error_Code"), 7002, 101));
            player.Gold1 = 100000UL;
            // After the gold is restored, the same button must send a second 7002, so the error
            // left the screen able to spin.
            game.Do("click " + Mary + "btnAuto");
            Assert.True(game.Until(() => game.Sent(7002) == 2), game.Screen());
        }
    }

    [Fact]
    public void JumpThroughRingsCountsDownSilentlyWithSoundOff()
    {
        using (var game = new GameRun())
        {
            // Starts with audio off; when the countdown reaches "2" and half a second more has
            // passed, Audio_Count's AudioSource must be disabled.
            StartMiniGame(game, "gamef", 3, false);
            game.See("Label_Countdown: label \"2\"", 5);
            game.Run(0.5f);
            Assert.False((bool)((dynamic)Find(game, "Audio_Count")).GetComponent(game.Type("UnityEngine.AudioSource")).enabled);
        }
    }
}
