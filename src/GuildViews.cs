/*
 * Drives a tutorial overlay as a series of steps. A character slides in, speech bubbles pop in
 * with a bounce, and a background highlight shrinks from three times to half scale over a target,
 * blocking clicks until it settles. OneStepBtn moves a counter through the opening bubbles,
 * BuyHomeBtn uses a flag so its first press shows another bubble and later presses move the
 * highlight to a new spot, and EndGuildStep centres the highlight on the first coin text. Each
 * step passes a label to AndroidControl, and SkipBtn hides the overlay and saves the first-run
 * flag.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using MoreMountains.NiceVibrations;

public class GuildViews : MonoBehaviour
{
    public Transform m_BGTransform;
    public Transform m_OneStep;
    public Transform m_Thumb;
    public Transform m_ThumbMove;
    public Transform m_Thumbend;
    public Transform m_SetpFourText;

    /// <summary>
    /// False until BuyHomeBtn's first press; after that, each press goes to BuyHomeSec instead.
    /// </summary>
    private bool isFirstBuy = false;

    /// <summary>
    /// Counts the presses OneStepBtn handles: it starts at 1 and rises once per press while it is 1
    /// to 3. Once it reaches 4 the button does nothing.
    /// </summary>
    private int m_Step = 1;
    // Start is called before the first frame update
    void Start()
    {
        // Hides every bubble, the final text and the thumb, and makes the background catch
        // raycasts so clicks below are blocked until a step turns that off.
        m_OneStep.Find("tipone").gameObject.SetActive(false);
        m_OneStep.Find("tiptwo").gameObject.SetActive(false);
        m_OneStep.Find("tipthree").gameObject.SetActive(false);
        m_SetpFourText.gameObject.SetActive(false);
        m_Thumb.gameObject.SetActive(false);
        m_BGTransform.GetComponent<Image>().raycastTarget = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// 显示第一步
    /// </summary>
    public void ShowOneStep() {
        ControlsBase<AndroidControl>.Instance.CallAndroidUseToolsFunc("UseTools", "新手引导1");
        // Puts the character back off to the left before tweening. After a one-second delay it
        // slides linearly to x -156 in 0.3 s, and only then does the first bubble appear.
        m_OneStep.Find("man").localPosition = new Vector3(-573, -351, 0);
        m_OneStep.Find("man").DOLocalMoveX(-156, 0.3f).OnComplete(() =>
        {
            PlayText(m_OneStep.Find("tipone"));
          
        }).SetDelay(1).SetEase(Ease.Linear);
    }

    /// <summary>
    /// 开始一个弹跳动画
    /// </summary>
    public void PlayText(Transform transform) {
        // Over 0.6 s the target scales to 1 and moves to (0, 143), so the pop starts from whatever
        // scale and position the scene gave it. The rotation chain tilts to 15 degrees in 0.4 s,
        // swings to -10 in 0.1 s, then settles at 0.
        transform.gameObject.SetActive(true);   
        transform.DOScale(new Vector3(1, 1,1),0.6f);
        transform.DOLocalMove(new Vector3(0,143,0), 0.6f);
        transform.DOLocalRotate(new Vector3(0, 0, 15), 0.4f).OnComplete(() => {
            transform.DOLocalRotate(new Vector3(0, 0, -10), 0.1f).OnComplete(() =>
            {

               
                transform.DOLocalRotate(new Vector3(0, 0, 0), 0.07f).OnComplete(() =>
                {
                  
                    transform.DOLocalRotate(new Vector3(0, 0, 0), 0.02f).OnComplete(() =>
                    {
                      
                    });
                });
            });
        });
    }

    public void OneStepBtn()
    {
        if (m_Step == 1)
        {
            // First press swaps the first bubble for the second.
            m_Step++;
            m_OneStep.Find("tipone").gameObject.SetActive(false);
            PlayText(m_OneStep.Find("tiptwo"));
            ControlsBase<AndroidControl>.Instance.CallAndroidUseToolsFunc("UseTools", "新手引导2");
        }
        else if (m_Step == 2)
        {
            m_Step++;
            // The highlight snaps to scale 3 at once and then shrinks to 0.5 over 1 s at (0,
            // -377). Raycasts stay blocked until the shrink completes, and only then does the
            // thumb show.
            m_OneStep.gameObject.SetActive(false);
            m_BGTransform.gameObject.SetActive(true);
            m_BGTransform.DOScale(new Vector3(3, 3, 3), 0);
            m_BGTransform.localPosition = new Vector3(0, -377, 0);
            m_BGTransform.GetComponent<Image>().raycastTarget = true;
            m_BGTransform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 1f).OnComplete(() =>
            {
                m_BGTransform.GetComponent<Image>().raycastTarget = false;
                m_Thumb.gameObject.SetActive(true);
            });
            ControlsBase<AndroidControl>.Instance.CallAndroidUseToolsFunc("UseTools", "新手引导3");
        }
        else if (m_Step == 3)
        {
            // Third press replays the same highlight animation at the same spot with a different
            // label.
            m_Step++;
            m_OneStep.gameObject.SetActive(false);
            m_BGTransform.gameObject.SetActive(true);
            m_BGTransform.DOScale(new Vector3(3, 3, 3), 0);
            m_BGTransform.localPosition = new Vector3(0, -377, 0);
            m_BGTransform.GetComponent<Image>().raycastTarget = true;
            m_BGTransform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 1f).OnComplete(() =>
            {
                m_BGTransform.GetComponent<Image>().raycastTarget = false;
                m_Thumb.gameObject.SetActive(true);
            });
            ControlsBase<AndroidControl>.Instance.CallAndroidUseToolsFunc("UseTools", "新手引导5");
        }
    }

    /// <summary>
    /// 购买家
    /// </summary>
    public void BuyHomeBtn() {
        // Once the flag is set, the highlight moves on to the next target.
        if (isFirstBuy)
        {
            BuyHomeSec();
            ControlsBase<AndroidControl>.Instance.CallAndroidUseToolsFunc("UseTools", "新手引导6");
            Debug.Log("6666666666666");
        }
        else {

        // First press blocks clicks, hides the earlier bubbles, the thumb and the highlight, and
        // replays the character slide, this time ending on the third bubble.
        m_BGTransform.GetComponent<Image>().raycastTarget = true;

        isFirstBuy = true;
        m_OneStep.Find("tipone").gameObject.SetActive(false);
        m_OneStep.Find("tiptwo").gameObject.SetActive(false);
        m_Thumb.gameObject.SetActive(false);
        m_BGTransform.gameObject.SetActive(false);
        m_OneStep.gameObject.SetActive(true);
        m_OneStep.Find("man").localPosition = new Vector3(-573, -351, 0);
        m_OneStep.Find("man").DOLocalMoveX(-156, 0.3f).OnComplete(() =>
            {
                PlayText(m_OneStep.Find("tipthree"));

            }).SetDelay(1).SetEase(Ease.Linear);

            ControlsBase<AndroidControl>.Instance.CallAndroidUseToolsFunc("UseTools", "新手引导4");
        }


     





    }
    public void BuyHomeSec()
    {
               
                    // Uses the same shrink pattern as OneStepBtn but centred at (-121, -141), and
                    // ends by showing the moving thumb rather than the static one. Clicks are
                    // blocked during the 1 s shrink.
                    m_Thumb.gameObject.SetActive(false);
                    m_OneStep.gameObject.SetActive(false);
                    m_BGTransform.gameObject.SetActive(true);

                    m_BGTransform.GetComponent<Image>().raycastTarget = true;
                    m_BGTransform.DOScale(new Vector3(3, 3, 3), 0);
                    m_BGTransform.localPosition = new Vector3(-121, -141, 0);
                    m_BGTransform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 1f).OnComplete(() =>
                    {
                        m_BGTransform.GetComponent<Image>().raycastTarget = false;
                        m_ThumbMove.gameObject.SetActive(true);
                    });
    }

    public void Over()
    {
        // Hides the overlay only; the step counter and flag keep their values if it is shown
        // again.
        this.gameObject.SetActive(false);
    }

    public void EndGuildStep()
    {
        ControlsBase<AndroidControl>.Instance.CallAndroidUseToolsFunc("UseTools", "新手引导8");
        // Reactivates the overlay in case Over hid it, and clears both thumbs and the bubble group
        // before the final highlight.
        this.gameObject.SetActive(true);
        m_Thumb.gameObject.SetActive(false);
        m_ThumbMove.gameObject.SetActive(false);
        m_OneStep.gameObject.SetActive(false);

             
        m_BGTransform.gameObject.SetActive(true);
        m_BGTransform.GetComponent<Image>().raycastTarget = true;
        m_BGTransform.DOScale(new Vector3(3, 3, 3), 0);
        
        // Uses the world position so the highlight lands on the first entry of MainUiViews' coin
        // texts whatever its parent is.
        m_BGTransform.position = MainUiViews.Instance.m_CoinText[0].transform.position;
        m_BGTransform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 1f).OnComplete(() =>
        {
            m_BGTransform.GetComponent<Image>().raycastTarget = false;
            // When the shrink finishes, the final text bounces in and the end thumb shows.
            PlayText(m_SetpFourText);
            m_Thumbend.gameObject.SetActive(true);
        });

    }

    /// <summary>
    /// 跳过新手引导
    /// </summary>
    public void SkipBtn() {
        this.gameObject.SetActive(false);
        // Sets the first-run flag before SaveIsFirst runs, so the save sees the new value.
        ControlsBase<UserBaseControls>.Instance.setIsFirst(true);
     
        Util.Singleton<SaveDataControls>.Instance.SaveIsFirst();
        ControlsBase<AndroidControl>.Instance.CallAndroidUseToolsFunc("UseTools", "跳过新手引导");
    }
}
