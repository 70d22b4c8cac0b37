/// <summary>
/// Keys under which SaveDataControls stores each part of the player's state.
/// </summary>
public class SaveDataDefine
{
    public const string LOCAL_KEY_USER_MONEYA = "local_key_user_money";
    public const string LOCAL_KEY_LOCATION_HOMEID = "local_key_location_homeid";
    public const string LOCAL_KEY_BEST_HOMEID = "local_key_best_homeid";
    /// <summary>
    /// Key of the offline time, which getOfflineMoney subtracts from the current Unix time in
    /// seconds; a value of 0 there counts as nothing saved and pays no offline income.
    /// </summary>
    public const string LOCAL_KEY_TIME_OFFLINE = "local_key_time_offline";
    public const string LOCAL_KEY_MUSIC_VOLUME = "local_key_music_volume";
    public const string LOCAL_KEY_SHAKE_STATUS = "local_key_shake_status";
    public const string LOCAL_KEY_BUY_TIMES = "local_key_buy_times";
    public const string LOCAL_KEY_MY_COIN = "local_key_my_coin";
    public const string LOCAL_KEY_SHOP_ITEMS = "local_key_shop_items";
    public const string LOCAL_KEY_IS_FIRST = "local_key_is_first";
    /// <summary>
    /// Key of the daily task progress, which Init sizes to two entries; an entry above its target
    /// marks a claimed task.
    /// </summary>
    public const string LOCAL_KEY_TASK_DAILY = "local_key_task_daily";
    public const string LOCAL_KEY_TASK_ACHIEVE = "local_key_task_achieve";
}
