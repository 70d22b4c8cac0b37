/*
 * A present on a map slot that slides to local y 27.6. Clicking it swaps it for a house of level
 * id at locationid, then updates tasks, income and saved locations, and plays a sound.
 */
using UnityEngine;
using DG.Tweening;
using Hellmade.Sound;

public class PresentViews : MonoBehaviour
{
    float time = 0.7f;
    public int id;
    public int locationid;
    public bool isFist;

    // Use this for initialization
    void Start()
    {
        if (!isFist)
        {
            time = 0.7f;
        }
        else
        { time = 0f; }
        // When isFist is set, a zero duration makes the move instant.
        transform.DOLocalMoveY(27.6f, time).SetEase(Ease.Linear);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Onclick()
    {
        MainViews.Instance.Delect(locationid);
        MainViews.Instance.PresentEffect(locationid);
        MainViews.Instance.BuildHome(locationid, id);
        ControlsBase<UserBaseControls>.Instance.CheckTask(2, id);
        MainUiViews.Instance.RefreshSecondTime();
        Util.Singleton<SaveDataControls>.Instance.SavaLocationData();
        EazySoundManager.PlaySound(Resources.Load<AudioClip>("Audio/earn"), ControlsBase<UserBaseControls>.Instance.getMusicVolume());
    }
}
