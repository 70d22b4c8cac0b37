using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
/// <summary>
/// Button that stops the camera view in MainViews when clicked.
/// </summary>
public class CloseShowCameraBtn : MonoBehaviour {
    // Start is called before the first frame update
    void Start () {
        gameObject.GetComponent<Button> ().onClick.AddListener (delegate () {
            MainViews.Instance.StopCamera ();
        });
    }

    // Update is called once per frame
    void Update () {

    }
}
