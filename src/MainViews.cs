using System;
using System.Collections.Generic;
using DG.Tweening;
using Hellmade.Sound;
using UnityEngine;

/// <summary>
/// The board: tiles holding houses and presents. Builds, removes, merges and swaps what stands on
/// the tiles, keeping each tile's m_HomeID and the have-home list in step, and drops presents.
/// </summary>
public class MainViews : MonoBehaviour
{
    public static MainViews Instance;

    /// <summary>The tiles, tile id i + 1 at index i.</summary>
    public LocationViews[] m_LocationGameObjects;
    public Vector3[] m_LocationPosition;
    /// <summary>Where the sell effect plays.</summary>
    public Transform m_Trash;
    /// <summary>The view that shows a newly unlocked house while the unlock panel is open.</summary>
    public GameObject m_CameraView;
    public ShowHome m_ShowHome;
    /// <summary>Seconds between two presents.</summary>
    public float m_PresentTime = 30;

    private GameObject[] m_Homes;

    void Awake()
    {
        Instance = this;
        m_Homes = new GameObject[m_LocationGameObjects.Length];
        m_LocationPosition = new Vector3[m_LocationGameObjects.Length];
        for (int i = 0; i < m_LocationGameObjects.Length; i++)
        {
            m_LocationPosition[i] = m_LocationGameObjects[i].transform.position;
        }
    }

    void Start()
    {
        // A saved present has already landed, so it is laid out without its drop.
        List<int> list = ControlsBase<UserBaseControls>.Instance.getHaveHomeList();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] == UserBaseControls.PRESENT_ID)
            {
                AddPresent(i + 1, true);
            }
            else if (list[i] > 0)
            {
                BuildHome(i + 1, list[i]);
            }
        }
        InvokeRepeating("DropPresent", m_PresentTime, m_PresentTime);
    }

    void OnApplicationQuit()
    {
        SaveOnLeave();
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            SaveOnLeave();
        }
    }

    private void SaveOnLeave()
    {
        Util.Singleton<SaveDataControls>.Instance.SaveUserMoney();
        Util.Singleton<SaveDataControls>.Instance.SaveMyCoin();
        Util.Singleton<SaveDataControls>.Instance.SaveTimeOffline();
    }

    /// <summary>
    /// Puts house homeid, or a present for 200, on tile locationid as a child of the tile.
    /// </summary>
    public void BuildHome(int locationid, int homeid)
    {
        LocationViews location = m_LocationGameObjects[locationid - 1];
        string path = homeid == UserBaseControls.PRESENT_ID ? "Prefab/present" : "Prefab/home/home_" + homeid;
        GameObject home = (GameObject)Instantiate(Resources.Load(path));
        home.SetActive(true);
        home.transform.SetParent(location.transform, false);
        home.transform.localPosition = Vector3.zero;
        m_Homes[locationid - 1] = home;
        location.m_HomeID = homeid;
        ControlsBase<UserBaseControls>.Instance.getHaveHomeList()[locationid - 1] = homeid;
    }

    /// <summary>Removes what stands on tile locationid.</summary>
    public void Delect(int locationid)
    {
        if (m_Homes[locationid - 1] != null)
        {
            Destroy(m_Homes[locationid - 1]);
            m_Homes[locationid - 1] = null;
        }
        m_LocationGameObjects[locationid - 1].m_HomeID = 0;
        ControlsBase<UserBaseControls>.Instance.getHaveHomeList()[locationid - 1] = 0;
    }

    /// <summary>
    /// The dragged house and the one it was dropped on become one house of the next level on the
    /// hit tile; a level above the best one is saved as the best and opens the unlock panel.
    /// </summary>
    public void Merger()
    {
        UserBaseControls user = ControlsBase<UserBaseControls>.Instance;
        int homeid = user.getMoveHomeID() + 1;
        Delect(user.getMoveLocalID());
        Delect(user.getColisionLocalID());
        BuildHome(user.getColisionLocalID(), homeid);
        CleanTip();
        user.CheckTask(2, homeid);
        Util.Singleton<SaveDataControls>.Instance.SavaLocationData();
        MainUiViews.Instance.RefreshSecondTime();
        EazySoundManager.PlaySound(Resources.Load<AudioClip>("Audio/merge"), user.getMusicVolume());
        if (homeid > user.getBestHomeid())
        {
            user.setBestHomeid(homeid);
            Util.Singleton<SaveDataControls>.Instance.SaveBestHomeid();
            MainUiViews.Instance.RefreshZhuBtn();
            m_CameraView.SetActive(true);
            m_ShowHome.m_NameText.text = user.getHomeName(homeid - 1);
            m_ShowHome.gameObject.SetActive(true);
            m_ShowHome.Show();
            gameObject.SetActive(false);
        }
    }

    /// <summary>The dragged house and what stands on the hit tile trade places.</summary>
    public void ExChange()
    {
        UserBaseControls user = ControlsBase<UserBaseControls>.Instance;
        int moveHomeID = user.getMoveHomeID();
        int colisionHomeID = user.getColisionHomeID();
        Delect(user.getMoveLocalID());
        Delect(user.getColisionLocalID());
        if (colisionHomeID > 0)
        {
            BuildHome(user.getMoveLocalID(), colisionHomeID);
        }
        BuildHome(user.getColisionLocalID(), moveHomeID);
        CleanTip();
        Util.Singleton<SaveDataControls>.Instance.SavaLocationData();
    }

    /// <summary>The dragged house goes back onto its tile.</summary>
    public void Homing()
    {
        GameObject home = m_Homes[ControlsBase<UserBaseControls>.Instance.getMoveLocalID() - 1];
        if (home != null)
        {
            home.transform.localPosition = Vector3.zero;
        }
    }

    public void CleanTip()
    {
        foreach (LocationViews location in m_LocationGameObjects)
        {
            location.ShowTip(false);
        }
    }

    public void DelectEffect()
    {
        PlayEffect("Prefab/myfx/delect", m_Trash);
    }

    public void PresentEffect(int locationid)
    {
        PlayEffect("Prefab/myfx/present", m_LocationGameObjects[locationid - 1].transform);
    }

    /// <summary>Plays an effect prefab under parent for a second.</summary>
    public void PlayEffect(string path, Transform parent)
    {
        GameObject effect = (GameObject)Instantiate(Resources.Load(path));
        effect.SetActive(true);
        effect.transform.SetParent(parent, false);
        DOTween.Sequence().AppendInterval(1f).AppendCallback(() => Destroy(effect));
    }

    /// <summary>Shows a coin over a random house; type 0, the only kind, is worth one coin.</summary>
    public void RandomCoin(int type)
    {
        List<HomeViews> homes = new List<HomeViews>();
        foreach (GameObject home in m_Homes)
        {
            if (home != null && home.GetComponent<HomeViews>() != null)
            {
                homes.Add(home.GetComponent<HomeViews>());
            }
        }
        if (homes.Count > 0)
        {
            homes[UnityEngine.Random.Range(0, homes.Count)].m_Coin.gameObject.SetActive(true);
        }
    }

    public void StopCamera()
    {
        m_CameraView.SetActive(false);
    }

    /// <summary>Drops a present onto the first free tile, if any.</summary>
    private void DropPresent()
    {
        int locationid = ControlsBase<UserBaseControls>.Instance.getLocation();
        if (locationid != -1)
        {
            AddPresent(locationid, false);
            Util.Singleton<SaveDataControls>.Instance.SavaLocationData();
        }
    }

    /// <summary>A present holds a house three levels below the best one, at least level 1.</summary>
    private void AddPresent(int locationid, bool landed)
    {
        BuildHome(locationid, UserBaseControls.PRESENT_ID);
        PresentViews present = m_Homes[locationid - 1].GetComponent<PresentViews>();
        present.locationid = locationid;
        present.id = Math.Max(1, ControlsBase<UserBaseControls>.Instance.getBestHomeid() - 3);
        present.isFist = landed;
        present.transform.localPosition = new Vector3(0, 300, 0);
    }
}
