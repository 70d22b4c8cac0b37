/*
 * A grid slot that holds a location ID and the ID of the home on it. Entering its trigger writes
 * both into UserBaseControls as the current collision target, which HomeViews reads when a drag
 * ends.
 */
using UnityEngine;

public class LocationViews : MonoBehaviour
{
    public int m_LocationID = 0;
    public int m_HomeID = 0;
    public GameObject m_Tip;

    // Start is called before the first frame update
    void Start()
    {
  
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider collider)
    {
       
        ControlsBase<UserBaseControls>.Instance.setColisionLocalID(m_LocationID);
        ControlsBase<UserBaseControls>.Instance.setColisionHomeID(m_HomeID);
    }

    private void OnTriggerExit(Collider collider)
    {
        if (ControlsBase<UserBaseControls>.Instance.getMoveLocalID() != m_LocationID)
        {

        }
    }

    private void OnTriggerStay(Collider collider)
    {
       
    }

    public void ShowTip(bool isShow) {
        // Toggles the hint object that HomeViews uses to mark slots holding the same home ID.
        m_Tip.SetActive(isShow);
    }
}
