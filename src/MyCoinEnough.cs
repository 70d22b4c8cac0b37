using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Greys its image while the player's coins are below currentMycoin.
/// </summary>
public class MyCoinEnough : MonoBehaviour
{
    public long currentMycoin;

    void Update()
    {
        GetComponent<Image>().color = ControlsBase<UserBaseControls>.Instance.getMyCoin() < currentMycoin ? Color.gray : Color.white;
    }
}
