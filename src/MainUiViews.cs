using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main screen over the board: income per second, the owned upgrades, the coin texts over the
/// tiles, the main buy button, the tip, and the popups it opens (guide, offline earnings, award).
/// </summary>
public class MainUiViews : MonoBehaviour
{
    public static MainUiViews Instance;

    public GameObject m_GuaildVIews;
    /// <summary>The payout text over each tile, tile id i + 1 at index i.</summary>
    public Text[] m_CoinText;
    /// <summary>While false, houses skip their payouts.</summary>
    public bool isShowText = true;
    public Text m_SecondText;
    public Text m_IncomeTipText;
    public ShopBuildBtn m_ZhuBtn;
    /// <summary>The main screen's upgrade button; RefreshIncomeTip points it at the first upgrade for sale.</summary>
    public ShopItemBtn m_UpgradeBtn;
    public GameObject m_TipImage;
    public GameObject m_OfflineViews;
    public TaskAwardView m_AwardView;
    public NewShopViews m_NewShopViews;
    /// <summary>Each wheel sector pays this many seconds of the board's income.</summary>
    public int[] m_GambleSeconds = { 60, 120, 180, 300, 600, 1200 };

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        for (int i = 0; i < m_CoinText.Length; i++)
        {
            m_CoinText[i].gameObject.SetActive(false);
            m_CoinText[i].transform.localPosition = GetUIPosByScreen(MainViews.Instance.m_LocationPosition[i]);
        }
        RefreshIncomeTip();
        if (!ControlsBase<UserBaseControls>.Instance.getIsFirst())
        {
            m_GuaildVIews.SetActive(true);
            m_GuaildVIews.GetComponent<GuildViews>().ShowOneStep();
        }
        else
        {
            m_GuaildVIews.SetActive(false);
        }
        if (ControlsBase<UserBaseControls>.Instance.getOfflineMoney() > 0)
        {
            m_OfflineViews.SetActive(true);
        }
    }

    /// <summary>The screen position over a point of the board; the board and the screen share units here.</summary>
    public Vector3 GetUIPosByScreen(Vector3 position)
    {
        return new Vector3(position.x, position.y + 80, 0);
    }

    /// <summary>Pays the prize of wheel sector type (0 to 5) and shows it in the award popup.</summary>
    public void ShowAwardViews(int type)
    {
        long award = ControlsBase<UserBaseControls>.Instance.getSecondTimes() * m_GambleSeconds[type];
        ControlsBase<UserBaseControls>.Instance.addUserMoney(award);
        m_AwardView.gameObject.SetActive(true);
        m_AwardView.setNum(award);
    }

    public void PlayOfflineEffect()
    {
        MainViews.Instance.PlayEffect("Prefab/myfx/boomcircle", transform);
    }

    public void RefreshSecondTime()
    {
        m_SecondText.text = ControlsBase<UserBaseControls>.Instance.MoneyFormat(ControlsBase<UserBaseControls>.Instance.getSecondTimes()) + "/s";
    }

    /// <summary>Shows the tip for a moment; home is the only kind.</summary>
    public void showTipImage(EnameTipType type)
    {
        m_TipImage.SetActive(true);
        DOTween.Sequence().AppendInterval(1.5f).AppendCallback(() => m_TipImage.SetActive(false));
    }

    /// <summary>Points the main buy button at the best house sold for cash, as the shop sells them.</summary>
    public void RefreshZhuBtn()
    {
        int best = ControlsBase<UserBaseControls>.Instance.getBestHomeid();
        m_ZhuBtn.homeid = best <= 4 ? 0 : best - 4;
        m_ZhuBtn.RefreshType(1);
    }

    /// <summary>
    /// Applies the owned upgrades and shows their percents; from the start of a run on, before
    /// any shop panel has opened, prices and income count them. The upgrade button then offers
    /// the first upgrade for sale, or shows them all owned.
    /// </summary>
    public void RefreshIncomeTip()
    {
        m_NewShopViews.GetBestId();
        UserBaseControls user = ControlsBase<UserBaseControls>.Instance;
        m_IncomeTipText.text = "Income +" + user.getIncomePercent() + "%  Discount " + user.getDiscountPercent() + "%";
        RefreshSecondTime();
        RefreshZhuBtn();
        int forSale = user.getShopItemsList().IndexOf(1);
        if (forSale >= 0) m_UpgradeBtn.homeid = forSale;
        m_UpgradeBtn.RefreshType(forSale >= 0 ? 1 : 3);
    }
}
