using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the task panel: task m_Index of the daily or the achievement list. The claim button
/// shows once the progress reaches the target; claiming pays m_Award and marks the task claimed by
/// raising its progress above the target.
/// </summary>
public class TaskItem : MonoBehaviour
{
    public bool m_IsDaily;
    public int m_Index;
    public long m_Award;
    public Text m_Progress;
    public GameObject m_ClaimBtn;
    public TaskViews m_TaskViews;
    public TaskAwardView m_AwardView;

    void OnEnable()
    {
        RefreshViews();
    }

    private List<int> Progress()
    {
        return m_IsDaily ? ControlsBase<UserBaseControls>.Instance.getDailyList() : ControlsBase<UserBaseControls>.Instance.getAchieveList();
    }

    private int Target()
    {
        return (m_IsDaily ? ControlsBase<UserBaseControls>.Instance.getDailyAllList() : ControlsBase<UserBaseControls>.Instance.getAchieveAllList())[m_Index];
    }

    public void RefreshViews()
    {
        m_Progress.text = Progress()[m_Index] + "/" + Target();
        m_ClaimBtn.SetActive(Progress()[m_Index] == Target());
    }

    public void ClaimBtn()
    {
        if (Progress()[m_Index] != Target())
        {
            return;
        }
        Progress()[m_Index] = Target() + 1;
        ControlsBase<UserBaseControls>.Instance.addUserMoney(m_Award);
        Util.Singleton<SaveDataControls>.Instance.SaveDailyTaskInfo();
        Util.Singleton<SaveDataControls>.Instance.SaveAchieveTaskInfo();
        m_AwardView.gameObject.SetActive(true);
        m_AwardView.setNum(m_Award);
        m_TaskViews.InitView();
    }
}
