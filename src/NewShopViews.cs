/*
 * Shop screen with two lists: 30 house rows, whose ShopBuildBtn components do the buying, and 20
 * upgrade items bought with coins. Both lists are built from Resources prefabs and filled by
 * finding each child by name, with every value read from the shared UserBaseControls instance.
 * Item states are 0 (lock button shown), 1 (price and buy button shown) and 2 (equipped marker
 * shown, set by buying). Buying an item unlocks the next level of the same kind, saves, and calls
 * RefreshItemsView. That method recomputes the income and discount ids and rebuilds both lists, so
 * the house rows show the new discount.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using Hellmade.Sound;

public class NewShopViews : MonoBehaviour
{
    public Transform m_Bg;
    public Transform m_BuildScroll;
    public Transform m_PropScroll;
    public Text m_MyCoinText;
    public Text m_moneyText;
    /// <summary>
    /// Percent per upgrade item, indexed like the items. Even entries appear as the income increase
    /// and odd entries as the discount.
    /// </summary>
    public List<int> m_Datainfo;
    /// <summary>
    /// Coin price per upgrade item, indexed like m_Datainfo. Each buy button checks it and deducts
    /// it.
    /// </summary>
    public List<long> m_itemsPrice;
    int m_Itemsposition;

    /// <summary>
    /// The 30 house rows made by InitViews; RefreshBuildViews indexes 0 to 29 in this list.
    /// </summary>
    public List<GameObject> m_BuildGameObject;

    public NewShopViews()
    {
        // These lists are construction defaults. Because the fields are public, Unity
        // serialization may replace them with values saved on the object.
        List<int> list = new List<int>();

        list.Add(5);
        list.Add(5);
        list.Add(10);
        list.Add(15);
        list.Add(20);
        list.Add(25);
        list.Add(40);
        list.Add(35);
        list.Add(70);
        list.Add(50);
        list.Add(110);
        list.Add(55);
        list.Add(160);
        list.Add(60);
        list.Add(225);
        list.Add(65);
        list.Add(500);
        list.Add(75);
        list.Add(1000);
        list.Add(85);
        m_Datainfo = list;
        List<long> list1 = new List<long>();
        list1.Add(5);
        list1.Add(8);
        list1.Add(50);
        list1.Add(5000);
        list1.Add(550);
        list1.Add(1000000);
        list1.Add(110000);
        list1.Add(200000000);
        list1.Add(13000000);
        list1.Add(40000000000);
        list1.Add(1500000000);
        list1.Add(4000000000000);
        list1.Add(150000000000);
        list1.Add(400000000000000);
        list1.Add(15000000000000);
        list1.Add(400000000000000);
        list1.Add(3000000000000000);
        list1.Add(40000000000000000);
        list1.Add(3000000000000000);
        list1.Add(40000000000000000);
        m_itemsPrice = list1;
        m_BuildGameObject = new List<GameObject>();
    }
    // Use this for initialization
    void Start()
    {
        InitViews();
        // The item list starts hidden, so the house list is shown first.
        m_PropScroll.parent.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        m_MyCoinText.text = ControlsBase<UserBaseControls>.Instance.MoneyFormat(ControlsBase<UserBaseControls>.Instance.getMyCoin());
        m_moneyText.text = ControlsBase<UserBaseControls>.Instance.MoneyFormat(ControlsBase<UserBaseControls>.Instance.getUserMoney());
    }

    public void ShowEffect()
    {
        // A zero-length tween sets scale 0.5 at once, then the second one grows it to full size
        // over 0.2 s.
        m_Bg.DOScale(0.5f, 0.0f);
        m_Bg.DOScale(1.0f, 0.2f);
    }

    public void InitViews()
    {
        // GetComponentsInChildren also returns m_BuildScroll itself, so it survives only if its
        // name is Content. Destroy removes the other rows at the end of the frame, not at once.
        RectTransform[] transforms1 = m_BuildScroll.GetComponentsInChildren<RectTransform>();
        foreach (RectTransform tran in transforms1)
        {
            if (tran.name != "Content")
            {
                Destroy(tran.gameObject);
            }
        }

        // Exactly 30 rows, matching the loop bound in RefreshBuildViews.
        for (int a = 0; a < 30; a++)
        {
            GameObject tempGameObject = (GameObject)Instantiate(Resources.Load("Prefab/shop/NewBuildItem"), Vector3.zero, Quaternion.identity);
            tempGameObject.SetActive(true);
            tempGameObject.transform.SetParent(m_BuildScroll.transform, false);
            tempGameObject.transform.localScale = Vector3.one;
            m_BuildGameObject.Add(tempGameObject);
        }

        InitPropLayout();
        RefreshBuildViews();
    }

    public void RefreshLocation()
    {
        // Each level of the best house above 4 scrolls 240 units, so best 7 gives y 720.
        if (ControlsBase<UserBaseControls>.Instance.getBestHomeid() >= 4)
        {
            m_BuildScroll.localPosition = new Vector3(0, (ControlsBase<UserBaseControls>.Instance.getBestHomeid() - 4) * 240, 0);
        }
    }

    public void RefreshBuildViews()
    {
        for (int i = 0; i < 30; i++)
        {
            int id = i;
            // Passing true includes inactive children, so hidden parts are still found by name.
            Transform[] transform1 = m_BuildGameObject[i].transform.GetComponentsInChildren<Transform>(true);
            foreach (Transform tra in transform1)
            {
                switch (tra.name)
                {
                    case "Button":
                        ShopBuildBtn tempBtn = tra.GetComponent<ShopBuildBtn>();
                        // homeid is the 0-based row; the house level it stands for is homeid + 1.
                        tempBtn.homeid = id;
                        // Up to best house 4, only row 0 gets type 1 and all other rows get type
                        // 4, which OnClick ignores.
                        if (ControlsBase<UserBaseControls>.Instance.getBestHomeid() <= 4)
                        {
                            if (id == 0)
                            {
                                tempBtn.RefreshType(1);
                            }
                            else
                            {
                                tempBtn.RefreshType(4);
                            }
                            break;
                        }
                        // Relative to best b: row b - 2 gets type 3 (ad plus half price), row b -
                        // 3 gets type 2 (free after an ad), rows b - 1 and up get type 4, and
                        // lower rows get type 1. With b = 10, rows 0 to 6 are type 1, row 7 is
                        // type 2, row 8 is type 3, and rows 9 and up are type 4.
                        if (id == ControlsBase<UserBaseControls>.Instance.getBestHomeid() - 2)
                        {
                            tempBtn.RefreshType(3);
                        }
                        else
                            if (id == ControlsBase<UserBaseControls>.Instance.getBestHomeid() - 3)
                            {
                                tempBtn.RefreshType(2);
                            }
                            else
                                if (id >= ControlsBase<UserBaseControls>.Instance.getBestHomeid() - 1)
                                {
                                    tempBtn.RefreshType(4);
                                }
                                else
                                {
                                    tempBtn.RefreshType(1);
                                }
                        break;
                    case "icon":
                        Sprite tempSprite1 = Resources.Load<Sprite>("Texture/Shop/house_" + (id + 1));
                        if (tempSprite1 != null)
                        {
                            tra.GetComponent<Image>().sprite = tempSprite1;
                        }
                        // Rows at or past the best house are drawn black, except row 0, which
                        // stays white. With best 10, rows 10 to 29 are black.
                        if (id >= ControlsBase<UserBaseControls>.Instance.getBestHomeid() && id != 0)
                        {
                            tra.GetComponent<Image>().color = Color.black;
                        }
                        else
                        { tra.GetComponent<Image>().color = Color.white; }
                        break;
                    case "discount":
                        // -1 means no discount item is equipped, as set by GetBestId.
                        if (ControlsBase<UserBaseControls>.Instance.getDicountId() == -1)
                        {
                            tra.gameObject.SetActive(false);
                        }
                        else
                            if (id >= ControlsBase<UserBaseControls>.Instance.getBestHomeid() && id != 0)
                            {
                                tra.gameObject.SetActive(false);
                            }
                            else
                            {
                                tra.gameObject.SetActive(true);
                                // The division binds before the string concatenation, so the
                                // discount id maps to a sprite number: id 3 gives (3 + 1) / 2 = 2,
                                // and id 1 gives 1.
                                Sprite tempSprite = Resources.Load<Sprite>("Texture/newshop/dicount" + (ControlsBase<UserBaseControls>.Instance.getDicountId() + 1) / 2);
                                if (tempSprite != null)
                                {
                                    tra.GetComponent<Image>().sprite = tempSprite;
                                }
                            }
                        break;
                    case "name":
                        tra.GetComponent<Text>().text = ControlsBase<UserBaseControls>.Instance.getHomeName(id);
                        break;
                    case "second":
                        // Takes id + 1, the house level, as elsewhere in this row.
                        tra.GetComponent<Text>().text = ControlsBase<UserBaseControls>.Instance.MoneyFormat(ControlsBase<UserBaseControls>.Instance.SecondTime((id + 1))) + "/s";
                        break;
                }
            }
        }

    }

    void InitPropLayout()
    {
        // Same clearing as InitViews: m_PropScroll survives only if it is named Content.
        RectTransform[] transforms1 = m_PropScroll.GetComponentsInChildren<RectTransform>();
        foreach (RectTransform tran in transforms1)
        {

            if (tran.name != "Content")
            {
                Destroy(tran.gameObject);
            }
        }

        for (int a = 0; a < 20; a++)
        {
            GameObject tempGameObject = (GameObject)Instantiate(Resources.Load("Prefab/shop/PropItem"), Vector3.zero, Quaternion.identity);
            tempGameObject.SetActive(true);
            tempGameObject.transform.SetParent(m_PropScroll.transform, false);
            tempGameObject.transform.localScale = Vector3.one;
            // A per-iteration copy. Without it, the click lambda below would capture the loop
            // variable a, which every iteration shares.
            int homeid = a;
            // With no true argument only active children are visited, unlike RefreshBuildViews.
            Transform[] transform1 = tempGameObject.transform.GetComponentsInChildren<Transform>();
            foreach (Transform tra in transform1)
            {
                switch (tra.name)
                {
                    case "BuyBtn":
                        if (ControlsBase<UserBaseControls>.Instance.getShopItemsList()[homeid] == 1)
                        {
                            tra.gameObject.SetActive(true);
                            tra.GetComponent<MyCoinEnough>().currentMycoin = m_itemsPrice[homeid];
                            tra.GetComponent<Button>().onClick.AddListener(() =>
                            {
                                EazySoundManager.PlaySound(Resources.Load<AudioClip>("Audio/click"), ControlsBase<UserBaseControls>.Instance.getMusicVolume());
                                // Coins are checked when the button is clicked; with too few, the
                                // click only plays the sound.
                                if (ControlsBase<UserBaseControls>.Instance.getMyCoin() >= m_itemsPrice[homeid])
                                {
                                    ControlsBase<UserBaseControls>.Instance.addMyCoin(-m_itemsPrice[homeid]);
                                    // Equips this item and unlocks homeid + 2, the next level of
                                    // the same kind: buying item 4 (Tax lv 3) unlocks item 6 (Tax
                                    // lv 4). Items 18 and 19 unlock nothing.
                                    ControlsBase<UserBaseControls>.Instance.changeShopItemsList(homeid, 2);
                                    if (homeid + 2 < 20)
                                    {
                                        ControlsBase<UserBaseControls>.Instance.changeShopItemsList(homeid + 2, 1);
                                    }
                                    // Saves the new states before RefreshItemsView destroys and
                                    // rebuilds every item, including this one.
                                    Util.Singleton<SaveDataControls>.Instance.SavaShopItems();
                                    RefreshItemsView(homeid);
                                    MainUiViews.Instance.RefreshIncomeTip();
                                }
                            });
                        }
                        else
                        {
                            tra.gameObject.SetActive(false);
                        }
                        break;
                    case "icon":
                        Sprite tempSprite1 = Resources.Load<Sprite>("Texture/newshop/items/icon_" + (homeid + 1));
                        if (tempSprite1 != null)
                        {
                            tra.GetComponent<Image>().sprite = tempSprite1;
                            tra.GetComponent<Image>().SetNativeSize();
                        }
                        break;
                    case "level":
                        // Each pair of items shares a level of (homeid + 2) / 2: items 0 and 1 are
                        // lv 1, and items 4 and 5 are lv 3.
                        if (homeid % 2 == 0)
                        {
                            tra.GetComponent<Text>().text = "Tax( lv " + (((homeid + 2) / 2)) + ")";
                        }
                        else
                        {
                            tra.GetComponent<Text>().text = "Discount( lv " + (((homeid + 2) / 2)) + ")";
                        }
                        break;
                    case "introduce":
                        if (homeid % 2 == 0)
                        {
                            tra.GetComponent<Text>().text = "All houses income increased by <color=yellow>" + m_Datainfo[homeid] + "%</color>";
                        }
                        else
                        {
                            tra.GetComponent<Text>().text = "All houses get  <color=yellow>" + m_Datainfo[homeid] + "%</color> discount";
                        }
                        break;
                    case "equippedBtn":
                        if (ControlsBase<UserBaseControls>.Instance.getShopItemsList()[homeid] == 2)
                        {
                            tra.gameObject.SetActive(true);

                        }
                        else
                        {
                            tra.gameObject.SetActive(false);
                        }
                        break;
                    case "money":
                        if (ControlsBase<UserBaseControls>.Instance.getShopItemsList()[homeid] == 1)
                        {
                            tra.gameObject.SetActive(true);
                            tra.GetComponent<Text>().text = ControlsBase<UserBaseControls>.Instance.MoneyFormat(m_itemsPrice[homeid]);
                        }
                        else
                        {
                            tra.gameObject.SetActive(false);
                        }
                        break;
                    case "lockBtn":
                        if (ControlsBase<UserBaseControls>.Instance.getShopItemsList()[homeid] == 0)
                        {
                            tra.gameObject.SetActive(true);
                        }
                        else
                        {
                            tra.gameObject.SetActive(false);
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// The default -1 puts the item list at y 0.
    /// </summary>
    public void RefreshItemsView(int id = -1)
    {
        // Runs first because RefreshBuildViews reads the discount id it sets.
        GetBestId();
        InitPropLayout();
        RefreshBuildViews();
        // The offset grows by 240 per item: id 4 gives y 1200.
        m_PropScroll.localPosition = new Vector3(0, (id + 1) * 240, 0);
        Debug.Log("id::::::::" + id);
    }

    public void GetBestId()
    {
        // Stays -1 when no item of that kind is equipped.
        int discount = -1;
        int interest = -1;
        // The loop keeps the last match, so each id ends as the highest equipped index of its
        // parity. With items 0, 1 and 2 equipped, income is 2 and discount is 1.
        for (int i = 0; i < ControlsBase<UserBaseControls>.Instance.getShopItemsList().Count; i++)
        {
            if (ControlsBase<UserBaseControls>.Instance.getShopItemsList()[i] == 2)
            {
                if (i % 2 == 0)
                {
                    interest = i;
                }
                else
                {
                    discount = i;
                }
            }
        }
        ControlsBase<UserBaseControls>.Instance.setDiscountId(discount);
        ControlsBase<UserBaseControls>.Instance.setIncomeId(interest);
    }

    public void Close()
    {
        gameObject.SetActive(false);
        // The int overload excludes 100, so values run from 0 to 99 and the ad follows 30 out of
        // 100 closes.
        int random = UnityEngine.Random.Range(0, 100);
        if (random < 30)
        {
            ControlsBase<AndroidControl>.Instance.CallAndroidUseToolsFunc("UseTools", "插屏-商城关闭按钮");
            // Both callbacks are empty; the panel is already hidden, so nothing waits on the ad's
            // result.
            ControlsBase<AdControl>.Instance.ShowIntAd("1", delegate {
                return;
            }, delegate {
                return;
            });
        }
    }
}
