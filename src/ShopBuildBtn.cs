/*
 * Buy button on one shop house row; the shop view sets it up through homeid and RefreshType.
 * btnType picks how OnClick pays: 1 charges the cash price, 2 is free after a rewarded ad, 3
 * charges half after a rewarded ad, and 4 does nothing and skips the press scaling. Each completed
 * buy places house level homeid + 1 at the location from getLocation, raises this row's purchase
 * count so later prices use the new count, saves, and refreshes the main UI. When that location is
 * -1, a tip is shown instead.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Hellmade.Sound;
using System.Collections.Generic;

public class ShopBuildBtn : MonoBehaviour
{
    /// <summary>
    /// Row index from 0 to 29; the house level and price use homeid + 1.
    /// </summary>
    public int homeid;
    public int btnType = 1;
    public Text m_MoneyText;
    public Image m_MoneyImage;
    /// <summary>
    /// Child i is shown only when btnType is i + 1, so the first entry belongs to type 1. A type
    /// past the list's length shows none.
    /// </summary>
    public List<GameObject> m_BtnGameObjectList = new List<GameObject>();

    // Use this for initialization
    void Start()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void RefreshType(int type)
    {
        btnType = type;
        switch (type)
        {
            case 1:
                // The price depends on how many times this row was bought; only type 1 sets the
                // label and MoneyEnough.
                int num = ControlsBase<UserBaseControls>.Instance.getBuyHomeIdTimesList()[homeid];
                m_MoneyText.text = ControlsBase<UserBaseControls>.Instance.MoneyFormat(ControlsBase<UserBaseControls>.Instance.getHomePrice(homeid + 1, num));
                m_MoneyImage.GetComponent<MoneyEnough>().currentMoney = ControlsBase<UserBaseControls>.Instance.getHomePrice(homeid + 1, num);
                break;
            case 2:

                break;
            case 3:
                break;
            case 4:
                break;
        }
        for (int i = 0; i < m_BtnGameObjectList.Count; i++)
        {
            if (type == i + 1)
            {
                m_BtnGameObjectList[i].SetActive(true);
            }
            else
            {
                m_BtnGameObjectList[i].SetActive(false);
            }
        }
    }

    public void OnClick()
    {
        // Read before buying; the charges below use this old count.
        int num = ControlsBase<UserBaseControls>.Instance.getBuyHomeIdTimesList()[homeid];
        // -1 means no location is available and leads to the tip.
        int id = ControlsBase<UserBaseControls>.Instance.getLocation();
        EazySoundManager.PlaySound(Resources.Load<AudioClip>("Audio/click"), ControlsBase<UserBaseControls>.Instance.getMusicVolume());
        switch (btnType)
        {
            case 1:
                // With too little cash the click does nothing beyond the sound.
                if (ControlsBase<UserBaseControls>.Instance.getUserMoney() >= ControlsBase<UserBaseControls>.Instance.getHomePrice(homeid + 1, num))
                {
                    if (id != -1)
                    {
                        EazySoundManager.PlaySound(Resources.Load<AudioClip>("Audio/merge"), ControlsBase<UserBaseControls>.Instance.getMusicVolume());
                        MainViews.Instance.BuildHome(id, homeid + 1);
                        Util.Singleton<SaveDataControls>.Instance.SavaLocationData();
                        ControlsBase<UserBaseControls>.Instance.getBuyHomeIdTimesList()[homeid]++;
                        ControlsBase<UserBaseControls>.Instance.CheckTask(2, (homeid + 1));
                        Util.Singleton<SaveDataControls>.Instance.SavaBuyTimes();
                        MainUiViews.Instance.RefreshSecondTime();
                        // Charged after the count is raised, but still at the price for num, the
                        // count before this buy.
                        ControlsBase<UserBaseControls>.Instance.addUserMoney(-ControlsBase<UserBaseControls>.Instance.getHomePrice(homeid + 1, num));
                        // The label now shows the next purchase's price, read with the raised
                        // count.
                        m_MoneyText.text = ControlsBase<UserBaseControls>.Instance.MoneyFormat(ControlsBase<UserBaseControls>.Instance.getHomePrice(homeid + 1, ControlsBase<UserBaseControls>.Instance.getBuyHomeIdTimesList()[homeid]));
                        MainUiViews.Instance.RefreshZhuBtn();
                    }
                    else
                    {
                        MainUiViews.Instance.showTipImage(EnameTipType.home);
                    }
                }

                break;
            case 2:
                if (id != -1)
                {
                    // id is captured now, so the house goes to the location chosen at click time,
                    // even though the ad finishes later.
                    ControlsBase<AdControl>.Instance.ShowRwAd("1", delegate{
                        ControlsBase<UserBaseControls>.Instance.CheckTask(1);
                        ControlsBase<UserBaseControls>.Instance.setIsCashAd(false);
                            EazySoundManager.PlaySound(Resources.Load<AudioClip>("Audio/merge"), ControlsBase<UserBaseControls>.Instance.getMusicVolume());
                            MainViews.Instance.BuildHome(id, homeid + 1);
                            Util.Singleton<SaveDataControls>.Instance.SavaLocationData();
                            ControlsBase<UserBaseControls>.Instance.addUserMoney(ControlsBase<UserBaseControls>.Instance.getSecondTimes() * 30);
                            // The count still rises, so a free house also raises the next cash
                            // price.
                            ControlsBase<UserBaseControls>.Instance.getBuyHomeIdTimesList()[homeid]++;
                            Util.Singleton<SaveDataControls>.Instance.SavaBuyTimes();
                            MainUiViews.Instance.RefreshSecondTime();
                            MainUiViews.Instance.RefreshZhuBtn();
                        ControlsBase<AndroidControl>.Instance.CallAndroidUseToolsFunc("UseTools", "激励-免费买车");
                    }, delegate {
                        return;
                    }, delegate {
                        return;
                    });
                }
                else
                {
                    MainUiViews.Instance.showTipImage(EnameTipType.home);
                }
                break;
            case 3:
                // Half of the price the row stands at, at the old purchase count num, is both
                // checked and charged.
                if (ControlsBase<UserBaseControls>.Instance.getUserMoney() >= ControlsBase<UserBaseControls>.Instance.getHomePrice(homeid + 1, num) / 2)
                {
                    // Cash is checked before the ad is shown.
                    if (id != -1)
                    {
                        ControlsBase<AdControl>.Instance.ShowRwAd("1", delegate {
                            ControlsBase<UserBaseControls>.Instance.CheckTask(1);
                            ControlsBase<UserBaseControls>.Instance.addUserMoney(ControlsBase<UserBaseControls>.Instance.getSecondTimes() * 30);
                            ControlsBase<UserBaseControls>.Instance.setIsCashAd(false);
                                EazySoundManager.PlaySound(Resources.Load<AudioClip>("Audio/merge"), ControlsBase<UserBaseControls>.Instance.getMusicVolume());
                                // Unlike type 2, this clears the location with Delect before
                                // building.
                                MainViews.Instance.Delect(id);
                                MainViews.Instance.BuildHome(id, homeid + 1);
                                Util.Singleton<SaveDataControls>.Instance.SavaLocationData();
                                ControlsBase<UserBaseControls>.Instance.getBuyHomeIdTimesList()[homeid]++;
                                Util.Singleton<SaveDataControls>.Instance.SavaBuyTimes();
                                MainUiViews.Instance.RefreshSecondTime();
                                ControlsBase<UserBaseControls>.Instance.addUserMoney(-ControlsBase<UserBaseControls>.Instance.getHomePrice(homeid + 1, num) / 2);
                                MainUiViews.Instance.RefreshZhuBtn();
                                ControlsBase<AndroidControl>.Instance.CallAndroidUseToolsFunc("UseTools", "激励-折扣买车");
                        }, delegate {
                            return;
                        }, delegate{
                            return;
                        });
                    }
                    else
                    {
                        MainUiViews.Instance.showTipImage(EnameTipType.home);
                    }
                }
                break;
            case 4:
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnDown()
    {
        // Type 4 rows do not react to presses.
        if (btnType == 4)
            return;
        // A pressed row shrinks to 0.88 over 0.1 s; OnUp restores full size.
        transform.DOScale(new Vector3(0.88f, 0.88f, 0.88f), 0.1f);////缩放效果
    }

    public void OnUp()
    {
        if (btnType == 4)
            return;
        transform.DOScale(new Vector3(1, 1, 1), 0.1f);////缩放效果
    }
}
