/*
 * Loading screen that sets up user and save data on start, fills a progress bar each frame, and
 * switches to MainScene around an interstitial ad. After 3 s the ad is requested once and its
 * first callback loads the scene. If that hasn't happened by 7 s, the scene loads anyway, and
 * m_IsTOver keeps LoadSceneAsync to a single call.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using MoreMountains.NiceVibrations;

public class LoadViews : MonoBehaviour
{
    private AsyncOperation async;

    public Image m_jinduImage;

    private bool m_IsOver;
    private bool m_IsTOver;
    private float m_deltaTime;
    private bool mIsLoad;
    private float timeCounter;

    // Start is called before the first frame update
    void Start()
    {
        // Both controllers are set up here, before any Update runs.
        ControlsBase<UserBaseControls>.Instance.Init();
        Util.Singleton<SaveDataControls>.Instance.InitData();
    }

    // Update is called once per frame
    void Update()
    {

        m_deltaTime += Time.deltaTime;
        if (m_deltaTime >= 3)
        {   
            if (!m_IsOver)
            {
                m_IsOver = true;
                ControlsBase<AndroidControl>.Instance.CallAndroidUseToolsFunc("UseTools", "插屏-启动页");
                // Only the first callback does anything; the second is empty.
                ControlsBase<AdControl>.Instance.ShowIntAd("1", () =>
                {

                    if (!m_IsTOver)
                    {
                        m_IsTOver = true;
                        LoadSceneAsync("MainScene");
                    }

                }, () =>
                {

                });
            }
            else {
                // Fallback load if the ad callback hasn't loaded the scene by 7 s.
                if (m_deltaTime >= 7)
                {
                    if (!m_IsTOver)
                    {
                        m_IsTOver = true;
                        LoadSceneAsync("MainScene");
                    }
                }
                
                   
            }
               
                 // The bar grows by 0.008 per frame, not per second, and is clamped at 1. At 60
                 // fps it fills in about 2 s.
                 m_jinduImage.fillAmount += 0.008f;
                if (m_jinduImage.fillAmount >= 1f) {
                    m_jinduImage.fillAmount = 1f;
                }
           
          
           
        }
        else
        {
            m_jinduImage.fillAmount += 0.008f;
            if (m_jinduImage.fillAmount >= 1f)
            {
                m_jinduImage.fillAmount = 1f;
            }
        }


    }


    public  AsyncOperation LoadSceneAsync(string sceneName)
    {
     
        return SceneManager.LoadSceneAsync(sceneName);
    }
}
