using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup that shows a task reward amount in the shared money format.
/// </summary>
public class TaskAwardView : MonoBehaviour {
    public Text m_Num;
    // Start is called before the first frame update
    void Start () {

    }
    public void setNum (long num) {
        m_Num.text = ControlsBase<UserBaseControls>.Instance.MoneyFormat (num);
    }
    // Update is called once per frame
    void Update () {}

    public void ClickClose () {
        // Hidden, not destroyed, so it can be shown again with a new number.
        gameObject.SetActive (false);
    }
}
