/*
 * Task panel that hides each daily and achievement entry whose progress value from
 * UserBaseControls exceeds the matching total, refreshes the remaining entries, and keeps two
 * money labels current. Start caches both progress lists and then calls InitView, but InitView
 * reads the lists again from the singleton rather than using the cached fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TaskViews : MonoBehaviour
{
    public GameObject m_DailyTitle;
    public List<GameObject> m_DailyGameObject;
    public List<GameObject> m_AchieveGameObject;
    public Text m_Money;
    public Text m_MyCoin;

    private List<int> DailyList;
    private List<int> AchieveList;

	// Use this for initialization
	void Start ()
	{
	    DailyList = ControlsBase<UserBaseControls>.Instance.getDailyList();
	    AchieveList = ControlsBase<UserBaseControls>.Instance.getAchieveList();
	    InitView();
	}

    public void InitView()
    {
        // Fixed at 2 regardless of how many daily items exist; it drops once per hidden item, and
        // the title hides when it reaches zero.
        var dailyLeft = 2;
        for (int i = 0; i < m_DailyGameObject.Count; i++)
        {
            // Each index i must exist in both lists. Because the test is strictly greater, an item
            // whose progress equals its total is still shown.
            if (ControlsBase<UserBaseControls>.Instance.getDailyList()[i] > ControlsBase<UserBaseControls>.Instance.getDailyAllList()[i])
            {
                m_DailyGameObject[i].SetActive(false);
                dailyLeft--;
            }
            else
                m_DailyGameObject[i].GetComponent<TaskItem>().RefreshViews();
        }
        if (dailyLeft <= 0)
        {
            m_DailyTitle.SetActive(false);
        }


        for (int i = 0; i < m_AchieveGameObject.Count; i++)
        {
            // Same rule as the daily items, but no title depends on how many achievements are
            // hidden.
            if (ControlsBase<UserBaseControls>.Instance.getAchieveList()[i] > ControlsBase<UserBaseControls>.Instance.getAchieveAllList()[i])
            {
                m_AchieveGameObject[i].SetActive(false);
            }
            else
            {
                m_AchieveGameObject[i].GetComponent<TaskItem>().RefreshViews();
            }
        }

    }

    public void CloseClick()
    {
        // Start runs only once, so showing the panel again does not rerun InitView.
        this.gameObject.SetActive(false);
    }

    void Update()
    {
        // Both labels are reformatted every frame so they follow balance changes while the panel
        // is open.
        m_Money.text = ControlsBase<UserBaseControls>.Instance.MoneyFormat(ControlsBase<UserBaseControls>.Instance.getUserMoney());
        m_MyCoin.text = ControlsBase<UserBaseControls>.Instance.MoneyFormat(ControlsBase<UserBaseControls>.Instance.getMyCoin());
    }
}
