/*
 * Runs a prize-wheel panel. Its parts start hidden at zero scale, and OpenAnimation pops them in
 * with staggered tweens. Play shows a rewarded ad; on success it credits money, tweens a rotation
 * value and passes the picked slot to the award view. Close resets the scale and angle and
 * deactivates the object, so OpenAnimation must be called again after reactivation.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

//抽奖界面，总控制器
public class GambleViews : MonoBehaviour
{
    //奖池背景
    public Transform m_TurnBg;
    public Transform m_Top;
    //免费体验按钮
    public Transform m_freeBtn;
    //中间内容
    public Transform m_mid;

    //旋转角度
    private float rote = 0;
    // Start is called before the first frame update
    void Start()
    {
        m_TurnBg.localScale = new Vector3(0, 0, 0);
        m_Top.localScale = new Vector3(0, 0, 0);
        m_freeBtn.localScale = new Vector3(0, 0, 0);
        m_mid.localScale = new Vector3(0, 0, 0);
    }

    // Update is called once per frame
    void Update()
    {
       
    }


    // 动画
    public void OpenAnimation()
    {
        m_Top.DOScale(new Vector3(1, 1, 1), 0.3f).SetEase(Ease.OutBack);
        m_TurnBg.DOScale(new Vector3(1, 1, 1), 0.3f).SetDelay(0.3f).SetEase(Ease.OutBack);
        m_mid.DOScale(new Vector3(1, 1, 1), 0.3f).SetDelay(0.3f).SetEase(Ease.OutBack);
        // The delays chain so the top appears first, then the wheel and middle at 0.3s, then the
        // button at 0.6s.
        m_freeBtn.DOScale(new Vector3(1, 1, 1), 0.3f).SetDelay(0.6f).SetEase(Ease.OutBack);
    }

    #region 方法

    public void Play()
    {

        ControlsBase<AdControl>.Instance.ShowRwAd("1", () =>
        {
            ControlsBase<UserBaseControls>.Instance.CheckTask(1, 0);//观看抽奖视频
            ControlsBase<UserBaseControls>.Instance.addUserMoney(ControlsBase<UserBaseControls>.Instance.getSecondTimes()*30);
            ControlsBase<UserBaseControls>.Instance.setIsCashAd(false);

            int type= UnityEngine.Random.Range(0, 6);
            rote = 0;
            // The target is ten full turns plus 60 degrees per slot plus a 120 offset; for
            // example, type 2 gives 3600+120+120=3840 degrees.
            DOTween.To(()=>rote, x=> rote = x, 3600+60*type+120, 4).SetEase(Ease.InOutExpo).OnUpdate(()=> {
                // Each update applies the tweened angle at once through a zero-duration rotate
                // tween.
                m_TurnBg.DOLocalRotate(new Vector3(0, 0, rote), 0);
            }).OnComplete(() =>
            {
                MainUiViews.Instance.ShowAwardViews(type);


            });

            ControlsBase<AndroidControl>.Instance.CallAndroidUseToolsFunc("UseTools", "激励-转盘");
        },
        () =>
        {

        },
        () =>
        {

        }
        );
    }
    #endregion

    #region 方法
    public void Close()
    {
        m_TurnBg.localScale = new Vector3(0, 0, 0);
        m_Top.localScale = new Vector3(0, 0, 0);
        m_freeBtn.localScale = new Vector3(0, 0, 0);
        m_mid.localScale = new Vector3(0, 0, 0);
        rote = 0;
        this.gameObject.SetActive(false);
    }
    #endregion
}
