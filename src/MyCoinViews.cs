/*
 * Trades cash for coins at 10,000 cash per coin, with num as the chosen coin count shared by every
 * handler. The plus, minus, min, max and typed-input handlers change num and then call Refresh,
 * which writes num back to the input field and shows its cash price. Update re-reads both balances
 * every frame to enable or disable the exchange button and to update the totals. Start hides the
 * five sections at zero scale, OpenAnimation pops them in one after another, and closeBtn zeroes
 * them again and destroys the spawned effects before hiding the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class MyCoinViews : MonoBehaviour
{
    public InputField m_InputFile;
    public Text m_ShowText;
    public Text m_moneyText;
    public Button exChangeBtn;
    public Text m_MyCoinText;
    public Transform m_Top;
    public Transform m_mid;
    public Transform m_calc;
    public Transform m_jinbi;
    public Transform m_closeBtn;
    public Transform m_EffectParent;
    /// <summary>
    /// Coins to buy. The handlers keep it at 1 or more, so the cash price is num * 10000.
    /// </summary>
    long num;
    /// <summary>
    /// Effects spawned by PlayEffect, destroyed together in closeBtn.
    /// </summary>
    List<GameObject> m_effectGO = new List<GameObject>();
    // Use this for initialization
    void Start()
    {
        num = 1;
        m_Top.localScale = new Vector3(0, 0, 0);
        m_mid.localScale = new Vector3(0, 0, 0);
        m_calc.localScale = new Vector3(0, 0, 0);
        m_jinbi.localScale = new Vector3(0, 0, 0);
        m_closeBtn.localScale = new Vector3(0, 0, 0);

    }

    public void OpenAnimation()
    {
        // Each section takes 0.3 s and starts when the one before it ends: top at 0 s, mid at 0.3
        // s, calc at 0.6 s, then coins and the close button together at 0.9 s, so all are full
        // size by 1.2 s.
        m_Top.DOScale(new Vector3(1, 1, 1), 0.3f).SetEase(Ease.OutBack);////缩放效果
        m_mid.DOScale(new Vector3(1, 1, 1), 0.3f).SetEase(Ease.OutBack).SetDelay(0.3f);////缩放效果
        m_calc.DOScale(new Vector3(1, 1, 1), 0.3f).SetEase(Ease.OutBack).SetDelay(0.6f);////缩放效果
        m_jinbi.DOScale(new Vector3(1, 1, 1), 0.3f).SetEase(Ease.OutBack).SetDelay(0.9f);////缩放效果
        m_closeBtn.DOScale(new Vector3(1, 1, 1), 0.3f).SetEase(Ease.OutBack).SetDelay(0.9f);////缩放效果
    }
    // Update is called once per frame
    void Update()
    {
        // Example: with 25,000 cash and num 3 the price is 30,000, so the button stays off until
        // num drops to 2.
        if (ControlsBase<UserBaseControls>.Instance.getUserMoney() < num * 10000)
        {
            exChangeBtn.interactable = false;
        }
        else
        {
            exChangeBtn.interactable = true;
        }
        if (ControlsBase<UserBaseControls>.Instance.getUserMoney() < 10000)
        {
            exChangeBtn.interactable = false;
        }
        m_MyCoinText.text = ControlsBase<UserBaseControls>.Instance.MoneyFormat(ControlsBase<UserBaseControls>.Instance.getMyCoin());
        m_moneyText.text = ControlsBase<UserBaseControls>.Instance.MoneyFormat(ControlsBase<UserBaseControls>.Instance.getUserMoney());
    }

    public void addBtn()
    {
        // There is no upper bound here; Update turns exchanging off once the price exceeds the
        // balance.
        num++;
        Refresh();
    }

    public void reduce()
    {
        if (num <= 1)
            return;
        num--;
        Refresh();
    }

    /// <summary>
    /// Called when the input field is edited; text that is not a number, is below 1, or whose cash
    /// price num * 10000 would overflow, falls back to 1.
    /// </summary>
    public void end()
    {
        long value;
        if (!long.TryParse(m_InputFile.text, out value) || value < 1 || value > long.MaxValue / 10000)
        {
            value = 1;
        }
        num = value;
        // Refresh writes the accepted value back, so rejected text in the field is replaced by 1.
        Refresh();
    }

    public void Refresh()
    {
        m_InputFile.text = num.ToString();
        m_ShowText.text = ControlsBase<UserBaseControls>.Instance.MoneyFormat(num * 10000);
    }

    public void ExchangeBtn()
    {
        if (ControlsBase<UserBaseControls>.Instance.getUserMoney() < num * 10000)
            return;
        // Cash is taken before coins are added; num 3 costs 30,000 cash and gives 3 coins.
        ControlsBase<UserBaseControls>.Instance.addUserMoney(-num * 10000);
        ControlsBase<UserBaseControls>.Instance.addMyCoin(num);
        PlayEffect();
        num = 1;
        Refresh();
    }
    public void closeBtn()
    {
        m_Top.localScale = new Vector3(0, 0, 0);
        m_mid.localScale = new Vector3(0, 0, 0);
        m_calc.localScale = new Vector3(0, 0, 0);
        m_jinbi.localScale = new Vector3(0, 0, 0);
        m_closeBtn.localScale = new Vector3(0, 0, 0);
        foreach (var image in m_effectGO)
        {
            Destroy(image);
        }
        gameObject.SetActive(false);
    }

    public void minBtn()
    {
        num = 1;
        Refresh();
    }

    public void maxBtn()
    {
        if (ControlsBase<UserBaseControls>.Instance.getUserMoney() < 10000)
        {
            num = 1;
            Refresh();
        }
        else
        {
            // The largest whole number of coins the balance covers: 47,500 cash gives 4.
            num = ControlsBase<UserBaseControls>.Instance.getUserMoney() / 10000;
            Refresh();
        }
    }

    public void PlayEffect()
    {
        GameObject effect_gameObject = (GameObject)Instantiate(Resources.Load("Prefab/myfx/boomcircle"));
        effect_gameObject.SetActive(true);
        // Passing false keeps the prefab's local layout under m_EffectParent.
        effect_gameObject.transform.SetParent(m_EffectParent, false);
        m_effectGO.Add(effect_gameObject);
    }
}
