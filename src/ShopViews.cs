/*
 * Builds the shop panel's two scroll lists from player state held by UserBaseControls: 30 house
 * rows under m_BuildScroll and 20 boost items under m_PropScroll. Each rebuild destroys the old
 * rows, spawns prefabs and fills their children by name, wiring click handlers to the row index.
 * Buying a house places it on a free location, saves it, raises that house's buy count, charges
 * money and redraws the house list. Buying a boost spends coin, opens the next boost of its kind
 * and redraws both lists.
 */
using Hellmade.Sound;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ShopViews : MonoBehaviour {
    public Transform m_BuildScroll;
    public Transform m_PropScroll;
    private int m_Itemsposition;
    /// <summary>
    /// Percentages shown in each boost's description, indexed by item id: even ids read as an
    /// income increase and odd ids as a discount, as InitPropLayout's introduce text shows.
    /// </summary>
    public List<int> m_Datainfo = new List<int>()
    {5,
    5,
    10,
    15,
    20,
    25,
    40,
    35,
    70,
    50,
    110,
    55,
    160,
    60,
    225,
    65,
    500,
    75,
    1000,
    85
    };
    /// <summary>
    /// Coin price of each boost by id. It is compared with getMyCoin before a purchase and shown in
    /// the item's money label, and it has 20 entries to match the 20 prop rows.
    /// </summary>
    public List<long> m_itemsPrice = new List<long>()
    {
        5,
    8,
    50,
    5000,
    550,
    1000000,
    110000,
    200000000,
    13000000,
    40000000000,
    1500000000,
    4000000000000,
    150000000000,
    400000000000000,
    15000000000000,
    400000000000000,
    3000000000000000,
    40000000000000000,
    3000000000000000,
    40000000000000000
    };

    /// <summary>
    /// Scans the shop item states and keeps the highest even index in state 2 as the income id and
    /// the highest odd index in state 2 as the discount id. A kind with no such index gets -1. For
    /// example, states [2,2,2,1,...] give income id 2 and discount id 1, because index 2 overwrites
    /// index 0 as the loop moves up.
    /// </summary>
    public void GetBestId () {
        int discountId = -1;
        int ImcomeId = -1;
        for (int i = 0; i < ControlsBase<UserBaseControls>.Instance.getShopItemsList ().Count; i++) {
            if (ControlsBase<UserBaseControls>.Instance.getShopItemsList () [i] == 2) {
                if (i % 2 == 0) {
                    ImcomeId = i;
                } else {
                    discountId = i;
                }
            }
        }
        ControlsBase<UserBaseControls>.Instance.setDiscountId (discountId);
        ControlsBase<UserBaseControls>.Instance.setIncomeId (ImcomeId);
    }

    // Start is called before the first frame update
    void Start () {
        // Boost items go first, so the best income and discount ids are stored before RefreshView
        // builds the house rows again and scrolls to the best house.
        RefreshItemsView ();
        RefreshView (true);
    }
    /// 刷新建筑
    public void RefreshView (bool refreshposition = true) {
        InitBuildLayout ();
        // Scrolls only when asked and when the best house id is above 3, moving the content 220
        // per row past the third; a best id of 7 gives y = (7 - 3) * 220 = 880. The buy handlers
        // pass false, so a purchase keeps the current scroll.
        if (refreshposition && ControlsBase<UserBaseControls>.Instance.getBestHomeid () - 3 > 0) {
            m_BuildScroll.localPosition = new Vector3 (0, (ControlsBase<UserBaseControls>.Instance.getBestHomeid () - 3) * 220);
        }
    }
    // 刷新道具
    public void RefreshItemsView () {
        // The best ids are stored first, so the house rows rebuilt next show the current discount
        // badge; a boost purchase lands here, so the house rows redraw along with the boosts.
        GetBestId ();
        InitPropLayout ();
        InitBuildLayout ();
        // Finds the last owned item (state 2) whose next index is available (state 1), with -1
        // when none matches. i only reaches Count - 5, so with 20 items the last pair looked at is
        // 15 and 16. States [2,2,1,1,0,...] match at index 1, giving y = (1 + 1) * 180 = 360; no
        // match puts the list back at y = 0.
        int itemsId = -1;
        for (int i = 0; i < ControlsBase<UserBaseControls>.Instance.getShopItemsList ().Count - 4; i++) {

            if (ControlsBase<UserBaseControls>.Instance.getShopItemsList () [i] == 2 && ControlsBase<UserBaseControls>.Instance.getShopItemsList () [i + 1] == 1) {
                itemsId = i;
            }
        }
        m_PropScroll.localPosition = new Vector3 (0, (itemsId + 1) * 180);
        Debug.Log ("id::::::::" + itemsId);

    }

    // Update is called once per frame
    void Update () {

    }
    // 初始化建筑列表
    void InitBuildLayout () {
        // Collects the scroll content and all its descendants; everything not named Content is
        // destroyed, so the old rows go while the container stays. Unity carries out Destroy at
        // the end of the frame, so the old rows still exist while the new ones are added.
        RectTransform[] list = m_BuildScroll.GetComponentsInChildren<RectTransform> ();

        foreach (var item in list) {
            if (item.name != "Content") { // Content为父物体
                GameObject.Destroy (item.gameObject);
            }
        }
        // Thirty house rows: row i stands for house level i + 1 in getHomePrice, BuildHome,
        // SecondTime and the icon path, while getHomeName and the buy count list take i itself.
        for (int i = 0; i < 30; ++i) {
            GameObject obj = (GameObject) GameObject.Instantiate (Resources.Load ("Prefab/shop/BuildItem"), Vector3.zero, Quaternion.identity);
            obj.SetActive (true);
            obj.transform.SetParent (m_BuildScroll.transform, false);
            obj.transform.localScale = Vector3.one;

            // A for loop's i is one variable for the whole loop, so lambdas that captured it would
            // all see its final value; this copy is new on each pass, so every handler acts on its
            // own row.
            int homeid = i; //内测此方法临时变量才正确
            Transform[] fatherCHList = obj.transform.GetComponentsInChildren<Transform> ();
            foreach (var fatherItem in fatherCHList) {
                switch (fatherItem.name) {
                    case "BuyBtn":
                        // time is the buy count read while drawing, and the handlers below both
                        // check and charge with it. Every successful buy ends in RefreshView, so
                        // the rows are drawn again with the new count.
                        int time = ControlsBase<UserBaseControls>.Instance.getBuyHomeIdTimesList ()[homeid];
                        fatherItem.GetComponent<MoneyEnough>().currentMoney = ControlsBase<UserBaseControls>.Instance.getHomePrice (homeid + 1, time);
                        // Enabled with at least the price; the click checks again, since money
                        // changes after the row is drawn.
                        if (ControlsBase<UserBaseControls>.Instance.getUserMoney () >= ControlsBase<UserBaseControls>.Instance.getHomePrice (homeid + 1, time)) {
                            fatherItem.GetComponent<Button> ().interactable = true;
                        } else {
                            fatherItem.GetComponent<Button> ().interactable = false;
                        }
                        // While the best house id is 3 or less, only row 0 offers a buy button.
                        // Beyond that, rows below best - 2 can be bought: with best = 6, rows 0 to
                        // 3 show the button, row 4 gets the free ad button, row 5 the discount ad
                        // button, and rows 6 and up are locked.
                        if (ControlsBase<UserBaseControls>.Instance.getBestHomeid () <= 3) {
                            if (homeid == 0) {
                                fatherItem.gameObject.SetActive (true);
                                fatherItem.GetComponent<Button> ().onClick.AddListener (delegate () {
                                    if (ControlsBase<UserBaseControls>.Instance.getUserMoney () >= ControlsBase<UserBaseControls>.Instance.getHomePrice (homeid + 1, time)) {
                                        // A result of -1 skips the build and shows the home tip
                                        // instead, with no charge and no change to the buy count.
                                        int index = ControlsBase<UserBaseControls>.Instance.getLocation ();
                                        if (index != -1) {

                                            EazySoundManager.PlaySound (Resources.Load<AudioClip> ("Audio/merge"), ControlsBase<UserBaseControls>.Instance.getMusicVolume ());

                                            //建造
                                            MainViews.Instance.BuildHome (index, homeid + 1);
                                            Util.Singleton<SaveDataControls>.Instance.SavaLocationData ();

                                            //更新购买次数
                                            ControlsBase<UserBaseControls>.Instance.getBuyHomeIdTimesList () [homeid]++;
                                            Util.Singleton<SaveDataControls>.Instance.SavaBuyTimes ();
                                            MainUiViews.Instance.RefreshSecondTime ();
                                            //扣费

                                            ControlsBase<UserBaseControls>.Instance.addUserMoney (-ControlsBase<UserBaseControls>.Instance.getHomePrice (homeid + 1, time));
                                            // Redraws without scrolling, so the price from the
                                            // raised count shows. The charge just above used time,
                                            // the count from before the raise, so it matches the
                                            // price checked at the click.
                                            RefreshView (false);
                                            MainUiViews.Instance.RefreshZhuBtn ();
                                        } else {
                                            MainUiViews.Instance.showTipImage (EnameTipType.home);
                                        }
                                    } else {
                                        // Too little money at click time only disables this
                                        // button; it stays disabled until the list is rebuilt.
                                        fatherItem.GetComponent<Button> ().interactable = false;
                                    }
                                });
                            } else {
                                fatherItem.gameObject.SetActive (false);
                            }
                        } else {
                            // Rows from best - 2 up get no buy button; the ad buttons and the lock
                            // cover them.
                            if (homeid >= ControlsBase<UserBaseControls>.Instance.getBestHomeid () - 2) {
                                fatherItem.gameObject.SetActive (false);
                            } else {

                                fatherItem.gameObject.SetActive (true);
                                fatherItem.GetComponent<Button> ().onClick.AddListener (delegate () {
                                    if (ControlsBase<UserBaseControls>.Instance.getUserMoney () >= ControlsBase<UserBaseControls>.Instance.getHomePrice (homeid + 1, time)) {

                                        int index = ControlsBase<UserBaseControls>.Instance.getLocation ();

                                        if (index != -1) {
                                            EazySoundManager.PlaySound (Resources.Load<AudioClip> ("Audio/merge"), ControlsBase<UserBaseControls>.Instance.getMusicVolume ());
                                            MainViews.Instance.BuildHome (index, homeid + 1);
                                            Util.Singleton<SaveDataControls>.Instance.SavaLocationData ();

                                            //更新购买次数
                                            ControlsBase<UserBaseControls>.Instance.getBuyHomeIdTimesList () [homeid]++;
                                            Util.Singleton<SaveDataControls>.Instance.SavaBuyTimes ();
                                            MainUiViews.Instance.RefreshSecondTime ();
                                            //扣费
                                            ControlsBase<UserBaseControls>.Instance.addUserMoney (-ControlsBase<UserBaseControls>.Instance.getHomePrice (homeid + 1, time));

                                            // Same order as the row 0 handler: build, save, raise
                                            // the count, charge with the count from before the
                                            // raise, then redraw in place.
                                            RefreshView (false);
                                            MainUiViews.Instance.RefreshZhuBtn ();

                                        } else {
                                            MainUiViews.Instance.showTipImage (EnameTipType.home);
                                        }
                                    } else {
                                        fatherItem.GetComponent<Button> ().interactable = false;
                                    }
                                });
                            }
                        }

                        break;
                    case "icon":
                        // Icon for house level homeid + 1; a missing sprite leaves the prefab's
                        // own image.
                        Sprite sprite = Resources.Load<Sprite> ("Texture/Shop/house_" + (homeid + 1));
                        if (sprite != null) {
                            fatherItem.GetComponent<Image> ().sprite = sprite;
                        }
                        // Rows at or past the best house, except row 0, are the locked ones: black
                        // icon, empty price and the lock shown.
                        if (homeid >= ControlsBase<UserBaseControls>.Instance.getBestHomeid () && homeid != 0) { //最新车变黑色
                            fatherItem.GetComponent<Image> ().color = Color.black;
                        }
                        break;
                    case "name":
                        fatherItem.GetComponent<Text> ().text = ControlsBase<UserBaseControls>.Instance.getHomeName (homeid);
                        break;
                    case "second":
                        // Income per second for house level homeid + 1, formatted by MoneyFormat
                        // with "/s" added.
                        fatherItem.GetComponent<Text> ().text = ControlsBase<UserBaseControls>.Instance.MoneyFormat (ControlsBase<UserBaseControls>.Instance.SecondTime (homeid + 1)) + "/s";
                        break;
                    case "money":
                        if (homeid >= ControlsBase<UserBaseControls>.Instance.getBestHomeid () && homeid != 0) { //最新车隐藏钱数
                            fatherItem.GetComponent<Text> ().text = string.Empty;
                        } else {
                            // The price label uses the current buy count, the same value the buy
                            // button checks and charges.
                            fatherItem.GetComponent<Text> ().text = ControlsBase<UserBaseControls>.Instance.MoneyFormat (ControlsBase<UserBaseControls>.Instance.getHomePrice (homeid + 1, ControlsBase<UserBaseControls>.Instance.getBuyHomeIdTimesList () [homeid]));
                        }
                        break;
                    case "lockBtn":
                        if (homeid >= ControlsBase<UserBaseControls>.Instance.getBestHomeid () && homeid != 0) { //最新车显示解锁
                            fatherItem.gameObject.SetActive (true);
                        } else {
                            fatherItem.gameObject.SetActive (false);
                        }
                        break;
                    case "discountBtn": //折扣宣传
                        // The discount ad button sits on the row just below the best house, never
                        // on row 0.
                        if (homeid == ControlsBase<UserBaseControls>.Instance.getBestHomeid () - 1 && homeid != 0) {
                            fatherItem.gameObject.SetActive (true);
                            AwardIsCashBtn btnLogic = fatherItem.gameObject.GetComponent<AwardIsCashBtn> ();
                            fatherItem.GetComponent<Button> ().onClick.AddListener (delegate () {
                                //扣费
                                if (ControlsBase<UserBaseControls>.Instance.getUserMoney () >= ControlsBase<UserBaseControls>.Instance.getHomePrice (homeid + 1, ControlsBase<UserBaseControls>.Instance.getBuyHomeIdTimesList () [homeid]) / 2) {
                                    int index = ControlsBase<UserBaseControls>.Instance.getLocation ();
                                    if (index != -1) {

                                        // The build, saves, count raise, charge and redraw all run
                                        // inside the first callback passed to ShowRwAd; the other
                                        // two callbacks are empty.
                                        ControlsBase<AdControl>.Instance.ShowRwAd ("1", delegate () {

                                            ControlsBase<UserBaseControls>.Instance.CheckTask (1);

                                            ControlsBase<UserBaseControls>.Instance.setIsCashAd(false);

                                            EazySoundManager.PlaySound (Resources.Load<AudioClip> ("Audio/merge"), ControlsBase<UserBaseControls>.Instance.getMusicVolume ());
                                            // Unlike the plain buy, this path clears the location
                                            // with Delect before the house is built there.
                                            MainViews.Instance.Delect (index);
                                            MainViews.Instance.BuildHome (index, homeid + 1);
                                            Util.Singleton<SaveDataControls>.Instance.SavaLocationData ();

                                            // Read before the increment, so the charge is half
                                            // the price the row stands at, as checked.
                                            int buyTimes = ControlsBase<UserBaseControls>.Instance.getBuyHomeIdTimesList () [homeid];
                                            //更新购买次数
                                            ControlsBase<UserBaseControls>.Instance.getBuyHomeIdTimesList () [homeid]++;
                                            Util.Singleton<SaveDataControls>.Instance.SavaBuyTimes ();
                                            MainUiViews.Instance.RefreshSecondTime ();
                                            //扣费

                                            ControlsBase<UserBaseControls>.Instance.addUserMoney (-ControlsBase<UserBaseControls>.Instance.getHomePrice (homeid + 1, buyTimes) / 2);
                                            RefreshView (false);
                                            MainUiViews.Instance.RefreshZhuBtn ();

                                            ControlsBase<AndroidControl>.Instance.CallAndroidUseToolsFunc ("UseTools", "激励-折扣买车");

                                        }, delegate () {

                                        }, delegate () {

                                        });

                                    } else {
                                        MainUiViews.Instance.showTipImage (EnameTipType.home);
                                    }
                                } else {

                                }
                            });
                        } else {
                            fatherItem.gameObject.SetActive (false);
                        }
                        break;
                    case "adfreeBtn": //免费宣传
                        // The free ad button sits on the row two below the best house, never on
                        // row 0. There is no money check and no charge, but the buy count is still
                        // raised and saved as for a paid buy, so the redrawn row prices this house
                        // at the next count.
                        if (homeid == ControlsBase<UserBaseControls>.Instance.getBestHomeid () - 2 && homeid != 0) {
                            fatherItem.gameObject.SetActive (true);
                            AwardIsCashBtn freeBtnLogic = fatherItem.gameObject.GetComponent<AwardIsCashBtn> ();
                            fatherItem.GetComponent<Button> ().onClick.AddListener (delegate () {

                                int index = ControlsBase<UserBaseControls>.Instance.getLocation ();
                                if (index != -1) {

                                    ControlsBase<AdControl>.Instance.ShowRwAd ("1", delegate () {

                                        ControlsBase<UserBaseControls>.Instance.CheckTask (1);
                                        
                                        ControlsBase<UserBaseControls>.Instance.setIsCashAd(false);

                                        EazySoundManager.PlaySound (Resources.Load<AudioClip> ("Audio/merge"), ControlsBase<UserBaseControls>.Instance.getMusicVolume ());
                                        MainViews.Instance.BuildHome (index, homeid + 1);
                                        Util.Singleton<SaveDataControls>.Instance.SavaLocationData ();

                                        //更新购买次数
                                        ControlsBase<UserBaseControls>.Instance.getBuyHomeIdTimesList () [homeid]++;
                                        Util.Singleton<SaveDataControls>.Instance.SavaBuyTimes ();

                                        MainUiViews.Instance.RefreshSecondTime ();

                                        RefreshView (false);
                                        MainUiViews.Instance.RefreshZhuBtn ();

                                        ControlsBase<AndroidControl>.Instance.CallAndroidUseToolsFunc ("UseTools", "激励-免费买车");
                                    }, delegate () {

                                    }, delegate () {

                                    });

                                } else {
                                    MainUiViews.Instance.showTipImage (EnameTipType.home);
                                }
                            });
                        } else {
                            fatherItem.gameObject.SetActive (false);
                        }
                        break;
                    case "discount": //折扣
                        // The discount badge needs a stored discount id and is hidden on locked
                        // rows. Its sprite number is (discount id + 1) / 2 in integer division, so
                        // ids 1, 3 and 5 give 1, 2 and 3.
                        if (ControlsBase<UserBaseControls>.Instance.getDicountId () == -1) {
                            fatherItem.gameObject.SetActive (false);
                        } else {
                            if (homeid >= ControlsBase<UserBaseControls>.Instance.getBestHomeid () && homeid != 0) {
                                fatherItem.gameObject.SetActive (false);
                            } else {
                                fatherItem.gameObject.SetActive (true);
                                Sprite discountSprite = Resources.Load<Sprite> ("Texture/newshop/dicount" + (ControlsBase<UserBaseControls>.Instance.getDicountId () + 1) / 2);
                                if (discountSprite != null) {
                                    fatherItem.GetComponent<Image> ().sprite = discountSprite;
                                }
                            }
                        }

                        break;
                }
            }
        }
    }

    public void BuyHome (int homeid) {

    }
    /// <summary>
    /// Rebuilds the 20 boost rows from the shop item states, clearing the old rows first the same
    /// way as the house list. State 0 shows the lock, 1 shows the price and buy button, and 2 shows
    /// the equipped mark.
    /// </summary>
    void InitPropLayout () {
        RectTransform[] list = m_PropScroll.GetComponentsInChildren<RectTransform> ();

        foreach (var item in list) {
            if (item.name != "Content") { // Content为父物体
                GameObject.Destroy (item.gameObject);
            }
        }
        for (int i = 0; i < 20; ++i) {
            GameObject obj = (GameObject) GameObject.Instantiate (Resources.Load ("Prefab/shop/PropItem"), Vector3.zero, Quaternion.identity);
            obj.SetActive (true);
            obj.transform.SetParent (m_PropScroll.transform, false);
            obj.transform.localScale = Vector3.one;
            int homeid = i; //内测此方法临时变量才正确
            Transform[] fatherCHList = obj.transform.GetComponentsInChildren<Transform> ();
            foreach (var fatherItem in fatherCHList) {
                switch (fatherItem.name) {
                    case "BuyBtn":
                        if (ControlsBase<UserBaseControls>.Instance.getShopItemsList () [homeid] == 1) {
                            fatherItem.gameObject.SetActive (true);
                            // The price is handed to MyCoinEnough on the button, and the click
                            // still compares coin itself before spending.
                            fatherItem.GetComponent<MyCoinEnough>().currentMycoin = m_itemsPrice[homeid];
                            fatherItem.GetComponent<Button> ().onClick.AddListener (delegate () {
                                if (ControlsBase<UserBaseControls>.Instance.getMyCoin () >= m_itemsPrice[homeid]) {
                                    ControlsBase<UserBaseControls>.Instance.addMyCoin (-m_itemsPrice[homeid]);
                                    // Marks the item equipped and opens index + 2. Even and odd
                                    // ids alternate between income and discount, so this is the
                                    // next item of the same kind: buying 3 opens 5.
                                    ControlsBase<UserBaseControls>.Instance.changeShopItemsList (homeid, 2);
                                    // Only the 20 boost rows can be opened.
                                    if (homeid + 2 < 20) {
                                        ControlsBase<UserBaseControls>.Instance.changeShopItemsList (homeid + 2, 1);
                                    }
                                    Util.Singleton<SaveDataControls>.Instance.SavaShopItems ();
                                    // Rebuilds both lists, so new best ids reach the house rows,
                                    // for example a new discount badge.
                                    RefreshItemsView ();
                                    MainUiViews.Instance.RefreshIncomeTip();
                                }
                            });
                        } else {
                            fatherItem.gameObject.SetActive (false);
                        }
                        break;
                    case "icon":
                        Sprite sprite = Resources.Load<Sprite> ("Texture/newshop/items/icon_" + (homeid + 1));
                        if (sprite != null) {
                            fatherItem.GetComponent<Image> ().sprite = sprite;
                        }
                        break;
                    case "level":
                        if (homeid % 2 == 0) {
                            // Ids pair up into levels by (id + 2) / 2: ids 0 and 1 are level 1 and
                            // ids 2 and 3 are level 2. Even ids take the Tax line and odd ids the
                            // Discount line.
                            fatherItem.GetComponent<Text> ().text = "Tax( lv " + ((homeid + 2) / 2) + ")";
                        } else {
                            fatherItem.GetComponent<Text> ().text = "Discount( lv " + ((homeid + 2) / 2) + ")";
                        }
                        break;
                    case "introduce":
                        if (homeid % 2 == 0) {
                            // The percentage comes from m_Datainfo at the same index as the item.
                            fatherItem.GetComponent<Text> ().text = "All houses income increased by " + m_Datainfo[homeid] + "%";
                        } else {
                            fatherItem.GetComponent<Text> ().text = "All houses get " + m_Datainfo[homeid] + "% discount";
                        }
                        break;
                    case "equippedBtn":
                        if (ControlsBase<UserBaseControls>.Instance.getShopItemsList () [homeid] == 2) {
                            fatherItem.gameObject.SetActive (true);
                        } else {
                            fatherItem.gameObject.SetActive (false);
                        }

                        break;
                    case "money":
                        if (ControlsBase<UserBaseControls>.Instance.getShopItemsList () [homeid] == 1) {
                            fatherItem.gameObject.SetActive (true);
                            fatherItem.GetComponent<Text> ().text = ControlsBase<UserBaseControls>.Instance.MoneyFormat (m_itemsPrice[homeid]);
                        } else {
                            fatherItem.gameObject.SetActive (false);
                        }

                        break;
                    case "lockBtn":
                        if (ControlsBase<UserBaseControls>.Instance.getShopItemsList () [homeid] == 0) {
                            fatherItem.gameObject.SetActive (true);
                        } else {
                            fatherItem.gameObject.SetActive (false);
                        }

                        break;

                }
            }
        }

    }

    public void CloseBtn () {
        // Only slides the panel over 0.5 seconds to local x 725; its GameObject stays active.
        this.transform.DOLocalMoveX (725, 0.5f); //id 2 原始 pos
    }
 

}
