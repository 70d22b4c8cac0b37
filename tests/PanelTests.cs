/*
 * Exercises the coin exchange, the wheel and the task panels through taps on a Game, comparing
 * what they display with the user's cash, coins and task lists. Each panel is opened by its button
 * on the main canvas before its own controls are pressed.
 */
using UnityEngine.UI;
using Xunit;

/// <summary>The coin exchange, the wheel and the tasks.</summary>
public class PanelTests
{
    /// <summary>
    /// Path prefix of the exchange panel; each control name is appended to it.
    /// </summary>
    const string Exchange = "Canvas/Exchange/";

    [Fact]
    public void ExchangeBuysTheChosenCountOfCoinsAtTenThousandCashEach()
    {
        using Game game = new Game();
        // With 45000 cash at 10000 a coin, at most 4 coins fit; Add from the starting count of 1
        // shows 20.00K for 2.
        game.User.setUserMoney(45000);
        game.Do("press Canvas/ExchangeBtn", "press " + Exchange + "Add");
        Assert.Equal("20.00K", game.Text(Exchange + "Show"));
        // Reduce stops at 1 instead of going to 0, and typing non-numeric text later resets the
        // count to 1.
        game.Do("press " + Exchange + "Reduce", "press " + Exchange + "Reduce");
        Assert.Equal("1", game.Get<InputField>(Exchange + "Input").text);
        game.Do("type " + Exchange + "Input 3");
        Assert.Equal("30.00K", game.Text(Exchange + "Show"));
        game.Do("type " + Exchange + "Input three");
        Assert.Equal("1", game.Get<InputField>(Exchange + "Input").text);
        // Max picks 45000 / 10000 rounded down, which is 4.
        game.Do("press " + Exchange + "Max");
        Assert.Equal("4", game.Get<InputField>(Exchange + "Input").text);
        game.Do("press " + Exchange + "Min");
        Assert.Equal("1", game.Get<InputField>(Exchange + "Input").text);
        // Two coins cost 20000, leaving 25000, and the count resets to 1 with one effect spawned;
        // asking for 3 (30000) then fails without a charge, and Close removes the effects.
        game.Do("type " + Exchange + "Input 2", "press " + Exchange + "Exchange");
        Assert.Equal(25000, game.User.getUserMoney());
        Assert.Equal(2, game.User.getMyCoin());
        Assert.Equal("1", game.Get<InputField>(Exchange + "Input").text);
        Assert.Equal(1, game.Find(Exchange + "Effects").transform.childCount);
        game.Do("type " + Exchange + "Input 3", "press " + Exchange + "Exchange");
        Assert.Equal(25000, game.User.getUserMoney());
        game.Do("press " + Exchange + "Close");
        Assert.False(game.Shown("Canvas/Exchange"));
        Assert.Equal(0, game.Find(Exchange + "Effects").transform.childCount);
    }

    [Fact]
    public void WheelPaysTheSectorItStopsAtAndShowsIt()
    {
        using Game game = new Game();
        game.Build(1, 1);
        MainUiViews.Instance.isShowText = false;
        long cash = game.User.getUserMoney();
        // The free spin pays 60 at once, while the award panel only appears once the wheel stops
        // about four seconds later.
        game.Do("press Canvas/WheelBtn", "press Canvas/Gamble/Free");
        Assert.Equal(cash + 60, game.User.getUserMoney());
        Assert.False(game.Shown("Canvas/Award"));
        game.Player.Wait(4.1f);
        Assert.True(game.Shown("Canvas/Award"));
        // The sector is read from the stopping angle: the angle minus 3720, divided by 60, indexes
        // m_GambleSeconds, and twice that entry is paid; for example, 3850 gives (3850 − 3720) /
        // 60 = 2.
        float angle = game.Find("Canvas/Gamble/TurnBg").transform.localEulerAngles.z;
        long prize = 2 * MainUiViews.Instance.m_GambleSeconds[(int)(angle - 3720) / 60];
        Assert.Equal(game.User.MoneyFormat(prize), game.Text("Canvas/Award/Num"));
        Assert.Equal(cash + 60 + prize, game.User.getUserMoney());
        Assert.Equal(1, game.User.getDailyList()[0]);
    }

    [Fact]
    public void AReachedTaskIsClaimedOnceAndItsRowHides()
    {
        using Game game = new Game();
        // Three spins bring the first daily task to its target of 3, while the second daily is not
        // yet claimable.
        for (int i = 0; i < 3; i++) game.Do("press Canvas/WheelBtn", "press Canvas/Gamble/Free", "wait 4.1", "press Canvas/Award/Close");
        game.Do("press Canvas/TaskBtn");
        Assert.Equal("3/3", game.Text("Canvas/Tasks/Daily1/Progress"));
        Assert.False(game.Shown("Canvas/Tasks/Daily2/Claim"));
        long cash = game.User.getUserMoney();
        // Claiming pays 500 and hides the row; the title stays because the second daily is still
        // open.
        game.Do("press Canvas/Tasks/Daily1/Claim");
        Assert.Equal(cash + 500, game.User.getUserMoney());
        Assert.Equal("500", game.Text("Canvas/Award/Num"));
        Assert.False(game.Shown("Canvas/Tasks/Daily1"));
        Assert.True(game.Shown("Canvas/Tasks/DailyTitle"));
        // Ten progress steps bring the second daily to its target, and once it is claimed the
        // daily title hides as well.
        for (int i = 0; i < 10; i++) game.User.CheckTask(2, 1);
        game.Do("press Canvas/Tasks/Close", "press Canvas/TaskBtn", "press Canvas/Tasks/Daily2/Claim");
        Assert.False(game.Shown("Canvas/Tasks/DailyTitle"));
        // After a restart both dailies read one past their targets (3 to 4, 10 to 11), so they
        // stay claimed and hidden, while the first achievement counts the three spins out of 20.
        game.Start();
        Assert.Equal(new[] { 4, 11 }, game.User.getDailyList());
        game.Do("press Canvas/TaskBtn");
        Assert.False(game.Shown("Canvas/Tasks/Daily1"));
        Assert.Equal("3/20", game.Text("Canvas/Tasks/Achieve1/Progress"));
    }
}
