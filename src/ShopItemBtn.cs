/*
 * Drives one shop item button whose mode is set from outside through RefreshType. The mode picks
 * which child in m_BtnGameObjectList is visible. In buy mode a click spends coin on the item,
 * marks it equipped, opens the item two places on, saves the shop items and refreshes the income
 * tip.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

public class ShopItemBtn : MonoBehaviour {
    /// <summary>
    /// Index of this item into m_itemsPrice and into the shop item state list; the unlock step in
    /// OnClick bounds the next index by 20.
    /// </summary>
    public int homeid;
    //  1,购买,2,装备,3已装备
    public int btnType = 1;
    public Image m_MoneyImage;
    public List<GameObject> m_BtnGameObjectList = new List<GameObject> ();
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

    // Start is called before the first frame update
    void Start () {
        gameObject.GetComponent<Button> ().onClick.AddListener (OnClick);
    }

    public void RefreshType (int type) {
        btnType = type;
        switch (type) {
            case 1:
                m_MoneyImage.GetComponent<MyCoinEnough> ().currentMycoin = m_itemsPrice[homeid];
                break;
            case 2:
                break;
            case 3:
                break;
        }
        // Mode n shows entry n - 1 and hides the rest, so mode 2 shows only entry 1; a mode
        // outside 1 to Count hides them all.
        for (int i = 0; i < m_BtnGameObjectList.Count; i++) {
            if (type == (i + 1)) {
                m_BtnGameObjectList[i].SetActive (true);
            } else {
                m_BtnGameObjectList[i].SetActive (false);
            }
        }
    }
    public void OnClick () {
        switch (btnType) {
            case 1:
                // Only buy mode acts: the coin check, the charge and both state changes run
                // together or not at all, and modes 2 and 3 do nothing on click.
                if (ControlsBase<UserBaseControls>.Instance.getMyCoin () >= m_itemsPrice[homeid]) {
                    ControlsBase<UserBaseControls>.Instance.addMyCoin (-m_itemsPrice[homeid]);
                    ControlsBase<UserBaseControls>.Instance.changeShopItemsList (homeid, 2);
                    if (homeid + 2 < 20) {
                        ControlsBase<UserBaseControls>.Instance.changeShopItemsList (homeid + 2, 1);
                    }
                    Util.Singleton<SaveDataControls>.Instance.SavaShopItems ();
                    MainUiViews.Instance.RefreshIncomeTip();
                }
                break;
            case 2:
                break;
            case 3:
                break;

        }
    }

    // Update is called once per frame
    void Update () {

    }
}
