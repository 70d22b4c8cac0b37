using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Greys its image while the player's cash is below currentMoney.
/// </summary>
public class MoneyEnough : MonoBehaviour
{
    public long currentMoney;

    void Update()
    {
        GetComponent<Image>().color = ControlsBase<UserBaseControls>.Instance.getUserMoney() < currentMoney ? Color.gray : Color.white;
    }
}
