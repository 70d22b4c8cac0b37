using Hellmade.Sound;
using UnityEngine;

/// <summary>
/// A coin shown over a house; tapping the house collects it while it shows.
/// </summary>
public class CoinAnimation : MonoBehaviour
{
    public void Click()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        gameObject.SetActive(false);
        ControlsBase<UserBaseControls>.Instance.addMyCoin(1);
        Util.Singleton<SaveDataControls>.Instance.SaveMyCoin();
        EazySoundManager.PlaySound(Resources.Load<AudioClip>("Audio/earn"), ControlsBase<UserBaseControls>.Instance.getMusicVolume());
    }
}
