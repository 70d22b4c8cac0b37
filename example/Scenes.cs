/*
 * Builds in code the load scene, the main scene and the templates the game loads by path, and
 * registers them under the names the game asks for. Player.Start calls Register just before it
 * loads "LoadScene". Each builder makes objects with Node, adds components with Add, Label and
 * Tap, then fills the scripts' public fields with what it made and hooks buttons to the scripts'
 * methods. The object names given here are the paths that Player.Find and the typed commands use,
 * such as "Canvas/Shop/Close" or "Board/Tile3". Templates are parentless roots that MainViews
 * copies with Instantiate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part that the editor would have authored: the load scene, the main scene and the
/// prefabs that Resources.Load asks for, built in code. Wiring that a scene holds (a button
/// calling a script's method) is set here.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // "LoadScene" is the name Player.Start loads. "MainScene" is registered beside it so that
        // it can be loaded by name as well.
        SceneManager.AddScene("LoadScene", BuildLoad);
        SceneManager.AddScene("MainScene", BuildMain);
        RegisterPrefabs();
    }

    /// <summary>
    /// Every object gets a RectTransform. SetParent with worldPositionStays false keeps the default
    /// local placement, so positions set afterwards are relative to the parent. An inactive node
    /// hides its whole subtree, and Player.Press checks that through activeInHierarchy.
    /// </summary>
    static GameObject Node(string name, Transform parent, bool active = true)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Each call makes one new child object named name, holding only the one added component.
    /// </summary>
    static T Add<T>(string name, Transform parent, bool active = true) where T : Component, new()
    {
        return Node(name, parent, active).AddComponent<T>();
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// With a null onClick the button has no listener here. A component added to it afterwards may
    /// handle it, and Press still invokes the empty onClick when the button is interactable.
    /// </summary>
    static Button Tap(string name, Transform parent, UnityAction onClick, bool active = true)
    {
        Button button = Add<Button>(name, parent, active);
        button.gameObject.AddComponent<Image>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    static void BuildLoad()
    {
        // The load scene's only root is "Canvas", with its progress bar starting empty at
        // fillAmount 0.
        LoadViews load = Add<LoadViews>("Canvas", null);
        load.m_jinduImage = Add<Image>("Bar", load.transform);
        load.m_jinduImage.fillAmount = 0;
    }

    static void BuildMain()
    {
        // The camera view starts hidden. Merger shows it when a new best house is made, and
        // StopCamera hides it again.
        GameObject camera = Node("ShowCamera", null, false);
        MainViews board = Add<MainViews>("Board", null);
        board.m_CameraView = camera;
        board.m_LocationGameObjects = new LocationViews[UserBaseControls.LOCATION_COUNT];
        for (int i = 0; i < board.m_LocationGameObjects.Length; i++)
        {
            // Tiles are laid out in rows of four, 160 apart. Index i goes to column i % 4 and row
            // i / 4, so i = 5 (Tile6) lands at x = -240 + 160 = -80 and y = 300 - 160 = 140. Ids
            // start at 1, matching MainViews' locationid - 1 indexing.
            board.m_LocationGameObjects[i] = Tile("Tile" + (i + 1), board.transform, i + 1, new Vector3(-240 + 160 * (i % 4), 300 - 160 * (i / 4)));
        }
        // Trash is a tile with id 100, the number Player.Drag maps to "Board/Trash". It sits below
        // the grid at y -300, and MainViews plays its sell effect there.
        board.m_Trash = Tile("Trash", board.transform, 100, new Vector3(0, -300)).transform;

        MainUiViews ui = Add<MainUiViews>("Canvas", null);
        Transform canvas = ui.transform;
        ui.m_SecondText = Label("Second", canvas);
        ui.m_IncomeTipText = Label("IncomeTip", canvas);
        // There is one coin label per tile, so index i holds tile i + 1's payout text, as
        // MainUiViews expects. They sit under "Coins", giving paths like Canvas/Coins/Coin3.
        ui.m_CoinText = new Text[board.m_LocationGameObjects.Length];
        Transform coins = Node("Coins", canvas).transform;
        for (int i = 0; i < ui.m_CoinText.Length; i++) ui.m_CoinText[i] = Label("Coin" + (i + 1), coins);
        ui.m_TipImage = Label("Tip", canvas, "No free tile for a new house").gameObject;
        // The tip starts hidden. showTipImage shows it for 1.5 seconds.
        ui.m_TipImage.SetActive(false);

        // The award popup starts hidden. The tasks and MainUiViews.ShowAwardViews both open this
        // same object.
        TaskAwardView award = Add<TaskAwardView>("Award", canvas, false);
        award.m_Num = Label("Num", award.transform);
        Tap("Close", award.transform, award.ClickClose);
        ui.m_AwardView = award;

        ui.m_NewShopViews = NewShop(canvas);

        ShopViews shop = Add<ShopViews>("Shop", canvas);
        // The old shop stays active but is placed at x 725. OldShopBtn shows it by moving it to
        // the origin, not by activating it.
        shop.transform.localPosition = new Vector3(725, 0);
        // Each list's rows go under a "Content" node inside its own "Builds" or "Props" node, so
        // the paths are Canvas/Shop/Builds/Content and Canvas/Shop/Props/Content.
        shop.m_BuildScroll = Node("Content", Node("Builds", shop.transform).transform).transform;
        shop.m_PropScroll = Node("Content", Node("Props", shop.transform).transform).transform;
        Tap("Close", shop.transform, shop.CloseBtn);
        Tap("OldShopBtn", canvas, () =>
        {
            shop.transform.localPosition = Vector3.zero;
            // Opening redraws the shop from the current state, as its Start draws it.
            shop.RefreshItemsView();
            shop.RefreshView();
        });

        MyCoinViews exchange = Exchange(canvas);
        Tap("ExchangeBtn", canvas, () =>
        {
            // The popup is activated before its open animation is started.
            exchange.gameObject.SetActive(true);
            exchange.OpenAnimation();
        });

        GambleViews gamble = Add<GambleViews>("Gamble", canvas, false);
        gamble.m_TurnBg = Node("TurnBg", gamble.transform).transform;
        gamble.m_Top = Node("Top", gamble.transform).transform;
        gamble.m_mid = Node("Mid", gamble.transform).transform;
        gamble.m_freeBtn = Tap("Free", gamble.transform, gamble.Play).transform;
        Tap("Close", gamble.transform, gamble.Close);
        Tap("WheelBtn", canvas, () =>
        {
            gamble.gameObject.SetActive(true);
            gamble.OpenAnimation();
        });

        // The offline popup starts hidden. MainUiViews.Start shows it when getOfflineMoney() is
        // above 0.
        OfflineViews offline = Add<OfflineViews>("Offline", canvas, false);
        offline.m_TextNum = Label("Num", offline.transform);
        Tap("Collect", offline.transform, offline.CollectBtn);
        Tap("Triple", offline.transform, offline.AdDoubleBtn);
        ui.m_OfflineViews = offline.gameObject;

        TaskViews tasks = Tasks(canvas, award);
        Tap("TaskBtn", canvas, () => tasks.gameObject.SetActive(true));

        ShowHome showHome = Add<ShowHome>("ShowHome", canvas, false);
        showHome.m_CubeTransform = Node("Cube", showHome.transform).transform;
        showHome.m_NameText = Label("Name", showHome.transform);
        // Besides calling CloseBtn, the close button carries a CloseShowCameraBtn.
        Tap("Close", showHome.transform, showHome.CloseBtn).gameObject.AddComponent<CloseShowCameraBtn>();
        board.m_ShowHome = showHome;

        // The upgrade button gets no click listener from Tap; its ShopItemBtn is added to it. The
        // three state nodes are appended to m_BtnGameObjectList in the order buy, equip, equipped,
        // and RefreshType is called with 1 or 3 by MainUiViews.
        ShopItemBtn upgrade = Tap("UpgradeBtn", canvas, null).gameObject.AddComponent<ShopItemBtn>();
        upgrade.m_MoneyImage = Add<Image>("Price", upgrade.transform);
        upgrade.m_MoneyImage.gameObject.AddComponent<MyCoinEnough>();
        foreach (string state in new[] { "buy", "equip", "equipped" }) upgrade.m_BtnGameObjectList.Add(Node(state, upgrade.transform));
        ui.m_UpgradeBtn = upgrade;

        // The guide is built active. MainUiViews.Start keeps it open and calls ShowOneStep only
        // when getIsFirst() is false.
        GuildViews guide = Guide(canvas);
        ui.m_GuaildVIews = guide.gameObject;
        ui.m_ZhuBtn = BuildButton("BuyBtn", canvas);
        // The guide's first buy steps go through the main buy button while the guide shows.
        ui.m_ZhuBtn.GetComponent<Button>().onClick.AddListener(() =>
        {
            // activeSelf is tested rather than activeInHierarchy, so only the guide's own flag
            // decides whether a buy also advances it.
            if (guide.gameObject.activeSelf) guide.BuyHomeBtn();
        });
    }

    static LocationViews Tile(string name, Transform board, int id, Vector3 position)
    {
        LocationViews tile = Add<LocationViews>(name, board);
        tile.transform.localPosition = position;
        // The id becomes the tile's m_LocationID, which Look prints before each tile's content.
        tile.m_LocationID = id;
        // The tip child starts hidden; ShowTip toggles it, and CleanTip hides it on every tile.
        tile.m_Tip = Node("Tip", tile.transform, false);
        return tile;
    }

    static NewShopViews NewShop(Transform canvas)
    {
        NewShopViews shop = Add<NewShopViews>("NewShop", canvas, false);
        shop.m_Bg = Node("Bg", shop.transform).transform;
        shop.m_MyCoinText = Label("MyCoin", shop.transform);
        shop.m_moneyText = Label("Money", shop.transform);
        GameObject builds = Node("Builds", shop.transform);
        GameObject props = Node("Props", shop.transform);
        shop.m_BuildScroll = Node("Content", builds.transform).transform;
        shop.m_PropScroll = Node("Content", props.transform).transform;
        // The two tabs are exclusive: each one shows its own list and hides the other.
        Tap("BuildTab", shop.transform, () =>
        {
            builds.SetActive(true);
            props.SetActive(false);
        });
        Tap("PropTab", shop.transform, () =>
        {
            props.SetActive(true);
            builds.SetActive(false);
        });
        Tap("Close", shop.transform, shop.Close);
        Tap("ShopBtn", canvas, () =>
        {
            shop.gameObject.SetActive(true);
            // Shown again after its Start built it: redrawn from the current state with both lists
            // shown, since hidden upgrade rows are skipped, then on the house list as Start leaves
            // it.
            if (shop.m_BuildGameObject.Count > 0)
            {
                builds.SetActive(true);
                props.SetActive(true);
                shop.RefreshItemsView();
                props.SetActive(false);
            }
            shop.ShowEffect();
        });
        return shop;
    }

    static MyCoinViews Exchange(Transform canvas)
    {
        MyCoinViews exchange = Add<MyCoinViews>("Exchange", canvas, false);
        Transform t = exchange.transform;
        exchange.m_Top = Node("Top", t).transform;
        exchange.m_mid = Node("Mid", t).transform;
        exchange.m_calc = Node("Calc", t).transform;
        exchange.m_jinbi = Node("Jinbi", t).transform;
        exchange.m_EffectParent = Node("Effects", t).transform;
        exchange.m_InputFile = Add<InputField>("Input", t);
        // The amount field starts at "1" and the shown price at "10000". The "type" command sets
        // the field's text and then fires onEndEdit, which calls end.
        exchange.m_InputFile.text = "1";
        exchange.m_InputFile.onEndEdit.AddListener(exchange.end);
        exchange.m_ShowText = Label("Show", t, "10000");
        exchange.m_moneyText = Label("Money", t);
        exchange.m_MyCoinText = Label("MyCoin", t);
        exchange.exChangeBtn = Tap("Exchange", t, exchange.ExchangeBtn);
        Tap("Add", t, exchange.addBtn);
        Tap("Reduce", t, exchange.reduce);
        Tap("Min", t, exchange.minBtn);
        Tap("Max", t, exchange.maxBtn);
        exchange.m_closeBtn = Tap("Close", t, exchange.closeBtn).transform;
        return exchange;
    }

    static TaskViews Tasks(Transform canvas, TaskAwardView award)
    {
        TaskViews tasks = Add<TaskViews>("Tasks", canvas, false);
        tasks.m_Money = Label("Money", tasks.transform);
        tasks.m_MyCoin = Label("MyCoin", tasks.transform);
        tasks.m_DailyTitle = Label("DailyTitle", tasks.transform, "Daily tasks").gameObject;
        tasks.m_DailyGameObject = new List<GameObject>();
        tasks.m_AchieveGameObject = new List<GameObject>();
        string[] daily = { "Watch 3 videos", "Get 10 houses" };
        string[] achieve = { "Watch 20 videos", "Get a level 5 house", "Get a level 10 house" };
        // Prizes are indexed by i across both lists: the two daily tasks get 500 and 1000, and the
        // achievements get 5000, 20000 and 500000. For example, i = 3 is Achieve2, "Get a level 5
        // house", worth 20000, with m_Index 1 because the index restarts in each list.
        long[] awards = { 500, 1000, 5000, 20000, 500000 };
        for (int i = 0; i < daily.Length + achieve.Length; i++)
        {
            bool isDaily = i < daily.Length;
            int index = isDaily ? i : i - daily.Length;
            TaskItem item = Add<TaskItem>((isDaily ? "Daily" : "Achieve") + (index + 1), tasks.transform);
            Label("Title", item.transform, isDaily ? daily[index] : achieve[index]);
            item.m_IsDaily = isDaily;
            item.m_Index = index;
            item.m_Award = awards[i];
            item.m_Progress = Label("Progress", item.transform);
            item.m_ClaimBtn = Tap("Claim", item.transform, item.ClaimBtn).gameObject;
            item.m_TaskViews = tasks;
            item.m_AwardView = award;
            (isDaily ? tasks.m_DailyGameObject : tasks.m_AchieveGameObject).Add(item.gameObject);
        }
        Tap("Close", tasks.transform, tasks.CloseClick);
        return tasks;
    }

    static GuildViews Guide(Transform canvas)
    {
        GuildViews guide = Add<GuildViews>("Guide", canvas);
        Transform t = guide.transform;
        // The background, Thumb, ThumbMove and Thumbend start hidden, while OneStep, StepFour and
        // Skip start shown.
        guide.m_BGTransform = Add<Image>("BG", t, false).transform;
        guide.m_OneStep = Node("OneStep", t).transform;
        Node("man", guide.m_OneStep);
        // Each of the three tip labels gets a Button, so pressing any one of them calls
        // OneStepBtn.
        Label("tipone", guide.m_OneStep, "Welcome, mayor! Houses on the board earn cash.").gameObject.AddComponent<Button>().onClick.AddListener(guide.OneStepBtn);
        Label("tiptwo", guide.m_OneStep, "Buy houses and merge two alike into a better one.").gameObject.AddComponent<Button>().onClick.AddListener(guide.OneStepBtn);
        Label("tipthree", guide.m_OneStep, "Buy one more house.").gameObject.AddComponent<Button>().onClick.AddListener(guide.OneStepBtn);
        guide.m_Thumb = Node("Thumb", t, false).transform;
        guide.m_ThumbMove = Tap("ThumbMove", t, guide.Over, false).transform;
        guide.m_Thumbend = Tap("Thumbend", t, guide.SkipBtn, false).transform;
        guide.m_SetpFourText = Label("StepFour", t, "Tap a house to collect its coin.").transform;
        guide.m_SetpFourText.gameObject.AddComponent<Button>().onClick.AddListener(guide.SkipBtn);
        Tap("Skip", t, guide.SkipBtn);
        return guide;
    }

    /// <summary>A house row's button: a ShopBuildBtn with its price and its four states.</summary>
    static ShopBuildBtn BuildButton(string name, Transform parent)
    {
        // No listener is given here; the ShopBuildBtn component is added instead. The four state
        // nodes are appended in the order cash, free, half, locked.
        ShopBuildBtn button = Tap(name, parent, null).gameObject.AddComponent<ShopBuildBtn>();
        button.m_MoneyText = Label("money", button.transform);
        button.m_MoneyImage = Add<Image>("price", button.transform);
        button.m_MoneyImage.gameObject.AddComponent<MoneyEnough>();
        foreach (string state in new[] { "cash", "free", "half", "locked" }) button.m_BtnGameObjectList.Add(Node(state, button.transform));
        return button;
    }

    static void Prefab(string path, GameObject root)
    {
        // The root stays parentless and is not copied here. MainViews instantiates it and then
        // calls SetActive(true) on the copy.
        Resources.Register(path, root);
    }

    static void RegisterPrefabs()
    {
        GameObject newBuildItem = Node("NewBuildItem", null);
        // Within the row, the house button lives at the path "Button", with its own money text and
        // price image.
        BuildButton("Button", newBuildItem.transform);
        Add<Image>("icon", newBuildItem.transform);
        Add<Image>("discount", newBuildItem.transform);
        Label("name", newBuildItem.transform);
        Label("second", newBuildItem.transform);
        Prefab("Prefab/shop/NewBuildItem", newBuildItem);

        GameObject buildItem = Node("BuildItem", null);
        Tap("BuyBtn", buildItem.transform, null).gameObject.AddComponent<MoneyEnough>();
        Add<Image>("icon", buildItem.transform);
        Label("name", buildItem.transform);
        Label("second", buildItem.transform);
        Label("money", buildItem.transform);
        Node("lockBtn", buildItem.transform);
        Tap("discountBtn", buildItem.transform, null).gameObject.AddComponent<AwardIsCashBtn>();
        Tap("adfreeBtn", buildItem.transform, null).gameObject.AddComponent<AwardIsCashBtn>();
        Add<Image>("discount", buildItem.transform);
        Prefab("Prefab/shop/BuildItem", buildItem);

        GameObject propItem = Node("PropItem", null);
        Tap("BuyBtn", propItem.transform, null).gameObject.AddComponent<MyCoinEnough>();
        Add<Image>("icon", propItem.transform);
        Label("level", propItem.transform);
        Label("introduce", propItem.transform);
        Node("equippedBtn", propItem.transform);
        Label("money", propItem.transform);
        Node("lockBtn", propItem.transform);
        Prefab("Prefab/shop/PropItem", propItem);

        // There is one house template per level from 1 to 30, under the path "Prefab/home/home_N"
        // that BuildHome loads. Each has a Collider, which Player.Drag passes with OnTriggerEnter,
        // and a hidden coin that RandomCoin shows.
        for (int level = 1; level <= 30; level++)
        {
            HomeViews home = Add<HomeViews>("House", null);
            home.gameObject.AddComponent<Collider>();
            home.m_Coin = Add<CoinAnimation>("coin", home.transform, false);
            Prefab("Prefab/home/home_" + level, home.gameObject);
        }
        // BuildHome loads this template for PRESENT_ID, and AddPresent then reads its
        // PresentViews.
        PresentViews present = Add<PresentViews>("Present", null);
        present.gameObject.AddComponent<Collider>();
        Prefab("Prefab/present", present.gameObject);

        // Effects are blank placeholders; there is no art here.
        foreach (string effect in new[] { "UNCLOCK1", "UNCLOCK2", "boomcircle", "delect", "present" }) Prefab("Prefab/myfx/" + effect, Node(effect, null));
        // These clips answer the loads by CoinAnimation ("Audio/earn") and MainViews.Merger
        // ("Audio/merge").
        foreach (string sound in new[] { "click", "merge", "earn", "delete", "unclock" }) Resources.Register("Audio/" + sound, new AudioClip(sound));
    }
}
