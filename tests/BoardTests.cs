/*
 * Each test builds a fresh game, sets tiles by level with Build, acts through text commands
 * ("press" a path with an optional method, "drag" one tile to another), moves the clock with
 * Player.Wait, and then checks tiles, texts, shown objects and the user's saved data. Calling
 * Start again checks that the state comes back from what was saved, not only from what is on
 * screen.
 */
using UnityEngine;
using Xunit;

/// <summary>The board: income, drags, touches, gifts and the unlock panel.</summary>
public class BoardTests
{
    [Fact]
    public void EachTickPaysWhatItsTextShowsWithTheIncomeUpgrade()
    {
        using Game game = new Game();
        game.User.setMyCoin(5);
        game.Do("press Canvas/UpgradeBtn");
        game.Build(3);
        // The cash is read after Build, so the assertion below counts only the pay from the ticks
        // that happen during the wait.
        long cash = game.User.getUserMoney();
        game.Player.Wait(4.2f);
        // HomeCoin(3) is 23; 5% more is 24.15, shown and paid as 24.
        Assert.Equal("$ +24", game.Text("Canvas/Coins/Coin1"));
        Assert.Equal(cash + 24, game.User.getUserMoney());
        // One more second hides the income popup again.
        game.Player.Wait(1);
        Assert.False(game.Shown("Canvas/Coins/Coin1"));
    }

    [Fact]
    public void TwoAlikeMergeIntoTheNextLevelAndANewBestOpensTheUnlockPanel()
    {
        using Game game = new Game();
        // A best of 3 means the level-2 merge below opens no panel, while the level-4 merge beats
        // it and does.
        game.User.setBestHomeid(3);
        game.Build(1, 1, 3, 3);
        game.Do("drag 1 2");
        Assert.Equal(new[] { 0, 2 }, new[] { game.Tile(1), game.Tile(2) });
        // Index 0 of the saved list is tile 1, so this shows the merge was saved as well as shown.
        Assert.Equal(0, game.User.getHaveHomeList()[0]);
        Assert.False(game.Shown("Canvas/ShowHome"));
        game.Do("drag 3 4");
        Assert.Equal(new[] { 0, 4 }, new[] { game.Tile(3), game.Tile(4) });
        Assert.Equal(4, game.User.getBestHomeid());
        Assert.True(game.Shown("Canvas/ShowHome"));
        Assert.Equal("House Lv.4", game.Text("Canvas/ShowHome/Name"));
        Assert.False(game.Shown("Board"));
        // While the unlock panel is open, the board is hidden and ShowCamera is shown; closing the
        // panel reverses both.
        Assert.True(game.Shown("ShowCamera"));
        game.Do("press Canvas/ShowHome/Close");
        Assert.False(game.Shown("Canvas/ShowHome"));
        Assert.True(game.Shown("Board"));
        Assert.False(game.Shown("ShowCamera"));
        game.Start();
        Assert.Equal(4, game.User.getBestHomeid());
        Assert.Equal(4, game.Tile(4));
    }

    [Fact]
    public void DifferentHousesSwapAndAHouseMovesOntoAnEmptyTile()
    {
        using Game game = new Game();
        game.Build(1, 2);
        game.Do("drag 1 2");
        Assert.Equal(new[] { 2, 1 }, new[] { game.Tile(1), game.Tile(2) });
        game.Do("drag 2 5");
        Assert.Equal(new[] { 0, 1 }, new[] { game.Tile(2), game.Tile(5) });
        game.Start();
        // The saved list is indexed from 0, so tiles 1 to 5 read 2, 0, 0, 0, 1 after the swap and
        // the move.
        Assert.Equal(new[] { 2, 0, 0, 0, 1 }, game.User.getHaveHomeList().GetRange(0, 5));
    }

    [Fact]
    public void AHouseDroppedOnTheTrashIsSold()
    {
        using Game game = new Game();
        game.Build(0, 2);
        long cash = game.User.getUserMoney();
        // Target 100 is the trash, and tile 1 is left empty by Build(0, 2); selling the level-2
        // house pays 130 and plays the delete sound once.
        game.Do("drag 2 100");
        Assert.Equal(0, game.Tile(2));
        Assert.Equal(cash + 130, game.User.getUserMoney());
        Assert.Equal(1, game.Count("sound: delete"));
        game.Start();
        Assert.Equal(0, game.Tile(2));
    }

    /// <summary>
    /// The cases drop a house onto itself, onto target 0, onto its level-30 twin and onto the
    /// present on tile 3; in each one, no tile may change.
    /// </summary>
    [Theory]
    [InlineData(1, 1)]
    [InlineData(1, 0)]
    [InlineData(30, 2)]
    [InlineData(1, 3)]
    public void ADropThatChangesNothingSnapsBack(int level, int to)
    {
        using Game game = new Game();
        game.Build(level, level);
        game.Player.Wait(30.5f);
        // After 30.5 seconds a present has landed on the first free tile, tile 3, so the last case
        // has something to drop onto.
        Assert.Equal(UserBaseControls.PRESENT_ID, game.Tile(3));
        game.Do("drag 1 " + to);
        Assert.Equal(new[] { level, level, UserBaseControls.PRESENT_ID }, new[] { game.Tile(1), game.Tile(2), game.Tile(3) });
        // The dragged house must be back at height 0 on its own tile.
        Assert.Equal(0, game.Find("Board/Tile1/House").transform.localPosition.y);
    }

    [Fact]
    public void TouchingAHouseLightsTheOthersOfItsLevelUntilTheTouchEnds()
    {
        using Game game = new Game();
        // Tiles 1 and 3 share level 1, so only tile 3 lights up; the touched house and the level-2
        // house stay unlit.
        game.Build(1, 2, 1);
        game.Do("press Board/Tile1/House TouchMe");
        Assert.True(game.Shown("Board/Tile3/Tip"));
        Assert.False(game.Shown("Board/Tile1/Tip"));
        Assert.False(game.Shown("Board/Tile2/Tip"));
        game.Do("press Board/Tile1/House EndTouch");
        Assert.False(game.Shown("Board/Tile3/Tip"));
    }

    [Fact]
    public void APresentDropsOntoAFreeTileAndATapOpensItIntoAHouse()
    {
        using Game game = new Game();
        game.User.setBestHomeid(6);
        Util.Singleton<SaveDataControls>.Instance.SaveBestHomeid();
        game.Build(1);
        game.Player.Wait(31);
        Assert.Equal(UserBaseControls.PRESENT_ID, game.Tile(2));
        // The present falls until it rests at a height of 27.6, checked to 3 decimal places.
        Assert.Equal(27.6f, game.Find("Board/Tile2/Present").transform.localPosition.y, 3);
        // A saved present has already landed.
        game.Start();
        Assert.Equal(27.6f, game.Find("Board/Tile2/Present").transform.localPosition.y, 3);
        game.Do("press Board/Tile2/Present Onclick");
        Assert.Equal(3, game.Tile(2));
        // Opening the present raises the second daily counter to 1.
        Assert.Equal(1, game.User.getDailyList()[1]);
        game.Start();
        Assert.Equal(3, game.Tile(2));
    }
}
