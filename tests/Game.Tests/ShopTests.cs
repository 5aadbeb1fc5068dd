/*
 * Drives a logged-in game through the shop screens by clicking UI paths and waiting for text in
 * the screen dump. It then checks the client data, the request log and the server account.
 * OpenShop and Redeem hold the shared steps: OpenShop logs in, opens the diamond shop and
 * dismisses its advert, and Redeem takes one goods tile through the clause toggle to the get
 * button. Each test owns its GameRun in a using block, so the run is disposed even when an
 * assertion fails.
 */
using System;
using Xunit;
using static GameRunExtras;

// Diamond shop, redemption history, buying coins, the piggy bank and the VIP screen.
public class ShopTests
{
    /// <summary>
    /// Path prefix of the goods tiles on the first shop page; Redeem appends a tile name such as
    /// ShopItem001.
    /// </summary>
    const string Page = "UIRoot/ShopUI/offset/scrollViewShop/gridShopPage/shopItemPagePrefab(Clone)/gridShop/";

    /// <summary>
    /// The advert's close button must be clicked before the tiles can be used, and waiting for
    /// ShopItem001 makes sure the goods list has arrived.
    /// </summary>
    static GameRun OpenShop()
    {
        var game = new GameRun();
        game.Login();
        game.Do("click UIRoot/TopBarUI/goDiamond");
        game.See("ShopUI/advertisement/closeBtn");
        game.Do("click UIRoot/ShopUI/advertisement/closeBtn");
        game.See("ShopItem001/labGoodsName");
        return game;
    }

    // Opens the goods' detail, accepts the terms and asks for it.
    static void Redeem(GameRun game, string item)
    {
        game.Do("click " + Page + item);
        // The get button starts disabled, so this wait proves the detail opened and that the
        // clause toggle below is what enables it.
        game.See("ShopItemInfoUI/btnGet: button \"" + game.Lang("Shop_Title_Get") + "\" (disabled)");
        game.Do("click UIRoot/ShopItemInfoUI/toggleAcceptClause");
        game.Do("click UIRoot/ShopItemInfoUI/btnGet");
    }


    [Fact]
    public void SerialGoodsAreRedeemedThroughTheBuyerForm()
    {
        using (var game = OpenShop())
        {
            Assert.Contains("ShopItem001/labOffPre: label \"20%\\nOFF\"", game.Screen());
            Redeem(game, "ShopItem001");
            game.See("ShopItemBuyUI/labGoodsName: label \"7-11 voucher 100\"");
            Assert.Contains(Shown(game.Lang("Shop_Title_Note2") + "\n" + game.Lang("Shop_Title_Note3")) + "\"", game.Screen());
            game.Do("type UIRoot/ShopItemBuyUI/inputFirstName Ann");
            game.Do("type UIRoot/ShopItemBuyUI/inputLastName Lee");
            // An address without an at sign is refused on the client: the check-email text appears
            // and no 5402 entry reaches the log.
            game.Do("type UIRoot/ShopItemBuyUI/inputEmail ann.example.com");
            game.Do("click UIRoot/ShopItemBuyUI/btnBuy");
            game.See(game.Lang("Shop_CheckEmail"));
            Assert.DoesNotContain("5402 ", game.Log());
            // Only the corrected address submits the form, and the logged request carries the
            // three typed fields in its info object.
            game.Do("type UIRoot/ShopItemBuyUI/inputEmail ann@example.com");
            game.Do("click UIRoot/ShopItemBuyUI/btnBuy");
            game.See("ShopItemBuyMessageUI/labContinueTitle");
            Assert.Contains("\"info\":{\"first_name\":\"Ann\",\"last_name\":\"Lee\",\"email\":\"ann@example.com\"}", game.Log());
            // The Gold2 balance and the shop's diamond label must agree at 60 after the
            // redemption.
            Assert.Equal(60UL, game.Get("AppPool.MData.Gold2"));
            game.See("ShopUI/offset/labDiamond: label \"60\"");
        }
    }

    [Fact]
    public void SoldOutGoodsAreNotAskedFor()
    {
        using (var game = OpenShop())
        {
            // The second goods-type tab holds the items used here; the left-number label shows its
            // list has loaded.
            game.Do("click UIRoot/ShopUI/offset/typeScrollView/typeGrid/GoodsTypeItem_002/togBackground");
            game.See("ShopItem003/labLeftNum");
            Redeem(game, "ShopItem003");
            // A sold-out item is stopped with the no-inventory text naming it, and, as with the
            // bad email, no 5402 is sent.
            game.See(Shown(string.Format(game.Lang("Shop_BuyState_NoInventory"), "Mug")));
            Assert.DoesNotContain("5402 ", game.Log());
        }
    }

    [Fact]
    public void RedemptionHistoryListsWhatWasRedeemed()
    {
        using (var game = OpenShop())
        {
            game.Do("click UIRoot/ShopUI/offset/typeScrollView/typeGrid/GoodsTypeItem_002/togBackground");
            game.See("ShopItem004/labGoodsName");
            Redeem(game, "ShopItem004");
            game.See("ShopItemBuyMessageUI/labContinueTitle");
            game.Do("click UIRoot/ShopItemBuyMessageUI/btnClose");
            // The history's fourth entry is the goods just redeemed, labelled with the convert
            // text and the 50,000 coins it used.
            game.Do("click UIRoot/ShopUI/offset/btnBuyInfo");
            string screen = game.See("ShopItemBuyLogItem4/labGoodsName: label \"" + string.Format(game.Lang("Shop_Log_Convert"), "Auto-spin pass") + "\"");
            Assert.Contains("ShopItemBuyLogItem4/labUseMoney: label \"" + game.Lang("Shop_Log_Use") + "50,000\"", screen);
            // Gold1 drops by that 50,000 from 100,000 to 50,000, and the history was loaded by a
            // 5404 request.
            Assert.Equal(50000UL, game.Get("AppPool.MData.Gold1"));
            Assert.Contains("5404 ", game.Log());
        }
    }

    [Fact]
    public void CoinPacksAndTheLimitedOfferStayUnpaid()
    {
        using (var game = new GameRun())
        {
            game.Login();
            // The first pack's price, its total coins and the limited offer's one remaining
            // purchase are all read from the same screen dump.
            game.Do("click UIRoot/TopBarUI/btnAddMoney");
            game.See("buyMoneyItemPrefab(Clone)/labUsd: label \"US$0.99\"");
            string screen = game.See("BuyMoneyUI/labBtnActivityBuy: label \"" + string.Format(game.Lang("BuyMoney_Title_BuyLeftNum"), 1) + "\"");
            Assert.Contains("buyMoneyItemPrefab(Clone)/labTotalMoney: label \"2,029,000\"", screen);
            game.Do("click UIRoot/BuyMoneyUI/listGrid/buyMoneyItemPrefab(Clone)/btnBuy");
            game.Do("click UIRoot/BuyMoneyUI/btnActivityBuy");
            // Tapping the offer disables its button; 11 s later it is enabled again, which the
            // expected text checks by ending in a newline with no disabled suffix.
            game.See("BuyMoneyUI/btnActivityBuy: button (disabled)");
            game.Run(11);
            game.See("BuyMoneyUI/btnActivityBuy: button\n");
            // the offer tapped and the window closed before its 10 s refresh
            Assert.DoesNotContain("Exception", Console(() =>
            {
                game.Do("click UIRoot/BuyMoneyUI/btnActivityBuy");
                game.Do("click UIRoot/BuyMoneyUI/btnClose");
                game.Run(11);
            }));
            // No purchase completes here, so Gold1 stays at 100,000 on the client and on the
            // server account.
            Assert.Equal(100000UL, game.Get("AppPool.MData.Gold1"));
            Assert.Equal(100000UL, game.Server.Account("tester").Gold1);
        }
    }

    [Fact]
    public void PiggyBankShowsItsCoinsAndStaysUnbroken()
    {
        using (var game = new GameRun())
        {
            game.Login();
            // The coins are set on the server after login, so the 12,345 shown has to come from
            // the server when the screen opens.
            game.Server.Account("tester").PiggyGold = 12345;
            game.Do("click UIRoot/TopBarUI/btnAddLineMoney");
            game.See("PiggyBankeUI/labMoney: label \"12,345\"");
            game.Do("click UIRoot/PiggyBankeUI/btnBuy");
            // Buying disables the button that shows the 2.99 cost. After 11 s the button is
            // enabled again, yet neither the server's HeapBreak nor the client's PiggyBankeState
            // has left 0.
            game.See("PiggyBankeUI/btnBuy: button \"" + string.Format(game.Lang("PiggyBanke_Title_Cost"), 2.99) + "\" (disabled)");
            game.Run(11);
            game.See("PiggyBankeUI/btnBuy: button \"" + string.Format(game.Lang("PiggyBanke_Title_Cost"), 2.99) + "\"\n");
            Assert.Equal(0, game.Server.Account("tester").HeapBreak);
            Assert.Equal(0, game.Get("BuyMoneyDataPool.PiggyBankeState"));
        }
    }

    [Fact]
    public void VipScreenComparesLevelsAndPagesTheList()
    {
        using (var game = new GameRun())
        {
            game.Login();
            game.Do("click UIRoot/LobbyUI/btnVIP");
            // The title fills VIP_Title_PayUp with VipDataPool.NextPay; the MainInfo panel names
            // level 1 and ListInfo is absent.
            string screen = game.See("VipUI/labTitle: label \"" + string.Format(game.Lang("VIP_Title_PayUp"), game.Get("VipDataPool.NextPay")) + "\"");
            Assert.Contains("MainInfo/TitleRightLevelName: label \"" + game.Call("VipDataPool", "GetLevelName", 1) + "\"", screen);
            Assert.DoesNotContain("ListInfo/", screen);
            // The list button swaps the panels and shows the next label; two more clicks bring the
            // list label back.
            game.Do("click UIRoot/VipUI/btnVipList");
            screen = game.See("VipUI/btnVipList: button \"" + game.Lang("VIP_Button_Next") + "\"");
            Assert.Contains("ListInfo/listScrollView/listGrid/", screen);
            Assert.DoesNotContain("MainInfo/", screen);
            game.Do("click UIRoot/VipUI/btnVipList");
            game.Do("click UIRoot/VipUI/btnVipList");
            game.See("VipUI/btnVipList: button \"" + game.Lang("VIP_Button_List") + "\"");
        }
    }
}
