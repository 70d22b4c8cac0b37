using System;
using System.Collections.Generic;
using Util;

/// <summary>
/// The player's state and the game's rules: cash, coins, the board, purchases, upgrades, tasks,
/// prices and income. SaveDataControls copies the state to and from local storage.
/// </summary>
public class UserBaseControls : ControlsBase<UserBaseControls>
{
    /// <summary>Tiles on the board; the have-home list holds one entry per tile, index = id - 1.</summary>
    public const int LOCATION_COUNT = 12;
    /// <summary>A have-home entry of a present that has not been opened yet.</summary>
    public const int PRESENT_ID = 200;

    /// <summary>Upgrade percents, the shops' table: even entries income, odd entries discount.</summary>
    private static readonly List<int> m_Datainfo = new NewShopViews().m_Datainfo;
    private static readonly string[] m_Units = { "K", "M", "B", "T", "aa", "ab" };

    /// <summary>
    /// What each task counts, by index of the progress lists: type 1 rewarded ads watched, type 2
    /// houses gained of at least the paired level (0 any level).
    /// </summary>
    private static readonly int[] m_DailyType = { 1, 2 };
    private static readonly int[] m_DailyLevel = { 0, 0 };
    private static readonly int[] m_AchieveType = { 1, 2, 2 };
    private static readonly int[] m_AchieveLevel = { 0, 5, 10 };

    private long userMoney;
    private long myCoin;
    private List<int> haveHomeList;
    private int bestHomeid;
    private long timeOffline;
    private int musicVolume;
    private int shakeStatus;
    private List<int> buyHomeIdTimesList;
    private List<int> shopItemsList;
    private bool isFirst;
    private List<int> dailyList;
    private List<int> dailyAllList;
    private List<int> achieveList;
    private List<int> achieveAllList;
    private int discountId = -1;
    private int incomeId = -1;
    private int moveLocalID;
    private int moveHomeID;
    private int colisionLocalID;
    private int colisionHomeID;
    private bool isCashAd;
    private bool addSpeedStatus;

    /// <summary>
    /// First-launch content of every list, which a Read that finds nothing saved keeps: an empty
    /// board, nothing bought, the first two upgrades for sale and no task progress.
    /// </summary>
    public void Init()
    {
        haveHomeList = new List<int>(new int[LOCATION_COUNT]);
        buyHomeIdTimesList = new List<int>(new int[30]);
        shopItemsList = new List<int>(new int[20]);
        shopItemsList[0] = 1;
        shopItemsList[1] = 1;
        dailyList = new List<int>(new int[2]);
        dailyAllList = new List<int> { 3, 10 };
        achieveList = new List<int>(new int[3]);
        achieveAllList = new List<int> { 20, 1, 1 };
        discountId = -1;
        incomeId = -1;
        addSpeedStatus = false;
    }

    public long getUserMoney() { return userMoney; }
    public void setUserMoney(long money) { userMoney = money; }
    public void addUserMoney(long money) { userMoney += money; }
    public long getMyCoin() { return myCoin; }
    public void setMyCoin(long coin) { myCoin = coin; }
    public void addMyCoin(long coin) { myCoin += coin; }
    public List<int> getHaveHomeList() { return haveHomeList; }
    public void setHaveHomeList(List<int> list) { haveHomeList = list; }
    public int getBestHomeid() { return bestHomeid; }
    public void setBestHomeid(int homeid) { bestHomeid = homeid; }
    public void setTimeOffline(long time) { timeOffline = time; }
    public int getMusicVolume() { return musicVolume; }
    public void setMusicVolume(int volume) { musicVolume = volume; }
    public int getShakeStatus() { return shakeStatus; }
    public void setShakeStatus(int status) { shakeStatus = status; }
    public List<int> getBuyHomeIdTimesList() { return buyHomeIdTimesList; }
    public void setBuyHomeIdTimesList(List<int> list) { buyHomeIdTimesList = list; }
    public List<int> getShopItemsList() { return shopItemsList; }
    public void setShopItemsList(List<int> list) { shopItemsList = list; }
    /// <summary>Upgrade states: 0 locked, 1 for sale, 2 owned.</summary>
    public void changeShopItemsList(int index, int state) { shopItemsList[index] = state; }
    public bool getIsFirst() { return isFirst; }
    public void setIsFirst(bool first) { isFirst = first; }
    public List<int> getDailyList() { return dailyList; }
    public void setDaily(List<int> list) { dailyList = list; }
    public List<int> getDailyAllList() { return dailyAllList; }
    public List<int> getAchieveList() { return achieveList; }
    public void setAchieve(List<int> list) { achieveList = list; }
    public List<int> getAchieveAllList() { return achieveAllList; }
    /// <summary>Index of the owned discount upgrade, -1 for none.</summary>
    public int getDicountId() { return discountId; }
    public void setDiscountId(int id) { discountId = id; }
    /// <summary>Index of the owned income upgrade, -1 for none.</summary>
    public void setIncomeId(int id) { incomeId = id; }
    public int getMoveLocalID() { return moveLocalID; }
    public void setMoveLocalID(int id) { moveLocalID = id; }
    public int getMoveHomeID() { return moveHomeID; }
    public void setMoveHomeID(int id) { moveHomeID = id; }
    public int getColisionLocalID() { return colisionLocalID; }
    public void setColisionLocalID(int id) { colisionLocalID = id; }
    public int getColisionHomeID() { return colisionHomeID; }
    public void setColisionHomeID(int id) { colisionHomeID = id; }
    public void setIsCashAd(bool isCash) { isCashAd = isCash; }
    public bool getAddSpeedStatus() { return addSpeedStatus; }

    public int getDiscountPercent() { return discountId == -1 ? 0 : m_Datainfo[discountId]; }
    public int getIncomePercent() { return incomeId == -1 ? 0 : m_Datainfo[incomeId]; }

    /// <summary>Id of the first empty tile, -1 when every tile is taken.</summary>
    public int getLocation()
    {
        int index = haveHomeList.IndexOf(0);
        return index == -1 ? -1 : index + 1;
    }

    /// <summary>
    /// Cash price of house homeid bought times times before: 100 for level 1, 2.6 times more a
    /// level and 15% more a purchase, capped within long, less the owned discount; rounded.
    /// </summary>
    public long getHomePrice(int homeid, int times)
    {
        double price = Math.Min(100 * Math.Pow(2.6, homeid - 1) * Math.Pow(1.15, times), 1e18);
        return (long)Math.Round(price * (100 - getDiscountPercent()) / 100);
    }

    /// <summary>Cash one payout of house homeid brings, before the income upgrade.</summary>
    public long HomeCoin(int homeid)
    {
        return (long)(4 * Math.Pow(2.4, homeid - 1));
    }

    /// <summary>Income multiplier of the owned income upgrade, e.g. 1.05 for 5%.</summary>
    public double getMoneyRotio()
    {
        return 1 + getIncomePercent() / 100.0;
    }

    /// <summary>Seconds between two payouts of a house.</summary>
    public float CoinSpeed(int homeid)
    {
        return 4f;
    }

    /// <summary>Income per second of one house homeid, income upgrade included.</summary>
    public double SecondTime(int homeid)
    {
        return HomeCoin(homeid) * getMoneyRotio() / CoinSpeed(homeid);
    }

    /// <summary>Income per second of every house on the board.</summary>
    public long getSecondTimes()
    {
        double sum = 0;
        foreach (int homeid in haveHomeList)
        {
            if (homeid > 0 && homeid != PRESENT_ID) sum += SecondTime(homeid);
        }
        return (long)sum;
    }

    /// <summary>Income of the seconds since the saved offline time; 0 when none was saved.</summary>
    public long getOfflineMoney()
    {
        if (timeOffline == 0) return 0;
        return Math.Max(0, TimeUtil.GetTimeStamp(true) - timeOffline) * getSecondTimes();
    }

    /// <summary>Cash a house brings back when sold: half its first price.</summary>
    public long DelectMoney(int homeid)
    {
        return getHomePrice(homeid, 0) / 2;
    }

    public string getHomeName(int index)
    {
        return "House Lv." + (index + 1);
    }

    /// <summary>Short text of an amount: 950, 12.34K, 5.60M, 1.00B, ... cut, not rounded.</summary>
    public string MoneyFormat(double amount)
    {
        long value = (long)amount;
        if (value < 1000) return value.ToString();
        int unit = 0;
        long divisor = 1000;
        while (unit < m_Units.Length - 1 && value / divisor >= 1000)
        {
            divisor *= 1000;
            unit++;
        }
        long hundredths = value / (divisor / 100);
        return hundredths / 100 + "." + (hundredths % 100).ToString("00") + m_Units[unit];
    }

    /// <summary>
    /// Counts a task event, type 1 a rewarded ad watched, type 2 a house of level id gained, into
    /// the daily and achievement progress. Progress stops at the target while unclaimed; a value
    /// above the target means claimed and stays. Both lists are saved.
    /// </summary>
    public void CheckTask(int type, int id = 0)
    {
        AddProgress(dailyList, dailyAllList, m_DailyType, m_DailyLevel, type, id);
        AddProgress(achieveList, achieveAllList, m_AchieveType, m_AchieveLevel, type, id);
        Singleton<SaveDataControls>.Instance.SaveDailyTaskInfo();
        Singleton<SaveDataControls>.Instance.SaveAchieveTaskInfo();
    }

    private static void AddProgress(List<int> list, List<int> all, int[] types, int[] levels, int type, int id)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (types[i] == type && id >= levels[i] && list[i] < all[i])
            {
                list[i]++;
            }
        }
    }
}
