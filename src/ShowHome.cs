/*
 * Shows an unlock moment. Show spawns two effect prefabs as children and plays the unlock sound.
 * CloseBtn destroys whichever of them exist, brings back the main view and hides this one.
 */
using Hellmade.Sound;
using UnityEngine;
using UnityEngine.UI;

public class ShowHome : MonoBehaviour {
    public Transform m_CubeTransform;
    public Text m_NameText;
    private GameObject goView, goView2;
    // Start is called before the first frame update
    void Start () {

    }

    // Update is called once per frame
    void Update () {

    }
    public void CloseBtn () {
        // The null checks let CloseBtn run even when Show never ran or the effects were already
        // destroyed, since Unity treats a destroyed object as null.
        if (goView != null) {
            Destroy (goView.gameObject);
        }
        if (goView2 != null) {
            Destroy (goView2.gameObject);
        }
        MainViews.Instance.gameObject.SetActive (true);
        gameObject.SetActive (false);
        // When getIsFirst is false, closing also calls RandomCoin(0) and ends the current step in
        // the guide view.
        if (!ControlsBase<UserBaseControls>.Instance.getIsFirst ()) {
            MainViews.Instance.RandomCoin(0);
            MainUiViews.Instance.m_GuaildVIews.GetComponent<GuildViews>().EndGuildStep ();
        }
    }
    public void Show () {
        goView = (GameObject) GameObject.Instantiate (Resources.Load ("Prefab/myfx/UNCLOCK1"));
        goView.SetActive (true);

        goView.transform.SetParent (this.transform, false);
        goView2 = (GameObject) GameObject.Instantiate (Resources.Load ("Prefab/myfx/UNCLOCK2"));
        goView2.SetActive (true);

        goView2.transform.SetParent (this.transform, false);
        EazySoundManager.PlaySound (Resources.Load<AudioClip>("Audio/unclock"), ControlsBase<UserBaseControls>.Instance.getMusicVolume ());
    }
}
