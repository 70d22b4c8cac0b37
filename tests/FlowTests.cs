/*
 * Drives whole runs of the game through Game, which starts the program, waits on its clock and
 * plays scripted taps, then checks the scene, the user data on UserBaseControls and the text
 * captured from the console. Each test owns its Game in a using block, so disposal restores the
 * console, deletes that run's save file and fails the test if the log contains an exception.
 * Calling Start again on the same Game begins a new run over the same saves, which is how
 * restoring and offline earnings are checked.
 */
using AdNetwork;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The run as a whole: loading, the guide, saving and restoring, offline earnings.</summary>
public class FlowTests
{
    [Fact]
    public void LoadScreenFillsItsBarThenOpensTheMainScene()
    {
        using Game game = new Game(load: false);
        // load: false makes Start return right after the player starts, so the clock here begins
        // at the loading screen; one second in, the bar must be past a tenth full while the board
        // does not exist yet.
        game.Player.Wait(1);
        Assert.True(game.Get<Image>("Canvas/Bar").fillAmount > 0.1f);
        Assert.Null(game.Find("Board"));
        // At 3.2 seconds in total the board must exist, the same wait Start uses when load is
        // true; fresh saves begin with 1000 cash.
        game.Player.Wait(2.2f);
        Assert.NotNull(game.Find("Board"));
        Assert.Equal(1, game.Count("ad: interstitial"));
        Assert.Equal(1000, game.User.getUserMoney());
    }

    [Fact]
    public void GuideLeadsThroughBuyingAndMergingUntilItsLastTap()
    {
        using Game game = new Game(skipGuide: false);
        // skipGuide: false leaves the guide running, so each tip must be pressed in turn before
        // the next one shows.
        game.Player.Wait(1.5f);
        Assert.True(game.Shown("Canvas/Guide/OneStep/tipone"));
        game.Do("press Canvas/Guide/OneStep/tipone");
        Assert.True(game.Shown("Canvas/Guide/OneStep/tiptwo"));
        game.Do("press Canvas/Guide/OneStep/tiptwo", "wait 1.1");
        Assert.True(game.Shown("Canvas/Guide/Thumb"));
        game.Do("press Canvas/BuyBtn", "wait 1.5");
        Assert.True(game.Shown("Canvas/Guide/OneStep/tipthree"));
        game.Do("press Canvas/Guide/OneStep/tipthree", "press Canvas/BuyBtn", "wait 1.1");
        Assert.True(game.Shown("Canvas/Guide/ThumbMove"));
        // Two buys under the guide put level-1 houses on tiles 1 and 2, and the unlock panel
        // opened by dragging one onto the other must be closed before the last step shows.
        Assert.Equal(new[] { 1, 1 }, new[] { game.Tile(1), game.Tile(2) });
        game.Do("drag 1 2", "press Canvas/ShowHome/Close", "wait 1.1");
        Assert.True(game.Shown("Canvas/Guide/StepFour"));
        // The closed unlock panel left a coin over the new house; a touch collects it.
        Assert.True(game.Shown("Board/Tile2/House/coin"));
        game.Do("press Board/Tile2/House TouchMe");
        // Collecting the coin does not end the guide: the first-run flag stays false until
        // StepFour itself is pressed.
        Assert.Equal(1, game.User.getMyCoin());
        Assert.False(game.User.getIsFirst());
        game.Do("press Canvas/Guide/StepFour");
        Assert.False(game.Shown("Canvas/Guide"));
        // A new run on the same saves reads back the finished guide, so the guide stays hidden
        // even with skipGuide false.
        game.Start(skipGuide: false);
        Assert.True(game.User.getIsFirst());
        Assert.False(game.Shown("Canvas/Guide"));
    }

    [Fact]
    public void NextRunRestoresWhatThisOneSaved()
    {
        using Game game = new Game();
        // Ten coins pay for the upgrade bought below; three buys fill tiles 1 to 3, merging 1 onto
        // 2 makes a level-2 house and frees tile 1, and dragging 3 onto the empty tile 4 moves
        // that house, giving 0,2,0,1.
        game.User.setMyCoin(10);
        game.Do("press Canvas/BuyBtn", "press Canvas/BuyBtn", "press Canvas/BuyBtn", "drag 1 2",
            "press Canvas/ShowHome/Close", "drag 3 4", "press Canvas/UpgradeBtn", "press Canvas/WheelBtn", "press Canvas/Gamble/Free");
        Assert.Equal(new[] { 0, 2, 0, 1 }, game.User.getHaveHomeList().GetRange(0, 4));
        // One string holds every field the next run must restore, so a single equality check after
        // the restart covers all of them.
        string saved = State(game.User);
        string achieve = string.Join(",", game.User.getAchieveList());
        // quit stores the offline time; the range allows two seconds between that save and this
        // read.
        game.Do("quit");
        long now = Util.TimeUtil.GetTimeStamp(true);
        Assert.InRange(long.Parse(PlayerPrefs.GetString(SaveDataDefine.LOCAL_KEY_TIME_OFFLINE, "0")), now - 2, now);
        game.Start(skipGuide: false);
        Assert.Equal(saved, State(game.User));
        Assert.Equal(2, game.Tile(2));
        Assert.Equal("Income +5%  Discount 0%", game.Text("Canvas/IncomeTip"));

        // Daily progress saved on another day is not restored; achievements are.
        PlayerPrefs.SetString(SaveDataDefine.LOCAL_KEY_TASK_DAILY, "{\"time\":\"0-0\",\"dailyitems\":[3,3]}");
        // The daily JSON is written straight into the prefs before Start, so this run loads it in
        // place of what the previous run saved.
        game.Start();
        Assert.Equal(new[] { 0, 0 }, game.User.getDailyList());
        Assert.Equal(achieve, string.Join(",", game.User.getAchieveList()));
    }

    /// <summary>
    /// Fields are joined with " | " and lists with commas; the order only has to match between the
    /// two calls being compared.
    /// </summary>
    static string State(UserBaseControls user)
    {
        return string.Join(" | ", user.getUserMoney(), user.getMyCoin(), user.getBestHomeid(), user.getIsFirst(),
            string.Join(",", user.getHaveHomeList()), string.Join(",", user.getBuyHomeIdTimesList()),
            string.Join(",", user.getShopItemsList()), string.Join(",", user.getDailyList()), string.Join(",", user.getAchieveList()));
    }

    [Fact]
    public void OfflineEarningsAreCollectedOrTripledByAd()
    {
        using Game game = new Game();
        // Two level-1 houses earn 2 a second, and saving their locations before quit carries them
        // into every later run.
        game.Build(1, 1);
        Util.Singleton<SaveDataControls>.Instance.SavaLocationData();
        game.Do("quit");
        foreach (bool triple in new[] { true, false })
        {
            long cash = game.User.getUserMoney();
            // Backdating the offline time by 100 seconds before each Start gives 100 × 2 = 200,
            // and the range allows for seconds that pass.
            PlayerPrefs.SetString(SaveDataDefine.LOCAL_KEY_TIME_OFFLINE, (Util.TimeUtil.GetTimeStamp(true) - 100).ToString());
            game.Start();
            long offline = game.User.getOfflineMoney();
            Assert.InRange(offline, 200, 210);
            Assert.True(game.Shown("Canvas/Offline"));
            Assert.Matches("^X2[01][0-9]$", game.Text("Canvas/Offline/Num"));
            if (triple)
            {
                // A skipped ad must leave the panel open and pay nothing; the same button is
                // pressed again below to pay.
                Ads.NextResult = AdResult.Skipped;
                game.Do("press Canvas/Offline/Triple");
                Assert.True(game.Shown("Canvas/Offline"));
                Assert.Equal(cash, game.User.getUserMoney());
            }
            game.Do(triple ? "press Canvas/Offline/Triple" : "press Canvas/Offline/Collect");
            Assert.False(game.Shown("Canvas/Offline"));
            // Paid at the tap, a second later at most than offline was read: 2 more a second.
            int times = triple ? 3 : 1;
            // The triple path also subtracts 30 × 2, thirty times the 2-a-second income; for
            // example, 200 offline tripled is 600, and the range allows up to 606.
            Assert.InRange(game.User.getUserMoney() - cash - (triple ? 30 * 2 : 0), times * offline, times * (offline + 2));
            game.Do("quit");
        }
    }
}
