/*
 * Checks the UserBaseControls formulas directly, mostly on a started Game so that the board and
 * saves exist, using Build to place houses before the income and tile queries.
 */
using Xunit;

/// <summary>The rules the jobs rest on: prices, income, free tiles, task progress, amounts, offline earnings.</summary>
public class RuleTests
{
    [Fact]
    public void PricesRiseWithLevelAndPurchasesAndTheDiscountComesOff()
    {
        using Game game = new Game();
        UserBaseControls user = game.User;
        // Level 1 costs 100, or 115 after one purchase, and level 2 costs 260; level 30 after 1000
        // purchases must stay positive and under half of long's range.
        Assert.Equal(new long[] { 100, 115, 260 }, new[] { user.getHomePrice(1, 0), user.getHomePrice(1, 1), user.getHomePrice(2, 0) });
        Assert.InRange(user.getHomePrice(30, 1000), 1, long.MaxValue / 2);
        // Discount 19 cuts the level-1 price from 100 to 15.
        user.setDiscountId(19);
        Assert.Equal(15, user.getHomePrice(1, 0));
        Assert.Equal(19, user.DelectMoney(2));
    }

    [Fact]
    public void IncomeFollowsTheBoardAndTheIncomeUpgrade()
    {
        using Game game = new Game();
        UserBaseControls user = game.User;
        game.Build(1, 2, 0, 3);
        // The tiles hold levels 1, 2, empty and 3, so the sum is 1 + 2.25 + 5.75 = 9, the value
        // getSecondTimes reports.
        Assert.Equal(1 + 9 / 4.0 + 23 / 4.0, user.SecondTime(1) + user.SecondTime(2) + user.SecondTime(3));
        Assert.Equal(9, user.getSecondTimes());
        // Income upgrade 4 gives a ratio of 1.2, and 9 × 1.2 = 10.8 comes out as 10.
        user.setIncomeId(4);
        Assert.Equal(1.2, user.getMoneyRotio());
        Assert.Equal(10, user.getSecondTimes());
    }

    [Fact]
    public void GetLocationIsTheFirstEmptyTileAndMinusOneOnAFullBoard()
    {
        using Game game = new Game();
        // Tiles 1, 2 and 4 hold houses, so 3 is the first empty tile; the second Build fills the
        // rest of the twelve.
        game.Build(1, 1, 0, 1);
        Assert.Equal(3, game.User.getLocation());
        game.Build(0, 0, 1, 0, 1, 1, 1, 1, 1, 1, 1, 1);
        Assert.Equal(-1, game.User.getLocation());
    }

    [Fact]
    public void TaskProgressStopsAtItsTargetAndAClaimedTaskStays()
    {
        using Game game = new Game();
        UserBaseControls user = game.User;
        // Five CheckTask(1) calls stop the first daily at 3, but the first achievement counts all
        // 5; the two CheckTask(2, …) calls add 2 to the second daily and 1 to the second
        // achievement.
        for (int i = 0; i < 5; i++) user.CheckTask(1);
        user.CheckTask(2, 4);
        user.CheckTask(2, 5);
        Assert.Equal(new[] { 3, 2 }, user.getDailyList());
        Assert.Equal(new[] { 5, 1, 0 }, user.getAchieveList());
        // Writing 4, one past the target, marks the task as claimed, so further progress leaves it
        // unchanged.
        user.getDailyList()[0] = 4;
        user.CheckTask(1);
        Assert.Equal(4, user.getDailyList()[0]);
    }

    [Fact]
    public void MoneyFormatCutsToTwoDecimalsOfItsUnit()
    {
        // The formatter truncates instead of rounding: 950.9 becomes 950, 12345 becomes 12.34K,
        // and long.MaxValue, about 9.22 × 10^18, uses the unit ab.
        UserBaseControls user = new UserBaseControls();
        Assert.Equal(new[] { "950", "12.34K", "5.60M", "1.00B", "9.22ab" },
            new[] { user.MoneyFormat(950.9), user.MoneyFormat(12345), user.MoneyFormat(5600000), user.MoneyFormat(1e9), user.MoneyFormat(long.MaxValue) });
    }

    [Fact]
    public void OfflineMoneyIsTheIncomeOfTheSecondsAwayAndNothingWithoutASavedTime()
    {
        using Game game = new Game();
        game.Build(2, 2);
        // A saved time of 0 yields nothing; two level-2 houses earn 4 a second, so 50 seconds give
        // 200, or up to 204 if a second passes.
        game.User.setTimeOffline(0);
        Assert.Equal(0, game.User.getOfflineMoney());
        game.User.setTimeOffline(Util.TimeUtil.GetTimeStamp(true) - 50);
        Assert.InRange(game.User.getOfflineMoney(), 50 * 4, 51 * 4);
    }
}
