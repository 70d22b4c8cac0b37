using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs the game as the engine would: starts it on the load scene, runs frames and passes the
/// player's taps, one typed line each, to the scene's buttons and scripts.
/// </summary>
public class Player
{
    /// <summary>Length of one frame in seconds.</summary>
    public const float Frame = 0.05f;

    readonly TextWriter m_Out;

    public Player(TextWriter output)
    {
        m_Out = output;
    }

    /// <summary>A fresh start of the program: nothing but the saves is kept from a run before.</summary>
    public void Start()
    {
        EngineLoop.Reset();
        ControlsBase<UserBaseControls>.Depose();
        Util.Singleton<SaveDataControls>.Depose();
        Scenes.Register();
        SceneManager.LoadSceneAsync("LoadScene");
        Step();
    }

    /// <summary>Runs one typed line; false once the game has quit.</summary>
    public bool Run(string line)
    {
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return true;
        string path = words.Length > 1 ? words[1] : null;
        switch (words[0])
        {
            case "wait":
                if (!float.TryParse(path, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) return Cannot(line);
                Wait(seconds);
                break;
            case "open":
                Act(path, target => target.SetActive(true));
                break;
            case "press":
                Act(path, target => Press(target, words.Length > 2 ? words[2] : null, words.Length > 3 ? words[3] : null));
                break;
            case "drag":
                if (words.Length < 3 || !int.TryParse(words[1], out int from) || !int.TryParse(words[2], out int to)) return Cannot(line);
                Drag(from, to);
                break;
            case "type":
                Act(path, target =>
                {
                    InputField field = target.GetComponent<InputField>();
                    field.text = string.Join(" ", words, 2, words.Length - 2);
                    field.onEndEdit.Invoke();
                });
                break;
            case "look":
                // The player's state is read when the load scene starts.
                if (ControlsBase<UserBaseControls>.Instance.getHaveHomeList() == null) return Cannot(line);
                Look(path);
                break;
            case "quit":
                EngineLoop.Quit();
                return false;
            default:
                m_Out.WriteLine("unknown command: " + words[0]);
                break;
        }
        return true;
    }

    /// <summary>A line that can't be carried out: a missing or malformed number or word, or too early.</summary>
    bool Cannot(string line)
    {
        m_Out.WriteLine("cannot do: " + line);
        return true;
    }

    public void Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds / Frame); i > 0; i--) Step();
    }

    void Step()
    {
        EngineLoop.RunFrame(Frame);
    }

    /// <summary>
    /// The object at a path from a scene root such as "Canvas/Shop/Close"; "Name#N" is the Nth
    /// child of that name.
    /// </summary>
    public static GameObject Find(string path)
    {
        Transform current = null;
        foreach (string part in path.Split('/'))
        {
            string[] name = part.Split('#');
            int count = 1;
            if (name.Length > 1 && !int.TryParse(name[1], out count)) return null;
            if (current == null)
            {
                GameObject root = Array.Find(EngineLoop.Roots(), r => r.name == name[0]);
                if (root == null) return null;
                current = root.transform;
                continue;
            }
            Transform parent = current;
            current = null;
            for (int i = 0; i < parent.childCount && current == null; i++)
            {
                if (parent.GetChild(i).name == name[0] && --count == 0) current = parent.GetChild(i);
            }
            if (current == null) return null;
        }
        return current.gameObject;
    }

    /// <summary>A tap on what stands at path, then the frame it takes.</summary>
    void Act(string path, Action<GameObject> tap)
    {
        GameObject target = path == null ? null : Find(path);
        if (target == null)
        {
            m_Out.WriteLine("nothing at " + path);
            return;
        }
        try
        {
            tap(target);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        Step();
    }

    void Press(GameObject target, string method, string arg)
    {
        if (!target.activeInHierarchy)
        {
            m_Out.WriteLine(target.name + " is not shown");
        }
        else if (method != null)
        {
            target.SendMessage(method, int.TryParse(arg, out int number) ? (object)number : arg);
        }
        else if (target.GetComponent<Button>() == null || !target.GetComponent<Button>().interactable)
        {
            m_Out.WriteLine(target.name + " is not a button that can be pressed");
        }
        else
        {
            target.GetComponent<Button>().onClick.Invoke();
        }
    }

    /// <summary>Drags the house on tile from over tile to (100 the trash, 0 nothing) and drops it.</summary>
    void Drag(int from, int to)
    {
        GameObject tile = Find("Board/Tile" + from);
        HomeViews[] homes = tile == null ? new HomeViews[0] : tile.GetComponentsInChildren<HomeViews>();
        if (homes.Length == 0)
        {
            m_Out.WriteLine("no house to drag on tile " + from);
            return;
        }
        GameObject home = homes[0].gameObject;
        home.SendMessage("OnStartDrap");
        GameObject hit = to == 0 ? null : Find(to == 100 ? "Board/Trash" : "Board/Tile" + to);
        home.transform.position = hit == null ? new Vector3(0, -600) : hit.transform.position;
        if (hit != null) hit.SendMessage("OnTriggerEnter", home.GetComponent<Collider>());
        home.SendMessage("OnEendDrap");
        Step();
    }

    /// <summary>Cash, coins, income, the board, whether path is shown, and every shown text and input under it.</summary>
    void Look(string path)
    {
        UserBaseControls user = ControlsBase<UserBaseControls>.Instance;
        m_Out.WriteLine("cash " + user.getUserMoney() + "  coins " + user.getMyCoin() + "  income " + user.getSecondTimes() + "/s");
        if (MainViews.Instance != null)
        {
            string tiles = "tiles:";
            foreach (LocationViews tile in MainViews.Instance.m_LocationGameObjects)
            {
                int id = tile.m_HomeID;
                tiles += " " + tile.m_LocationID + ":" + (id == 0 ? "-" : id == UserBaseControls.PRESENT_ID ? "gift" : "L" + id);
            }
            m_Out.WriteLine(tiles);
        }
        if (path == null) return;
        GameObject target = Find(path);
        m_Out.WriteLine(target == null ? "nothing at " + path : path + ": " + (target.activeInHierarchy ? "shown" : "hidden"));
        if (target == null) return;
        foreach (MonoBehaviour field in target.GetComponentsInChildren<MonoBehaviour>())
        {
            string value = field is Text text ? text.text : field is InputField input ? input.text : null;
            if (value == null) continue;
            string name = field.name;
            for (Transform t = field.transform.parent; t != null && t != target.transform.parent; t = t.parent) name = t.name + "/" + name;
            m_Out.WriteLine("  " + name + ": " + value);
        }
    }
}
