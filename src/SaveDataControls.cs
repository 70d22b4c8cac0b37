/*
 * Loads and stores player progress by moving values between the shared UserBaseControls object and
 * LocalDataManager, one SaveDataDefine key per value. Each Save method reads a getter on
 * UserBaseControls and writes the result, and each Read method fetches the stored value, or a
 * default, and passes it to the matching setter. Number lists go through small wrapper classes and
 * JsonUtility. InitData creates the wrappers and then runs every Read method, so it has to run
 * before the list Save methods, which write into those wrappers.
 */
using System.Collections.Generic;
using Util;
using UnityEngine;

public class SaveDataControls : Util.Singleton<SaveDataControls>
{
    /// <summary>
    /// Wrapper that gives JsonUtility an object to serialise instead of a bare list; the field name
    /// becomes the JSON key, so renaming homeids, or the fields of the sibling wrappers, stops
    /// older saved text from filling it.
    /// </summary>
    public class LocationInfo
    {
        public List<int> homeids;
    }

    public class BuyHomeTimes
    {
        public List<int> buyhometimes;
    }

    public class ShopItems
    {
        public List<int> shopitems;
    }

    public class DailyItems
    {
        /// <summary>
        /// Month and day of the last save, such as "3-7" for 7 March, with no year;
        /// ReadDailyTaskInfo compares it with today.
        /// </summary>
        public string time;
        public List<int> dailyitems;
    }

    public class AchieveItems
    {
        public List<int> achieveitems;
    }


    public LocationInfo MInfos;

    public BuyHomeTimes BuyTimesInfos;

    public ShopItems ShopitemsInfos;

    public DailyItems TaskDailyInfos;

    public AchieveItems TaskAchieveInfos;

    /// <summary>
    /// The wrappers are created before the reads because each Read method replaces its wrapper only
    /// when stored text exists; without this step a first-run Save of a list would hit a null
    /// wrapper.
    /// </summary>
    public void InitData()
    {
        MInfos = new LocationInfo();
        BuyTimesInfos = new BuyHomeTimes();
        ShopitemsInfos = new ShopItems();
        TaskDailyInfos = new DailyItems();
        TaskAchieveInfos = new AchieveItems();

        ReadUserMoney();
        ReadLocationData();
        ReadBestHomeid();
        ReadTimeOffline();
        ReadMusicVolume();
        ReadShakeStatus();
        ReadBuyTimes();
        ReadMyCoin();
        ReadShopItems();
        ReadIsFirst();
        ReadDailyTaskInfo();
        ReadAchieveTaskInfo();
    }

    public void SaveUserMoney()
    {
        // Money is stored as decimal text because it is a long; ReadUserMoney parses it back.
        Util.Singleton<LocalDataManager>.Instance.setStringValue(SaveDataDefine.LOCAL_KEY_USER_MONEYA, ControlsBase<UserBaseControls>.Instance.getUserMoney().ToString());
    }

    public void ReadUserMoney()
    {
        // A first run with nothing stored starts with 1000; long.Parse throws if the stored text
        // is not a whole number.
        string mon = Util.Singleton<LocalDataManager>.Instance.getStringValue(SaveDataDefine.LOCAL_KEY_USER_MONEYA, "1000");
        long money = long.Parse(mon);
        ControlsBase<UserBaseControls>.Instance.setUserMoney(money);
    }
    public void SavaLocationData()
    { 
        MInfos.homeids = ControlsBase<UserBaseControls>.Instance.getHaveHomeList();
        string info = JsonUtility.ToJson(MInfos);
        Util.Singleton<LocalDataManager>.Instance.setStringValue(SaveDataDefine.LOCAL_KEY_LOCATION_HOMEID, info);
    }

    public void ReadLocationData()
    {
        string info = Util.Singleton<LocalDataManager>.Instance.getStringValue(SaveDataDefine.LOCAL_KEY_LOCATION_HOMEID, string.Empty);
        // Nothing stored, or the "{}" text, leaves the wrapper and the user's home list as they
        // were.
        if (info != "{}" && !string.IsNullOrEmpty(info))
        {
            MInfos = JsonUtility.FromJson<LocationInfo>(info);
            ControlsBase<UserBaseControls>.Instance.setHaveHomeList(MInfos.homeids);
            
        }
    }

    public void SaveBestHomeid()
    {
        Util.Singleton<LocalDataManager>.Instance.setIntValue(SaveDataDefine.LOCAL_KEY_BEST_HOMEID, ControlsBase<UserBaseControls>.Instance.getBestHomeid());
    }

    public void ReadBestHomeid()
    {
        // Defaults to 1 when no best home id has been stored.
        int bhomeid = Util.Singleton<LocalDataManager>.Instance.getIntValue(SaveDataDefine.LOCAL_KEY_BEST_HOMEID, 1);
        ControlsBase<UserBaseControls>.Instance.setBestHomeid(bhomeid);
    }

    public void SaveTimeOffline()
    { 
        Util.Singleton<LocalDataManager>.Instance.setStringValue(SaveDataDefine.LOCAL_KEY_TIME_OFFLINE, TimeUtil.GetTimeStamp(true).ToString());
        // GetTimeStamp is called once for storage and again for the in-memory value, so the two
        // are separate readings.
        ControlsBase<UserBaseControls>.Instance.setTimeOffline(TimeUtil.GetTimeStamp(true));
    }

    public void ReadTimeOffline()
    {
        // Reads 0 when the time has never been saved.
        long oloffsecord = long.Parse(Util.Singleton<LocalDataManager>.Instance.getStringValue(SaveDataDefine.LOCAL_KEY_TIME_OFFLINE, "0"));
        ControlsBase<UserBaseControls>.Instance.setTimeOffline(oloffsecord);
    }

    public void SaveMusicVolume()
    {
        Util.Singleton<LocalDataManager>.Instance.setIntValue(SaveDataDefine.LOCAL_KEY_MUSIC_VOLUME, ControlsBase<UserBaseControls>.Instance.getMusicVolume());
    }

    public void ReadMusicVolume()
    {
        // Music volume also defaults to 1 when nothing is stored.
        int mstatus = Util.Singleton<LocalDataManager>.Instance.getIntValue(SaveDataDefine.LOCAL_KEY_MUSIC_VOLUME, 1);
        ControlsBase<UserBaseControls>.Instance.setMusicVolume(mstatus);
    }

    /// <summary>
    /// Stores the shake status under the key that ReadShakeStatus reads.
    /// </summary>
    public void SaveShakeMusic()
    {
        Util.Singleton<LocalDataManager>.Instance.setIntValue(SaveDataDefine.LOCAL_KEY_SHAKE_STATUS, ControlsBase<UserBaseControls>.Instance.getShakeStatus());
    }

    public void ReadShakeStatus()
    {
        int sstatus = Util.Singleton<LocalDataManager>.Instance.getIntValue(SaveDataDefine.LOCAL_KEY_SHAKE_STATUS, 1);
        ControlsBase<UserBaseControls>.Instance.setShakeStatus(sstatus);
    }

    public void SavaBuyTimes()
    {
        BuyTimesInfos.buyhometimes = ControlsBase<UserBaseControls>.Instance.getBuyHomeIdTimesList();
        string info = JsonUtility.ToJson(BuyTimesInfos);
        Util.Singleton<LocalDataManager>.Instance.setStringValue(SaveDataDefine.LOCAL_KEY_BUY_TIMES, info);
    }

    public void ReadBuyTimes()
    {
        string info = Util.Singleton<LocalDataManager>.Instance.getStringValue(SaveDataDefine.LOCAL_KEY_BUY_TIMES, string.Empty);
        // Same empty and "{}" guard as ReadLocationData; a skipped read leaves the buy counts in
        // UserBaseControls unchanged.
        if (info != "{}" && !string.IsNullOrEmpty(info))
        {
            BuyTimesInfos = JsonUtility.FromJson<BuyHomeTimes>(info);
            ControlsBase<UserBaseControls>.Instance.setBuyHomeIdTimesList(BuyTimesInfos.buyhometimes);
        }
    }

    public void SaveMyCoin()
    {
        Util.Singleton<LocalDataManager>.Instance.setStringValue(SaveDataDefine.LOCAL_KEY_MY_COIN, ControlsBase<UserBaseControls>.Instance.getMyCoin().ToString());
    }

    public void ReadMyCoin()
    {
        // Coins start at 0 and are parsed from text in the same way as money.
        string mon = Util.Singleton<LocalDataManager>.Instance.getStringValue(SaveDataDefine.LOCAL_KEY_MY_COIN, "0");
        long money = long.Parse(mon);
        ControlsBase<UserBaseControls>.Instance.setMyCoin(money);
    }

    public void SavaShopItems()
    {
        ShopitemsInfos.shopitems = ControlsBase<UserBaseControls>.Instance.getShopItemsList();
        string info = JsonUtility.ToJson(ShopitemsInfos);
        Util.Singleton<LocalDataManager>.Instance.setStringValue(SaveDataDefine.LOCAL_KEY_SHOP_ITEMS, info);
    }

    public void ReadShopItems()
    {
        string info = Util.Singleton<LocalDataManager>.Instance.getStringValue(SaveDataDefine.LOCAL_KEY_SHOP_ITEMS, string.Empty);
        if (info != "{}" && !string.IsNullOrEmpty(info))
        {
            ShopitemsInfos = JsonUtility.FromJson<ShopItems>(info);
            ControlsBase<UserBaseControls>.Instance.setShopItemsList(ShopitemsInfos.shopitems);
        }
    }

    public void SaveIsFirst()
    {
        Util.Singleton<LocalDataManager>.Instance.setBoolValue(SaveDataDefine.LOCAL_KEY_IS_FIRST, ControlsBase<UserBaseControls>.Instance.getIsFirst());
    }

    public void ReadIsFirst()
    {
        // Defaults to false when the flag has never been stored.
        bool isfirst = Util.Singleton<LocalDataManager>.Instance.getBoolValue(SaveDataDefine.LOCAL_KEY_IS_FIRST, false);
        ControlsBase<UserBaseControls>.Instance.setIsFirst(isfirst);
    }

    public void SaveDailyTaskInfo()
    {
        // Built from the local clock at save time, for example month 3 and day 7 give "3-7".
        TaskDailyInfos.time = System.DateTime.Now.Month + "-" + System.DateTime.Now.Day;
        TaskDailyInfos.dailyitems = ControlsBase<UserBaseControls>.Instance.getDailyList();
        string info = JsonUtility.ToJson(TaskDailyInfos);
        Util.Singleton<LocalDataManager>.Instance.setStringValue(SaveDataDefine.LOCAL_KEY_TASK_DAILY, info);
    }

    public void ReadDailyTaskInfo()
    {
        string info = Util.Singleton<LocalDataManager>.Instance.getStringValue(SaveDataDefine.LOCAL_KEY_TASK_DAILY, string.Empty);
        if (info != "{}" && !string.IsNullOrEmpty(info))
        {
            TaskDailyInfos = JsonUtility.FromJson<DailyItems>(info);
            // Restores the saved daily list only on the same month and day: a saved "3-7" read on
            // 8 March does not match, so the setter is skipped and UserBaseControls keeps its own
            // daily list.
            if (TaskDailyInfos.time.Equals(System.DateTime.Now.Month + "-" + System.DateTime.Now.Day))
            {
                ControlsBase<UserBaseControls>.Instance.setDaily(TaskDailyInfos.dailyitems);
            }
        }
    }

    public void SaveAchieveTaskInfo()
    {
        TaskAchieveInfos.achieveitems = ControlsBase<UserBaseControls>.Instance.getAchieveList();
        string info = JsonUtility.ToJson(TaskAchieveInfos);
        Util.Singleton<LocalDataManager>.Instance.setStringValue(SaveDataDefine.LOCAL_KEY_TASK_ACHIEVE, info);
    }

    public void ReadAchieveTaskInfo()
    {
        string info = Util.Singleton<LocalDataManager>.Instance.getStringValue(SaveDataDefine.LOCAL_KEY_TASK_ACHIEVE, string.Empty);
        // Achievement progress is restored whenever stored text exists, without the date check the
        // daily list has.
        if (info != "{}" && !string.IsNullOrEmpty(info))
        {
            TaskAchieveInfos = JsonUtility.FromJson<AchieveItems>(info);
            ControlsBase<UserBaseControls>.Instance.setAchieve(TaskAchieveInfos.achieveitems);
        }
    }
}
