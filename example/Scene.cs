// The game's scene, built in code as Unity would load it from the scene file: built inactive, every
// Inspector field filled, then switched on, so that every Awake sees its fields. Art and sound are
// blank placeholders with a name.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's whole object tree in code, then switches it on in one step. The constructor
/// makes an inactive root, fills every field the components need, and activates the root last, so
/// each component wakes with its references already set. The small static helpers compose pieces:
/// Make places a child, Off deactivates inline, Add attaches a component, and Slider, Sliders,
/// Body, Car and Section build recurring parts. Prefabs go into one 51-slot array whose slot
/// numbers are also the two-digit prefixes of their names. The public fields hand Program the
/// pieces it presses, reads and sends contacts to.
/// </summary>
public class Scene
{
    /// <summary>
    /// Sizes the ownership list, price and heart tables and the shop list; prefab slots 0 to 28 are
    /// named Car and 29 to 38 Truck.
    /// </summary>
    public const int CarCount = 29;

    public readonly PlayManager playManager;
    public readonly PlayerData playerData;
    public readonly PlayerScript playerScript;
    public readonly CharSelector charSelector;
    public readonly SoundManager soundManager;
    public readonly ScrollSystem scrollSystem;
    public readonly ADColonyManager adColonyManager;
    public readonly TutorialManager tutorial;
    public readonly OilEmitter oilEmitter;
    public readonly DinoScript dino;
    public readonly Transform camera, decoration, returnWall;
    public readonly GameObject shopButton, closeButton, restartButton, homeButton, musicButton, soundButton;
    public readonly Material roadMaterial;

    static GameObject Make(string name, Transform parent, float x = 0f, float y = 0f, float z = 0f)
    {
        var g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    /// <summary>
    /// Returns the same object so it can be switched off where it is made, as in Off(Make(...)).
    /// </summary>
    static GameObject Off(GameObject g)
    {
        g.SetActive(false);
        return g;
    }

    static T Add<T>(GameObject g) where T : Component, new() { return g.AddComponent<T>(); }

    static Text Label(string name, Transform parent) { return Add<Text>(Make(name, parent)); }

    /// <summary>
    /// Starts at the hidden place with isShown left false, so Program.Visible treats everything
    /// under it as hidden until its manager slides it out.
    /// </summary>
    static ButtonSlider Slider(string name, Transform parent, float showY)
    {
        var slider = Add<ButtonSlider>(Make(name, parent, 0f, -1000f));
        slider.hidePos = new Vector3(0f, -1000f, 0f);
        slider.showPos = new Vector3(0f, showY, 0f);
        return slider;
    }

    /// <summary>
    /// All managers here use a 0.1 interval; the exception flag is passed through as given.
    /// </summary>
    static UISliderManager Sliders(string name, Transform parent, bool exception, params ButtonSlider[] sliders)
    {
        var manager = Add<UISliderManager>(Make(name, parent));
        manager.sliders = sliders;
        manager.intervalTime = 0.1f;
        manager.exception = exception;
        return manager;
    }

    /// <summary>
    /// Only the tag differs between callers; the returned Rigidbody is not used here.
    /// </summary>
    static Rigidbody Body(GameObject g, string tag)
    {
        g.tag = tag;
        Add<BoxCollider>(g);
        Add<InitScript>(g);
        return Add<Rigidbody>(g);
    }

    // A car: body, mesh, four wheels and two smokes; a dump truck on the road too.
    static GameObject Car(string name, Transform parent)
    {
        GameObject car = Make(name, parent);
        Add<Rigidbody>(car);
        Add<BoxCollider>(car);
        // Both smokes sit 2 units behind the car; the fever smoke starts off and the normal one
        // on.
        Add<BackSmoke>(car).backSmokes = new[] { Make("Smoke", car.transform, 0f, 0f, -2f), Off(Make("FeverSmoke", car.transform, 0f, 0f, -2f)) };
        Add<OtherCollider>(car);
        Add<InitScript>(car);
        GameObject mesh = Make("Mesh", Make("Body", car.transform, 0f, 1f).transform);
        Add<Renderer>(mesh);
        Add<RigidbodyAttach>(mesh);
        Transform wheels = Make("Wheels", car.transform).transform;
        // Wheels alternate sides, and the first two are in front: i=0 gives (-1, 0.5, 1.5), i=1
        // gives (1, 0.5, 1.5), i=2 gives (-1, 0.5, -1.5), i=3 gives (1, 0.5, -1.5).
        for (int i = 0; i < 4; i++) Make("Wheel" + i, wheels, i % 2 == 0 ? -1f : 1f, 0.5f, i < 2 ? 1.5f : -1.5f);
        return car;
    }

    public Scene(int sections = 15)
    {
        Engine.Reset();
        // Nothing under this root runs until it is activated at the end of the constructor.
        var root = Off(new GameObject("Scene")).transform;

        // Prefabs are assets: active themselves, under a holder that never runs.
        var assets = Off(new GameObject("Prefabs")).transform;
        // Slots 0 to 38 hold cars and trucks, 39 to 43 effects, 44 to 47 items and 48 to 50
        // obstacles; each name starts with its slot, so slot 7 is "07Car" and slot 30 is
        // "30Truck".
        var prefabs = new GameObject[51];
        for (int i = 0; i < 39; i++) prefabs[i] = Car(string.Format("{0:00}{1}", i, i < CarCount ? "Car" : "Truck"), assets);
        string[] effects = { "39DiamondEffect", "40Dirt", "41CakeEffect", "42NitroEffect", "43Spark" };
        for (int i = 0; i < effects.Length; i++) prefabs[39 + i] = Make(effects[i], assets);
        // Nitro appears twice, so slots 46 and 47 are both nitro items, named "46nitro" and
        // "47nitro"; slot 44 is "44diamond".
        Items[] items = { Items.diamond, Items.cake, Items.nitro, Items.nitro };
        for (int i = 0; i < items.Length; i++)
        {
            GameObject item = prefabs[44 + i] = Make((44 + i) + items[i].ToString(), assets);
            item.tag = "Items";
            Add<BoxCollider>(item);
            Add<ItemScript>(item).item = items[i];
        }
        string[] obstacles = { "48Cone", "49Lamp", "50Tunnel" };
        // Program.Contact finds lamps and tunnels by these tags; the cone stays untagged and
        // cannot be hit by name.
        string[] obstacleTags = { "Untagged", "Lamp", "Tunnel" };
        for (int i = 0; i < obstacles.Length; i++) Body(prefabs[48 + i] = Make(obstacles[i], assets), obstacleTags[i]);
        // Oil has no pool slot. Only OilEmitter copies it, and its "ADSOil" tag is what
        // Program.Contact maps "oil" to.
        GameObject oil = Make("Oil", assets);
        Body(oil, "ADSOil");

        // Sound
        GameObject sound = Make("SoundManager", root);
        soundManager = Add<SoundManager>(sound);
        soundManager.sounds = new[] { "Button", "Fever", "Select", "Start", "Diamond", "Jump", "Get", "Smash", "DumpTruck" }.Select(n => new AudioClip(n)).ToArray();
        soundManager.music = new[] { new AudioClip("BGM") };
        soundManager.feverTime = Add<AudioSource>(Make("FeverTime", sound.transform));
        soundManager.soundSprite = new[] { new Sprite("SoundOn"), new Sprite("SoundOff") };
        soundManager.musicSprite = new[] { new Sprite("MusicOn"), new Sprite("MusicOff") };
        soundButton = Make("SoundButton", root);
        musicButton = Make("MusicButton", root);
        // These images sit on the same buttons Program presses for sound and music, so the shown
        // sprite and the button share one object.
        soundManager.soundImage = Add<Image>(soundButton);
        soundManager.musicImage = Add<Image>(musicButton);

        // The pool gets all 51 slots, so the indices in PoolObjectName and in the section codes
        // must match the layout above.
        Add<ObjectPool>(Make("ObjectPool", root)).prefabs = prefabs;
        playerData = Add<PlayerData>(Make("PlayerData", root));
        playerData.player = new PlayerData.Player { playerCarList = new bool[CarCount] };
        // Only car 0 is owned at the start; Program.Show reads this list at char_num to print
        // "owned" or "locked".
        playerData.player.playerCarList[0] = true;

        // The road: sections scroll toward -z, the left road beside them.
        GameObject scroll = Make("ScrollSystem", root);
        scrollSystem = Add<ScrollSystem>(scroll);
        scrollSystem.zSpeed = 30f;
        scrollSystem.maxZSpeed = 60f;
        scrollSystem.feverSpeed = 90f;
        scrollSystem.leftCarSpeed = 20f;
        scrollSystem.leftRoad = Make("LeftRoad", root, -10f).transform;
        // The ordinary sections get n from 0 to 14, while the first section lives outside the
        // scroll object with n = 15, so its codes start at 5.
        for (int i = 0; i < sections; i++) Section("Section" + i, scroll.transform, i);
        scrollSystem.firstSection = Section("FirstSection", root, 15);
        scrollSystem.firstSectionTransform = scrollSystem.firstSection.transform;
        // Placed at x = -10, the same x as the left road.
        Add<ScrollCarAttach>(Make("LeftCar", root, -10f, 0f, 50f));

        var themeManager = Add<ThemeManager>(Make("ThemeManager", root));
        themeManager.themes = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            themeManager.themes[i] = Make("Theme" + i, root);
            Add<ScrollAttach>(Make("Scenery" + i, themeManager.themes[i].transform, 15f, 0f, 45f)).scrollSystem = scrollSystem;
        }
        // Only theme 0 is active at the start; each theme carries scenery bound to the same
        // ScrollSystem.
        themeManager.themes[1].SetActive(false);

        GameObject background = Make("Background", root);
        // The chained assignment both gives the renderer its material and keeps it in
        // roadMaterial.
        roadMaterial = Add<Renderer>(background).sharedMaterial = new Material("Road");
        Add<Background>(background);

        // Decorations
        GameObject dinoObject = Make("Dino", root);
        Add<AudioSource>(dinoObject);
        dino = Add<DinoScript>(dinoObject);
        dino.dino = Make("DinoBody", dinoObject.transform, 20f, 0f, 100f).transform;
        decoration = Make("Decoration", root).transform;
        var rotation = Add<RotationPingPong>(decoration.gameObject);
        rotation.angle = 10;
        rotation.time = 1f;
        rotation.easetype = "linear";
        var scale = Add<ScalePingPong>(decoration.gameObject);
        scale.easeType = "linear";
        scale.value = 1.2f;
        scale.time = 0.5f;
        // The wall sits 30 units behind the origin with a collider and the "ReturnObject" tag.
        returnWall = Make("ReturnWall", root, 0f, 0f, -30f).transform;
        returnWall.tag = "ReturnObject";
        Add<BoxCollider>(returnWall.gameObject);
        Add<ReturnObject>(returnWall.gameObject);

        // CameraBehavior later keeps whatever offset the camera has from its target when SetTarget
        // is called, and CameraShake moves the same transform.
        camera = Make("Main Camera", root, 0f, 10f, -15f).transform;
        Add<CameraShake>(camera.gameObject);

        // The player and the car picker
        GameObject player = Make("Player", root, 0f, 1f);
        playerScript = Add<PlayerScript>(player);
        playerScript.animator = Add<Animator>(player);
        playerScript.cameraBehavior = Add<CameraBehavior>(camera.gameObject);
        // An empty holder; Program.PlayerCar looks under it for a child named "PlayerCar" and gets
        // null until one is there.
        Make("Car", player.transform);
        playerScript.lineRenderers = Off(Make("LineRenderers", player.transform));
        for (int i = 0; i < 4; i++) Add<LineRenderer>(Make("Line" + i, playerScript.lineRenderers.transform));
        playerScript.smoke = Off(Make("CrashSmoke", root));
        playerScript.crashEff = Off(Make("CrashEffect", root));
        playerScript.itemEff = new GameObject[0];
        playerScript.healthBar = Add<HealthBar>(Off(Make("HealthBar", root)));
        // HealthBar scales this child in x with the hearts left.
        playerScript.healthBar.bar = Make("Bar", playerScript.healthBar.transform).transform;

        GameObject selector = Make("CharSelector", root);
        // PlayerScript and Program share this one CharSelector.
        charSelector = playerScript.charSelector = Add<CharSelector>(selector);
        charSelector.playerCarCount = CarCount;
        charSelector.playerData = playerData;
        charSelector.audioSource = Add<AudioSource>(selector);
        GameObject content = Make("Content", selector.transform);
        charSelector.contentsTransform = content.transform;
        charSelector.scrollRectSnap = Add<ScrollRectSnap>(content);
        // Prices rise by 10 per car, so car 0 costs 0, car 5 costs 50 and car 28 costs 280. Hearts
        // cycle 3, 4, 5, so car 0 has 3, car 1 has 4, car 2 has 5 and car 3 has 3 again, one
        // sprite each in hpBars.
        charSelector.carPrice = Enumerable.Range(0, CarCount).Select(i => i * 10).ToArray();
        charSelector.carHeart = Enumerable.Range(0, CarCount).Select(i => 3 + i % 3).ToArray();
        charSelector.hpBars = new[] { new Sprite("Hearts3"), new Sprite("Hearts4"), new Sprite("Hearts5") };
        charSelector.shopItems = Make("ShopItems", selector.transform);
        // One entry per car, each with its owned and locked images and a heart image.
        for (int i = 0; i < CarCount; i++)
        {
            var entry = Add<ListOnOff>(Make("Car" + i, charSelector.shopItems.transform));
            entry.onImage = Make("On", entry.transform);
            entry.offImage = Make("Off", entry.transform);
            entry.heartImage = Add<Image>(Make("Hearts", entry.transform));
        }
        // Starts inactive; Program.Show reads activeSelf on it to choose between the price and
        // owned or locked.
        charSelector.buyButton = Off(Make("BuyButton", selector.transform));
        Add<Button>(charSelector.buyButton);
        charSelector.buyButtonText = Label("Price", charSelector.buyButton.transform);
        charSelector.textTapToPlay = Make("TapToPlay", selector.transform);
        charSelector.fireWork = Off(Make("FireWork", selector.transform));

        // Managers
        GameObject managers = Make("PlayManager", root);
        // PlayManager and the ad, capture, achievement and leaderboard managers share one object.
        playManager = Add<PlayManager>(managers);
        playManager.playerData = playerData;
        playManager.playerScript = playerScript;
        playManager.themeManager = themeManager;
        oilEmitter = playManager.oilEmitter = Add<OilEmitter>(Make("OilEmitter", root, 0f, 0f, 10f));
        oilEmitter.oilPrefab = oil;
        adColonyManager = Add<ADColonyManager>(managers);
        adColonyManager.oilEmitter = oilEmitter;
        playManager.admobManager = Add<AdmobManager>(managers);
        playManager.admobManager.playerData = playerData;
        playManager.captureManager = Add<CaptureManager>(managers);
        playManager.captureManager.storeURL = "market://details?id=com.example.game";
        playManager.achieveManager = Add<AchieveManager>(managers);
        playManager.achieveManager.archieves = new[] { "DIST_20", "DIST_50", "DIST_100", "DIST_200", "DIST_300", "DIST_400", "DIST_500", "DIST_600",
            "PLAYTIME_50", "PLAYTIME_500", "PLAYTIME_5000", "CT_5", "CT_10", "CT_20", "BOSS_CAR", "RETRO", "CHIKU", "CRASH_10" };
        playManager.gpgsManager = Add<GPGSManager>(managers);
        playManager.gpgsManager.leaderboardId = "DISTANCE";

        // The screen
        Transform ui = Make("UI", root).transform;
        // The touch area starts on and the tutorial off; Program's tap goes to the tutorial only
        // while it is active in the hierarchy.
        playManager.touchManager = Make("Touch", ui);
        playManager.tutorialManager = Off(Make("Tutorial", ui));
        tutorial = Add<TutorialManager>(playManager.tutorialManager);
        tutorial.steps = Enumerable.Range(1, 3).Select(i => Make("Step" + i, tutorial.transform)).ToArray();
        playManager.startMSG = Off(Make("StartMessage", ui));
        playManager.rankScript = Make("Rank", ui);
        shopButton = Make("ShopButton", playManager.rankScript.transform);
        playManager.lineEff = Off(Make("LineEffect", ui));
        playManager.endAnimation = new[] { "CarEnd", "LampEnd", "TunnelEnd" }.Select(n => Off(Make(n, ui))).ToArray();
        // The 10-diamond video button starts shown and the 20-diamond one hidden.
        playManager.Btn_UnityAds = new[] { Make("Video10", ui), Off(Make("Video20", ui)) };
        playManager.continueAudio = Add<AudioSource>(Make("ContinueAudio", ui));
        playManager.continueAudio.enabled = false;
        playManager.continueTime = 5f;
        playManager.popupScript = Add<PopupScript>(Off(Make("StartPopup", ui)));
        playManager.HighScorePopup = Off(Make("HighScorePopup", ui));
        playManager.text_Diamond = Label("Diamonds", ui);
        playManager.text_Diamond.text = "0";
        playManager.text_FinishNowStep = Label("FinishNow", ui);
        playManager.text_FinishBestStep = Label("FinishBest", ui);
        GameObject white = Make("WhiteTransition", ui);
        Add<Image>(white);
        playManager.whiteTransition = Add<WhiteTransition>(white);
        // The white flash goes from clear to opaque white, with times of 0.1 and 0.3.
        playManager.whiteTransition.sourColor = new Color(1f, 1f, 1f, 0f);
        playManager.whiteTransition.destColor = new Color(1f, 1f, 1f, 1f);
        playManager.whiteTransition.sourTime = 0.1f;
        playManager.whiteTransition.destTime = 0.3f;
        playManager.End_BlackBack = Off(Make("EndBlackBack", ui));
        playManager.fadeImage = Add<Image>(Off(Make("Fade", ui)));
        // The black fade goes the other way, from opaque to clear.
        playManager.sourColor = new Color(0f, 0f, 0f, 1f);
        playManager.destColor = new Color(0f, 0f, 0f, 0f);

        ButtonSlider scorePanel = Slider("ScorePanel", ui, 900f);
        playManager.text_Score = Label("Distance", scorePanel.transform);
        playManager.text_Score.text = "0 m";
        ButtonSlider restart = Slider("Restart", ui, 0f), home = Slider("Home", ui, 0f);
        // Show heights: score panel 900, restart and home 0, continue 200, video continue 300.
        ButtonSlider[] continues = { Slider("Continue", ui, 200f), Slider("VideoContinue", ui, 300f) };
        restartButton = restart.gameObject;
        homeButton = home.gameObject;
        // Index 0 is the plain continue and 1 the video continue, as Program presses
        // continueButtons[0] and [1]; each gets both a Button and an Image.
        playManager.continueButtons = continues.Select(s => Add<Button>(s.gameObject)).ToArray();
        playManager.continueImages = continues.Select(s => Add<Image>(s.gameObject)).ToArray();
        ButtonSlider shopPanel = Slider("ShopPanel", ui, 0f);
        closeButton = Make("Close", shopPanel.transform);
        // The end and home managers hold the same restart, home and continue sliders, so either
        // one moves them.
        playManager.playUISliderManager = Sliders("PlayUI", ui, true, scorePanel);
        playManager.endUISliderManager = Sliders("EndUI", ui, false, restart, home, continues[0], continues[1]);
        playManager.shopUISliderManager = Sliders("ShopUI", ui, false, shopPanel);
        // Home puts the end buttons and the play panel away.
        playManager.homeUISliderManager = Sliders("HomeUI", ui, false, restart, home, continues[0], continues[1], scorePanel);

        // Only these three sources join the list that SoundManager holds.
        soundManager.audioSources.AddRange(new[] { charSelector.audioSource, playManager.continueAudio, dinoObject.GetComponent<AudioSource>() });

        root.gameObject.SetActive(true);
    }

    // A road section with a "Right" lane; codes shift by section, so together they use 0–9.
    static LevelSection Section(string name, Transform parent, int n)
    {
        GameObject g = Make(name, parent);
        // The lane is offset 3 units to the right of its section.
        Make("Right", g.transform, 3f);
        var section = Add<LevelSection>(g);
        // The codes 0 to 9 rotate by n: n = 3 gives 3 through 9, then 0, 1, 2; n = 15 gives 5
        // through 9, then 0 through 4.
        section.obstableArray = Enumerable.Range(0, 10).Select(i => (i + n) % 10).ToArray();
        return section;
    }
}
