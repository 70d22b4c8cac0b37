/*
 * Drives the new shop, the old shop and their upgrade lists, then checks tile contents, cash,
 * coins, upgrade states and the ad and sound lines in the log. Saved writes a chosen best level,
 * cash, coins and upgrade states through SaveDataControls and then calls Start, so each test
 * begins from a run that loaded those saves rather than from values set in memory. Row paths are
 * built by appending a one-based row number and a child path to NewRow or OldRow.
 */
using UnityEngine.UI;
using Xunit;

/// <summary>Both shops: house rows and their buys, and the upgrades bought with coins.</summary>
public class ShopTests
{
    /// <summary>
    /// Row prefixes end in #; a row number and child path are appended to them.
    /// </summary>
    const string NewRow = "Canvas/NewShop/Builds/Content/NewBuildItem#";
    const string OldRow = "Canvas/Shop/Builds/Content/BuildItem#";

    /// <summary>A run whose saves hold this best level, cash, coins and upgrade states.</summary>
    static Game Saved(int best, long cash, long coins = 0, params int[] forSale)
    {
        Game game = new Game();
        game.User.setBestHomeid(best);
        game.User.setUserMoney(cash);
        game.User.setMyCoin(coins);
        // Sets each listed upgrade to state 1 before the shop items are saved.
        foreach (int item in forSale) game.User.changeShopItemsList(item, 1);
        SaveDataControls saves = Util.Singleton<SaveDataControls>.Instance;
        saves.SaveBestHomeid();
        saves.SaveUserMoney();
        saves.SaveMyCoin();
        saves.SavaShopItems();
        // Start replaces the Player, so the returned Game is already playing the second run on
        // these saves.
        game.Start();
        return game;
    }

    [Fact]
    public void NewShopRowsFollowTheBestLevel()
    {
        using Game game = Saved(7, 0);
        game.Do("press Canvas/ShopBtn", "wait 0.1");
        int[] types = new int[8];
        // Rows are numbered from 1, so types[i] holds row i + 1.
        for (int i = 0; i < types.Length; i++) types[i] = game.Get<ShopBuildBtn>(NewRow + (i + 1) + "/Button").btnType;
        Assert.Equal(new[] { 1, 1, 1, 1, 2, 3, 4, 4 }, types);
        Assert.Equal("100", game.Text(NewRow + "1/Button/money"));
        Assert.Equal(3, game.Get<ShopBuildBtn>("Canvas/BuyBtn").homeid);
    }

    [Fact]
    public void NewShopSellsForCashFreeByAdAndHalfPriceByAd()
    {
        using Game game = Saved(7, 100000);
        // Row 1 puts a level-1 house on tile 1 for 100 cash, after which its price shows 115, the
        // price after one purchase.
        game.Do("press Canvas/ShopBtn", "wait 0.1", "press " + NewRow + "1/Button");
        Assert.Equal(1, game.Tile(1));
        Assert.Equal(100000 - 100, game.User.getUserMoney());
        Assert.Equal("115", game.Text(NewRow + "1/Button/money"));
        long cash = game.User.getUserMoney();
        // Row 5 is free by ad: the house goes to tile 2 and cash rises by 30 seconds of income.
        game.Do("press " + NewRow + "5/Button");
        Assert.Equal(5, game.Tile(2));
        Assert.Equal(cash + game.User.getSecondTimes() * 30, game.User.getUserMoney());
        // The expected value adds another 30 seconds of income before taking off half of 11881,
        // which is 5940 in integer division; the two ad buys log two rewarded ads.
        cash = game.User.getUserMoney() + game.User.getSecondTimes() * 30;
        game.Do("press " + NewRow + "6/Button");
        Assert.Equal(6, game.Tile(3));
        Assert.Equal(cash - 11881 / 2, game.User.getUserMoney());
        Assert.Equal(new[] { 1, 0, 0, 0, 1, 1 }, game.User.getBuyHomeIdTimesList().GetRange(0, 6));
        Assert.Equal(2, game.Count("ad: rewarded"));
    }

    [Fact]
    public void HalfPriceBuyNeedsHalfThePriceItCharges()
    {
        using Game game = Saved(7, 5000);
        // With 5000 cash, neither half-price buy (5940) goes through, so there is no house, no
        // charge and no ad; setting cash to exactly 5940 then lets the buy succeed and leaves 0.
        game.Do("press Canvas/ShopBtn", "wait 0.1", "press " + NewRow + "6/Button", "press " + OldRow + "7/discountBtn");
        Assert.Equal(0, game.Tile(1));
        Assert.Equal(5000, game.User.getUserMoney());
        Assert.Equal(0, game.Count("ad: rewarded"));
        game.User.setUserMoney(5940);
        game.Do("press " + NewRow + "6/Button");
        Assert.Equal(6, game.Tile(1));
        Assert.Equal(0, game.User.getUserMoney());
    }

    [Fact]
    public void WithNoFreeTileABuyShowsTheTipInstead()
    {
        using Game game = Saved(7, 100000);
        // Twelve level-1 houses fill the board, so both the buy button and a free-by-ad row show
        // the tip without charging or playing an ad, and the tip hides within 1.6 seconds.
        game.Build(1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1);
        game.Do("press Canvas/BuyBtn");
        Assert.True(game.Shown("Canvas/Tip"));
        game.Do("wait 1.6", "press Canvas/ShopBtn", "wait 0.1", "press " + NewRow + "5/Button");
        Assert.True(game.Shown("Canvas/Tip"));
        Assert.Equal(100000, game.User.getUserMoney());
        Assert.Equal(0, game.Count("ad: rewarded"));
        game.Do("wait 1.6");
        Assert.False(game.Shown("Canvas/Tip"));
    }

    [Fact]
    public void OldShopSellsForCashFreeByAdAndHalfPriceByAdThenSlidesAway()
    {
        using Game game = Saved(5, 100000);
        game.Do("press Canvas/OldShopBtn");
        // The old shop sits at x 0 while open and is back at x 725 about half a second after
        // Close.
        Assert.Equal(0, game.Find("Canvas/Shop").transform.localPosition.x);
        // Row 4's cash button is hidden, yet its ad-free button still places the house.
        Assert.False(game.Shown(OldRow + "4/BuyBtn"));
        game.Do("press " + OldRow + "1/BuyBtn", "press " + OldRow + "4/adfreeBtn");
        Assert.Equal(new[] { 1, 4 }, new[] { game.Tile(1), game.Tile(2) });
        Assert.Equal("115", game.Text(OldRow + "1/money"));
        long cash = game.User.getUserMoney();
        game.Do("press " + OldRow + "5/discountBtn");
        Assert.Equal(5, game.Tile(3));
        // Half of 4570 is 2285.
        Assert.Equal(cash - 4570 / 2, game.User.getUserMoney());
        Assert.Equal(2, game.Count("ad: rewarded"));
        game.Do("press Canvas/Shop/Close", "wait 0.6");
        Assert.Equal(725, game.Find("Canvas/Shop").transform.localPosition.x);
    }

    [Fact]
    public void OldShopBuyButtonIsOnWithExactlyThePrice()
    {
        using Game game = Saved(1, 100);
        // 100 cash equals the level-1 price, so the button is enabled; paying leaves 0, which
        // disables it.
        Assert.True(game.Get<Button>(OldRow + "1/BuyBtn").interactable);
        game.Do("press " + OldRow + "1/BuyBtn");
        Assert.Equal(0, game.User.getUserMoney());
        Assert.False(game.Get<Button>(OldRow + "1/BuyBtn").interactable);
    }

    [Fact]
    public void UpgradesAreBoughtWithCoinsInBothShops()
    {
        using Game game = Saved(1, 0, 20);
        game.Do("press Canvas/ShopBtn", "press Canvas/NewShop/PropTab");
        Assert.Equal(0, game.Count("sound: click"));
        // Only the purchase plays a click, not the tab press; upgrade 2 costs 8 coins (20 to 12),
        // shows as equipped, puts upgrade 4 up for sale and takes 5% off, so level 1 costs 95.
        game.Do("press Canvas/NewShop/Props/Content/PropItem#2/BuyBtn");
        Assert.Equal(1, game.Count("sound: click"));
        Assert.Equal(12, game.User.getMyCoin());
        Assert.True(game.Shown("Canvas/NewShop/Props/Content/PropItem#2/equippedBtn"));
        Assert.True(game.Shown("Canvas/NewShop/Props/Content/PropItem#4/BuyBtn"));
        Assert.Equal("Income +0%  Discount 5%", game.Text("Canvas/IncomeTip"));
        game.Do("press Canvas/NewShop/BuildTab");
        Assert.True(game.Shown(NewRow + "1/discount"));
        Assert.Equal(95, game.User.getHomePrice(1, 0));
        // Upgrade 1 in the old shop costs 5 more coins and adds 5% income; pressing upgrade 2
        // again charges nothing.
        game.Do("press Canvas/Shop/Props/Content/PropItem#1/BuyBtn");
        Assert.Equal(7, game.User.getMyCoin());
        Assert.Equal(new[] { 2, 2, 1, 1, 0 }, game.User.getShopItemsList().GetRange(0, 5));
        Assert.Equal("Income +5%  Discount 5%", game.Text("Canvas/IncomeTip"));
        game.Do("press Canvas/NewShop/Props/Content/PropItem#2/BuyBtn");
        Assert.Equal(7, game.User.getMyCoin());
    }

    [Fact]
    public void OpeningAShopRedrawsItFromTheCurrentState()
    {
        using Game game = Saved(6, 100000, 100);
        game.Do("press Canvas/ShopBtn", "wait 0.1", "press Canvas/NewShop/Close");
        // After three buys, the old shop's row 3 shows 1.02K, and the expected cash uses
        // getHomePrice(3, 3).
        game.Do("press Canvas/BuyBtn", "press Canvas/BuyBtn", "press Canvas/BuyBtn", "press Canvas/OldShopBtn");
        Assert.Equal("1.02K", game.Text(OldRow + "3/money"));
        long cash = game.User.getUserMoney() - game.User.getHomePrice(3, 3);
        game.Do("press " + OldRow + "3/BuyBtn", "press Canvas/UpgradeBtn", "press Canvas/UpgradeBtn");
        Assert.Equal(cash, game.User.getUserMoney());
        // Two UpgradeBtn presses spend 13 coins (100 to 87), the 5 and 8 of upgrades 1 and 2,
        // which matches the tip.
        Assert.Equal(87, game.User.getMyCoin());
        Assert.Equal("Income +5%  Discount 5%", game.Text("Canvas/IncomeTip"));
        game.Do("press Canvas/OldShopBtn", "press Canvas/ShopBtn", "press Canvas/NewShop/PropTab");
        // Both shops are reopened and must show upgrade 2 as bought and upgrade 4 as offered.
        foreach (string shop in new[] { "Canvas/Shop", "Canvas/NewShop" })
        {
            Assert.False(game.Shown(shop + "/Props/Content/PropItem#2/BuyBtn"));
            Assert.True(game.Shown(shop + "/Props/Content/PropItem#4/BuyBtn"));
        }
    }

    [Fact]
    public void UpgradeButtonBuysEachUpgradeForSaleUpToTheLast()
    {
        using Game game = Saved(1, 0, 200000000000000000);
        for (int i = 0; i < 19; i++) game.Do("press Canvas/UpgradeBtn");
        game.Do("press Canvas/OldShopBtn", "press Canvas/Shop/Props/Content/PropItem#20/BuyBtn");
        long coins = game.User.getMyCoin();
        game.Do("press Canvas/UpgradeBtn");
        Assert.Equal(coins, game.User.getMyCoin());
        Assert.Equal(20, game.User.getShopItemsList().Count);
        Assert.All(game.User.getShopItemsList(), state => Assert.Equal(2, state));
        Assert.Equal("Income +1000%  Discount 85%", game.Text("Canvas/IncomeTip"));
    }
}
