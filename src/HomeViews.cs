/*
 * Controls a home sitting on a location slot. It reads its slot from the parent LocationViews,
 * pays coins on a repeating timer, and turns drags and touches into moves, merges, swaps or sales.
 * Drag start records the source slot and home in UserBaseControls and clears the collision IDs,
 * LocationViews trigger callbacks fill those in during the drag, and drag end compares the two
 * pairs to choose the MainViews action. Touching also highlights other slots holding the same home
 * ID.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using MoreMountains.NiceVibrations;
using Hellmade.Sound;
public class HomeViews : MonoBehaviour
{
  
    /// <summary>
    /// Set from the parent's LocationViews in Start; it supplies the slot and home IDs used by
    /// every handler below.
    /// </summary>
    private LocationViews m_LocationParent;
    public CoinAnimation m_Coin;

    // Start is called before the first frame update
    void Start()
    {
        m_LocationParent = transform.parent.GetComponent<LocationViews>();

       
        
        // CoinSpeed gives the payout interval for this home ID. With the speed boost on, the
        // interval is halved, so 4 s becomes a payout every 2 s.
        float timer = ControlsBase<UserBaseControls>.Instance.CoinSpeed(m_LocationParent.m_HomeID);

        if (ControlsBase<UserBaseControls>.Instance.getAddSpeedStatus())
        {
          

            InvokeRepeating("OnShowMonyText", timer / 2, timer / 2);
        }
        else
        {
            InvokeRepeating("OnShowMonyText", timer, timer);
        }
        
    
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnStartDrap() {
        
        // Resets the collision IDs to 0 so a drag that ends without entering any trigger counts as
        // no hit.
        ControlsBase<UserBaseControls>.Instance.setColisionLocalID(0);
        ControlsBase<UserBaseControls>.Instance.setColisionHomeID(0);
      
        if (m_LocationParent != null) {
            ControlsBase<UserBaseControls>.Instance.setMoveLocalID(m_LocationParent.m_LocationID);
            ControlsBase<UserBaseControls>.Instance.setMoveHomeID(m_LocationParent.m_HomeID);
        }
    }
    public void OnEendDrap()
    {
        int colisionLocalID = ControlsBase<UserBaseControls>.Instance.getColisionLocalID();
        int colisionHomeId = ControlsBase<UserBaseControls>.Instance.getColisionHomeID();
        int moveHomeId = ControlsBase<UserBaseControls>.Instance.getMoveHomeID();
        int moveLocalId = ControlsBase<UserBaseControls>.Instance.getMoveLocalID();

        // The order of checks matters. The same tile or no hit snaps back, collision location 100
        // sells, a present hit snaps back, an equal home ID on another tile merges, and
        // different IDs swap.
        if (ControlsBase<UserBaseControls>.Instance.getMoveLocalID() == ControlsBase<UserBaseControls>.Instance.getColisionLocalID() || ControlsBase<UserBaseControls>.Instance.getColisionLocalID() == 0)
        {
            MainViews.Instance.Homing();
            MainViews.Instance.CleanTip();
        }
        else if (ControlsBase<UserBaseControls>.Instance.getColisionLocalID() == 100) {
            // Location 100 acts as the sell zone: it removes the dragged home, saves the layout,
            // and credits DelectMoney for the dragged home's ID.
            EazySoundManager.PlaySound((AudioClip)Resources.Load("Audio/delete"), ControlsBase<UserBaseControls>.Instance.getMusicVolume());
            MainViews.Instance.Delect(ControlsBase<UserBaseControls>.Instance.getMoveLocalID());
            Util.Singleton<SaveDataControls>.Instance.SavaLocationData();
            MainViews.Instance.DelectEffect();
            ControlsBase<UserBaseControls>.Instance.addUserMoney(ControlsBase<UserBaseControls>.Instance.DelectMoney(ControlsBase<UserBaseControls>.Instance.getMoveHomeID()));
         
        }
        else if (ControlsBase<UserBaseControls>.Instance.getColisionHomeID() == UserBaseControls.PRESENT_ID)
        {
            MainViews.Instance.Homing();
            MainViews.Instance.CleanTip();
        }
        else if (ControlsBase<UserBaseControls>.Instance.getMoveLocalID() != ControlsBase<UserBaseControls>.Instance.getColisionLocalID() && ControlsBase<UserBaseControls>.Instance.getMoveHomeID() == ControlsBase<UserBaseControls>.Instance.getColisionHomeID())
        {
            // Home IDs above 29 snap back instead of merging. For example, two 30s on different
            // slots return home, while two 12s merge.
            if (ControlsBase<UserBaseControls>.Instance.getMoveHomeID() > 29)
            {
                MainViews.Instance.Homing();
                MainViews.Instance.CleanTip();
            }
            else
            {
                MainViews.Instance.Merger();
            }

        }
        else if (ControlsBase<UserBaseControls>.Instance.getMoveLocalID() != ControlsBase<UserBaseControls>.Instance.getColisionLocalID() && ControlsBase<UserBaseControls>.Instance.getMoveHomeID() != ControlsBase<UserBaseControls>.Instance.getColisionHomeID())
        {
            // Different home IDs lead to ExChange, including when the target slot's home ID is 0.
            MainViews.Instance.ExChange();
        }
    }


  public void OnShowMonyText() {

        // While MainUiViews reports texts hidden, the whole payout is skipped, including the
        // coins.
        if (MainUiViews.Instance.isShowText == false)
        {
            return;
        }


        // Home ID 0 marks an empty slot, which earns nothing.
        if (m_LocationParent.m_HomeID > 0)
        {
            // Coin texts are indexed from 0 while location IDs start at 1, so slot 3 uses text 2.
            Text text = MainUiViews.Instance.m_CoinText[(m_LocationParent.m_LocationID - 1)];
            text.gameObject.SetActive(true);
            // The shown and credited amounts are both HomeCoin times getMoneyRotio, and the credit
            // is cast to long. For example, 10 × 1.5 credits 15.
            text.text = "$ +" + ControlsBase<UserBaseControls>.Instance.MoneyFormat(ControlsBase<UserBaseControls>.Instance.HomeCoin(m_LocationParent.m_HomeID) * ControlsBase<UserBaseControls>.Instance.getMoneyRotio());
            float riseTime = 0.8f;
            text.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), riseTime);
            ControlsBase<UserBaseControls>.Instance.addUserMoney((long)(ControlsBase<UserBaseControls>.Instance.HomeCoin(m_LocationParent.m_HomeID) * ControlsBase<UserBaseControls>.Instance.getMoneyRotio()));
            text.transform.DOLocalMoveY(text.transform.localPosition.y + 30, riseTime, false);
            // After the 0.8 s rise, this resets the scale, hides the text and moves it back over
            // the slot's screen position so the next payout starts from there.
            DOTween.Sequence().AppendInterval(riseTime).AppendCallback(() =>
            {
                text.transform.DOScale(new Vector3(1, 1, 1), 0);
                text.gameObject.SetActive(false);
                text.transform.localPosition = MainUiViews.Instance.GetUIPosByScreen(MainViews.Instance.m_LocationPosition[(m_LocationParent
                    .m_LocationID - 1)]);
            });
        }
    }

    public void SetSpeed(float time)
    {
        // Replaces the running timer with one that first fires after time seconds and then every
        // time seconds.
        CancelInvoke("OnShowMonyText");
        InvokeRepeating("OnShowMonyText",time, time);

    }

    public void TouchMe() {
        // Does the same setup as OnStartDrap, then clicks the coin and hints at matching homes.
        ControlsBase<UserBaseControls>.Instance.setColisionLocalID(0);
        ControlsBase<UserBaseControls>.Instance.setColisionHomeID(0);

        if (m_LocationParent != null)
        {
            ControlsBase<UserBaseControls>.Instance.setMoveLocalID(m_LocationParent.m_LocationID);
            ControlsBase<UserBaseControls>.Instance.setMoveHomeID(m_LocationParent.m_HomeID);
        }

        if (m_Coin != null) {
            m_Coin.Click();
        }

        for (int i = 0; i < MainViews.Instance.m_LocationGameObjects.Length; i++)
        {
            // Shows the tip on each other slot whose home ID equals this one's.
            if (MainViews.Instance.m_LocationGameObjects[i].m_HomeID == m_LocationParent.m_HomeID && MainViews.Instance.m_LocationGameObjects[i].m_LocationID != m_LocationParent.m_LocationID) {
                MainViews.Instance.m_LocationGameObjects[i].ShowTip(true);
            }
        }
      
    }
    public void EndTouch() {
        MainViews.Instance.CleanTip();
    }

    private void OnDestroy() {
        // Clears the tips when this home is destroyed, so hints don't outlive it.
        MainViews.Instance.CleanTip();
    }
}
