/*
 * Offline earnings panel. Update shows the pending amount every frame. CollectBtn pays it once,
 * and AdDoubleBtn pays it three times after a rewarded ad. Both end in Close, which hides the
 * panel and plays the main screen's offline effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class OfflineViews : MonoBehaviour
{
    public Text m_TextNum;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        m_TextNum.text = "X" + ControlsBase<UserBaseControls>.Instance.MoneyFormat(ControlsBase<UserBaseControls>.Instance.getOfflineMoney());
    }

    public void CollectBtn()
    {
        ControlsBase<AndroidControl>.Instance.CallAndroidUseToolsFunc("UseTools", "正常离线领取");
        ControlsBase<UserBaseControls>.Instance.addUserMoney(ControlsBase<UserBaseControls>.Instance.getOfflineMoney());
        Close();
    }

    public void AdDoubleBtn()
    {
        // The two empty callbacks leave the panel open when the ad is not completed.
        ControlsBase<AdControl>.Instance.ShowRwAd("1", delegate{
            ControlsBase<UserBaseControls>.Instance.CheckTask(1);
            // On success, a bonus of getSecondTimes() * 30 is paid before the tripled offline
            // money.
            ControlsBase<UserBaseControls>.Instance.addUserMoney(ControlsBase<UserBaseControls>.Instance.getSecondTimes() * 30);          
            ControlsBase<UserBaseControls>.Instance.setIsCashAd(false);
            ControlsBase<UserBaseControls>.Instance.addUserMoney(ControlsBase<UserBaseControls>.Instance.getOfflineMoney() * 3);
            Close();
            ControlsBase<AndroidControl>.Instance.CallAndroidUseToolsFunc("UseTools", "激励-三倍离线领取");
        }, delegate {
            return;
        }, delegate {
            return;
        });
    }

    public void Close()
    {
        gameObject.SetActive(false);
        MainUiViews.Instance.PlayOfflineEffect();
    }
}
