// The engine's part: the resources and the five scenes (build indexes 0-4) that the scripts run in.
// Each builder makes only the objects, paths, tags and components that the scene's scripts look up
// or hold, and sets their public fields. Art and sounds are blank placeholders. The animators' clips
// carry the animation events that the scripts are written to receive.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CALNELIA.Purchase;

public static class Scenes
{
    /// <summary>
    /// Set on the first Register call, so that later calls add no second set of resources or scene
    /// builders.
    /// </summary>
    static bool _registered;

    /// <summary>Registers the resources and the scene builders (once).</summary>
    public static void Register()
    {
        if (_registered) return;
        _registered = true;
        // The resources are passed as a callback, so RegisterResources runs when
        // Engine.BuildPrefabs calls it, not here.
        Engine.BuildPrefabs(RegisterResources);
        // Each build index maps to the method that makes that scene's objects; index 0 is the one
        // Program loads first.
        SceneManager.AddScene(0, BuildMain);
        SceneManager.AddScene(1, BuildLogin);
        SceneManager.AddScene(2, BuildGame);
        SceneManager.AddScene(3, BuildAvatar);
        SceneManager.AddScene(4, BuildPurchase);
    }

    // ---- helpers ----

    static GameObject Obj(string name, Transform parent = null, string tag = null)
    {
        var go = new GameObject(name);
        // Passing false to SetParent keeps the new object's local position, so children start at
        // their parent's origin.
        if (parent != null) go.transform.SetParent(parent, false);
        if (tag != null) go.tag = tag;
        return go;
    }

    /// <summary>
    /// Makes a named object, optionally under a parent, and returns the one component added to it.
    /// </summary>
    static T Add<T>(string name, Transform parent = null) where T : Component => Obj(name, parent).AddComponent<T>();

    /// <summary>
    /// Every panel is an object with a CanvasGroup and an Animator. The Animator is returned so
    /// that callers can add clip events and reach the object through it.
    /// </summary>
    static Animator Panel(string name, Transform parent)
    {
        var go = Obj(name, parent);
        go.AddComponent<CanvasGroup>();
        return go.AddComponent<Animator>();
    }

    /// <summary>The UI canvas's scale: 185 pixels to 9 world units, as the hero slots are laid out.</summary>
    const float PixelsPerUnit = 185 / 9f;

    static AnimationCurve Curve(params float[] values)
    {
        var keys = new Keyframe[values.Length];
        // Keys are spread evenly over time 0..1: Curve(1, 1.2f, 1) puts 1 at 0, 1.2 at 0.5 and 1
        // at 1. A single value sits at time 0.
        for (int i = 0; i < values.Length; i++) keys[i] = new Keyframe(values.Length == 1 ? 0 : i / (float)(values.Length - 1), values[i]);
        return new AnimationCurve(keys);
    }

    static Sprite[] Sprites(string name, int count)
    {
        var sprites = new Sprite[count];
        // Sprites are named by prefix and index: Sprites("Num", 3) gives Num0, Num1, Num2.
        for (int i = 0; i < count; i++) sprites[i] = new Sprite(name + i);
        return sprites;
    }

    static GameObject Camera(bool animated)
    {
        // Both kinds are tagged MainCamera. The animated one, used in the game scene, is named
        // "Camera" and has an Animator; the others are named "MainCamera". Each sits at z = -10.
        var cam = Obj(animated ? "Camera" : "MainCamera", null, "MainCamera");
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        if (animated) cam.AddComponent<Animator>();
        return cam;
    }

    static T Collider<T>(GameObject go, float radius, bool isTrigger = true) where T : Collider2D
    {
        // The radius is set through the Collider2D type parameter, so one helper serves both the
        // circle and the polygon colliders used below. Trigger is the default.
        T c = go.AddComponent<T>();
        c.radius = radius;
        c.isTrigger = isTrigger;
        return c;
    }

    // ---- resources ----

    static readonly string[] _sounds = {
        "PropDrop", "PropDie", "GiftGold", "GiftAvatar", "Paper", "UpdateProp", "WindowEdge", "Croak", "PaggyBank_collide",
        "Bottle", "ShootArrow", "BigHead", "PowerWave", "LaserStart", "LaserLoop", "ButtonDown", "OpenPanel", "StartButton",
        "Coin0", "Coin1", "Coin2", "Lock0", "Lock1", "Lock2", "CountDown0", "CountDown1", "GiftPackage0", "GiftPackage1",
        "GiftPackage2", "Balloon0", "Balloon1", "Balloon2", "UFO0", "UFO1", "UFO2", "Music0", "Music1", "Music2", "Music3", "Music4" };

    /// <summary>Gold, score and body of the items that have no script of their own, from their descriptions (-1: none).</summary>
    static readonly Dictionary<int, int[]> _coins = new Dictionary<int, int[]> {
        {0, new[] {5, 1, 1}}, {7, new[] {-1, -1, -10}}, {8, new[] {200, 10, 1}}, {10, new[] {400, 16, 1}},
        {11, new[] {-1, -1, 1}}, {12, new[] {400, 1, 1}}, {13, new[] {-1, -1, 1}}, {14, new[] {800, 1, 1}},
        {16, new[] {800, 5, 1}}, {17, new[] {-1, -1, 1}}, {18, new[] {1600, 8, 1}},
        {19, new[] {-1, -1, -30}}, {20, new[] {1000, 1, 1}}, {21, new[] {-1, -1, 1}}, {22, new[] {2250, 1, 1}},
        {23, new[] {-1, -1, 1}}, {24, new[] {2400, 8, 1}}, {25, new[] {-1, -1, 1}}, {26, new[] {6000, 40, 1}},
        {28, new[] {4800, 16, 1}} };

    static void RegisterResources()
    {
        // Each sound name becomes the path "Sounds/<name>", which is the path the scene builders
        // load clips from.
        foreach (string s in _sounds) Resources.Add("Sounds/" + s, new AudioClip());
        for (int i = 0; i < 32; i++)
        {
            // Hero sprites use two digits, Hero/head00 to Hero/head31, while the snake prefabs
            // below use three digits starting at 001.
            Resources.Add("Hero/head" + i.ToString("00"), new Sprite());
            Resources.Add("Hero/body" + i.ToString("00"), new Sprite());
        }
        var icons = new Sprite[33];
        // 33 icons, PropIcon_00 to PropIcon_32, kept in an array indexed by item id so that Item
        // can give each prefab its own icon.
        for (int i = 0; i < 33; i++) icons[i] = Resources.Add("Props/PropIcon_" + i.ToString("00"), new Sprite());

        // The flying picture of an item on its way in.
        var curve = Obj("PropParaCurve");
        curve.AddComponent<SpriteRenderer>();
        curve.AddComponent<PropEmitter>();
        Resources.Add("Prefabs/Props/PropParaCurve", curve);

        // An icon of the item queue: child 0 is moved by its clips To1..To5.
        var icon = Obj("PropIcon");
        // The animated picture is the child, not the root, so PropIconClip moves it relative to
        // the icon's own position.
        var iconChild = Obj("Icon", icon.transform);
        iconChild.AddComponent<SpriteRenderer>();
        iconChild.AddComponent<Animator>();
        iconChild.AddComponent<PropIconClip>();
        Resources.Add("Prefabs/Props/PropIcon", icon);

        var popup = Obj("PopupScore");
        popup.AddComponent<Text>();
        Resources.Add("Prefabs/PopupScore", popup);

        Resources.Add("Prefabs/Snake/Snake", Obj("Snake"));
        // Prefabs head001 to head032 and body001 to body032.
        for (int i = 1; i <= 32; i++)
        {
            var head = Obj("head");
            Obj("Picture", head.transform).AddComponent<SpriteRenderer>();
            // The head's trigger is a child tagged PlayerHeadTrigger with a 0.3 trigger circle.
            var trigger = Obj("Trigger", head.transform, "PlayerHeadTrigger");
            Collider<CircleCollider2D>(trigger, 0.3f);
            trigger.AddComponent<PlayerHeadCollider>();
            Resources.Add("Prefabs/Snake/head" + i.ToString("000"), head);

            // The body is tagged PlayerBody, and its collider has isTrigger set to false.
            var body = Obj("body", null, "PlayerBody");
            body.AddComponent<SpriteRenderer>();
            Collider<CircleCollider2D>(body, 0.3f, false);
            Resources.Add("Prefabs/Snake/body" + i.ToString("000"), body);
        }

        var props = new GameObject[32];
        // Items are built in id order into props, and each Item call gets that array, so an item
        // can hold an earlier prefab. Item 2 and item 30 take props[0], and item 6 takes props[4].
        // Those ids are already made; a later id would still be null here.
        for (int i = 0; i < 32; i++) props[i] = Item(i, icons, props);
        // Items are registered only once all 32 exist, under paths prop00 to prop31.
        for (int i = 0; i < 32; i++) Resources.Add("Prefabs/Props/Props/prop" + i.ToString("00"), props[i]);
    }

    static Prop00 Coin(GameObject go, int[] numbers)
    {
        // numbers[0], numbers[1] and numbers[2] go to gold, score and body. For example, _coins[8]
        // = {200, 10, 1} gives 200 gold, 10 score and 1 body.
        var p = go.AddComponent<Prop00>();
        p._increaseGoldNumber = numbers[0];
        p._increaseScore = numbers[1];
        p._increaseBody = numbers[2];
        return p;
    }

    /// <summary>An item prefab with the item's own script, or a Prop00 set to its description's numbers.</summary>
    static GameObject Item(int id, Sprite[] icons, GameObject[] props)
    {
        // Every item is tagged Prop and shows the icon with its own id.
        var go = Obj("prop" + id.ToString("00"), null, "Prop");
        go.AddComponent<SpriteRenderer>().sprite = icons[id];
        // Every item has an Animator. AddEvent takes a clip name, a point in the clip (0 at its
        // start and 1 at its end, as the comments here use it), the method to call and, where
        // given, an argument.
        Animator ani = go.AddComponent<Animator>();
        switch (id)
        {
            case 1:
                go.AddComponent<Prop01>();
                Collider<PolygonCollider2D>(go, 0.5f);
                break;
            case 2:
                var bank = go.AddComponent<Prop02>();
                bank._spriteNum = Sprites("PiggyNum", 4);
                bank._srNum = Add<SpriteRenderer>("Num", go.transform);
                bank._eye = Obj("Eye", go.transform).transform;
                bank._goldEmitter = Obj("GoldEmitter", go.transform).transform;
                bank._bigGold = props[0];
                bank._bigGoldSprite = icons[0];
                Collider<PolygonCollider2D>(go, 0.8f);
                ani.AddEvent("die", 1, "Event_Destroy", 0f);
                break;
            case 3:
            case 15:
            case 27:
                var cheese = go.AddComponent<Prop03>();
                // The one Prop03 script serves three ids with different _hpr values: 3 gets 0.1,
                // 15 gets 0.2 and 27 gets 1/3.
                cheese._hpr = id == 3 ? 0.1f : id == 15 ? 0.2f : 1f / 3;
                cheese._sprites = Sprites("Cheese", 2);
                cheese._sr = go.GetComponent<SpriteRenderer>();
                Collider<PolygonCollider2D>(go, 0.6f);
                ani.AddEvent("die", 1, "Event_Destroy", 0f);
                break;
            case 4:
                var frog = go.AddComponent<Prop04>();
                frog._ani = go.GetComponent<Animator>();
                go.AddComponent<Prop04_Destroy>();
                // Besides its own two scripts, the frog also carries a Prop00 giving 100 gold, 1
                // score and 1 body.
                Coin(go, new[] {100, 1, 1});
                Collider<CircleCollider2D>(go, 0.5f);
                // At once: its jumps go on after the pickup and would cut the clip short.
                ani.AddEvent("state", 0, "Event_destroy");
                break;
            case 5:
            case 9:
            case 29:
                // Each of ids 5, 9 and 29 gets its own trigger object from HeadTrigger, made
                // without a parent.
                go.AddComponent<Prop05>()._propTrigger = HeadTrigger(id).transform;
                Collider<CircleCollider2D>(go, 0.5f);
                ani.AddEvent("zoomout", 1, "PlayOther");
                break;
            case 6:
                var jar = go.AddComponent<Prop06>();
                // The jar holds the frog prefab and icon, which are already built because 4 comes
                // before 6.
                jar._frog = props[4];
                jar._frogSprite = icons[4];
                jar._frogEmitter = Obj("FrogEmitter", go.transform).transform;
                Collider<PolygonCollider2D>(go, 0.6f);
                ani.AddEvent("state", 1, "Event_Destroy", 0f);
                break;
            case 30:
                var ufo = go.AddComponent<Prop30>();
                // The UFO's dropped coin is the id-0 prefab.
                ufo._ob = props[0];
                ufo._point = Obj("Point", go.transform).transform;
                Obj("Halo", go.transform).AddComponent<Prop30_halo>();
                Collider<CircleCollider2D>(go, 0.6f);
                // Hit: it takes off; at each leg's end its halo drops a coin and it flies on; then it leaves.
                ani.AddEvent("start", 1, "StartMove");
                ani.AddEvent("halo", 0.5f, "GiveOut");
                ani.AddEvent("halo", 1, "StartMove");
                ani.AddEvent("end", 1, "End");
                break;
            case 31:
                go.AddComponent<Prop31>()._laserGun = LaserGun();
                Collider<CircleCollider2D>(go, 0.5f);
                ani.AddEvent("end", 1, "Event_Destroy", 0f);
                break;
            default:
                // Each id that reaches this default has an entry in _coins: 0, 7, 8, 10 to 14, 16
                // to 26 except 19's neighbours already listed, and 28.
                Coin(go, _coins[id]);
                Collider<CircleCollider2D>(go, 0.5f);
                if (id == 0)
                {
                    var sparkle = Obj("Sparkle", go.transform);
                    // The sparkle's Partical_destroy points at the sparkle object itself.
                    sparkle.AddComponent<Partical_destroy>()._ob = sparkle;
                }
                if (id == 7)
                {
                    // The bomb's pickup clip plays its explosion, which then removes it.
                    go.AddComponent<Eff_ziPaoBoom>();
                    ani.AddEvent("state", 1, "PlayAnimation");
                    ani.AddEvent("Do", 1, "Event_DestroyMine");
                }
                else ani.AddEvent("state", 1, "Event_Destroy", 0f);
                // Only ids 20 and 22 get a number display: 20 ranges from 5 to 15, and 22 from 15
                // to 30.
                if (id == 20 || id == 22) CoinMachine(go, id == 20 ? 5 : 15, id == 20 ? 15 : 30);
                break;
        }
        return go;
    }

    /// <summary>What Prop05 hangs on the head: the balloon (5) or a big head (9, 29), which reach further.</summary>
    static GameObject HeadTrigger(int id)
    {
        // Named "Balloon" for 5, and z_prop09_trigger or z_prop29_trigger otherwise. Each is
        // tagged PropTrigger.
        var go = Obj(id == 5 ? "Balloon" : "z_prop" + id.ToString("00") + "_trigger", null, "PropTrigger");
        Animator ani = go.AddComponent<Animator>();
        if (id == 5)
        {
            go.AddComponent<Prop05_balloon>();
            ani.AddEvent("die", 1, "Event_Destroy");
            // The balloon gets a 0.9 trigger circle and an end-of-"die" Event_Destroy.
            Collider<CircleCollider2D>(go, 0.9f);
        }
        else
        {
            var big = go.AddComponent<prop09_trigger>();
            // The enlarge curve rises from 0 to 1 and the narrow curve falls from 1 to 0.
            big._enlargeCurve = Curve(0, 1);
            big._narrowCurve = Curve(1, 0);
            // 9 grows to scale 3 with a 0.9 circle, while 29 grows to 4 with a 1.2 circle.
            big._maxScale = id == 9 ? 3 : 4;
            Collider<CircleCollider2D>(go, id == 9 ? 0.9f : 1.2f);
        }
        return go;
    }

    static GameObject LaserGun()
    {
        var go = Obj("LaserGun");
        // Its first clip shows the beam, then starts it.
        Animator ani = go.AddComponent<Animator>();
        ani.AddEvent("", 0.5f, "ShowLaser");
        ani.AddEvent("", 1, "StartLaser");
        var gun = go.AddComponent<Prop31_laserGun>();
        // Five child transforms are made at the gun's origin and handed to the script.
        gun.head = Obj("Head", go.transform).transform;
        gun._startPoint = Obj("StartPoint", go.transform).transform;
        gun._endPoint = Obj("EndPoint", go.transform).transform;
        gun._line = Obj("Line", go.transform).transform;
        gun._glow = Obj("Glow", go.transform).transform;
        return go;
    }

    static void CoinMachine(GameObject go, int min, int max)
    {
        var n = go.AddComponent<z_number>();
        n._minValue = min;
        n._maxValue = max;
        // 31 plain digit sprites (Num0 to Num30) and 10 blurred ones (BlurNum0 to BlurNum9).
        n._numSprites = Sprites("Num", 31);
        n._bnumSprites = Sprites("BlurNum", 10);
        n._numRenderers = new SpriteRenderer[3];
        n._bnumRenderers = new SpriteRenderer[3];
        // Three positions, each with a plain renderer and a blurred renderer.
        for (int i = 0; i < 3; i++)
        {
            n._numRenderers[i] = Add<SpriteRenderer>("Num" + i, go.transform);
            n._bnumRenderers[i] = Add<SpriteRenderer>("BlurNum" + i, go.transform);
        }
        // Its first clip spins the digits, then stops them one by one.
        Animator ani = go.GetComponent<Animator>();
        ani.AddEvent("", 0, "OnStart");
        // OnEnd fires at 0.6, 0.8 and 1.0 with arguments 0, 1 and 2, one position every 0.2 of the
        // clip.
        for (int i = 0; i < 3; i++) ani.AddEvent("", 0.6f + 0.2f * i, "OnEnd", i);
    }

    // ---- scene 0: the start ----

    static void BuildMain()
    {
        // Scene 0 holds a single object with MainSceneManage.
        Obj("MainScene").AddComponent<MainSceneManage>();
    }

    // ---- scene 1: the login screen ----

    static OptionPanelManage OptionPanel(Transform canvas, Animator guide, Animator loading)
    {
        // The option panel's object carries both the Animator and OptionPanelManage. Both the
        // login and game scenes call this, passing different loading panels.
        Animator ani = Panel("OptionPanel", canvas);
        var option = ani.gameObject.AddComponent<OptionPanelManage>();
        option._ani_GuidePanel = guide;
        option._loadingPanel = loading;
        // The failed panel is a sibling on the canvas, not a child of the option panel.
        option._Failedpanel = Panel("FailedPanel", canvas);
        option._restoreButton = Obj("RestoreButton", ani.transform);
        option.mMusicText = Add<Text>("MusicText", ani.transform);
        option.mSoundText = Add<Text>("SoundText", ani.transform);

        Animator credits = Panel("CreditsPanel", canvas);
        // Credits and options point at each other: the credits panel holds the option Animator,
        // and the option script holds the credits Animator.
        credits.gameObject.AddComponent<CreditsPanelManage>()._ani_optionPanel = ani;
        credits.AddEvent("end", 1, "Event_CloseOptionPanel");
        option._ani_CreditsPanel = credits;

        // Read by CtrlModePanel.Start, so made before it.
        Obj("CtrlModeSel", canvas).AddComponent<CtrlModeSelManager>();
        Animator modes = Panel("CtrlModePanel", canvas);
        var modePanel = modes.gameObject.AddComponent<CtrlModePanel>();
        modePanel._curve = Curve(0, 1);
        modePanel._aniOptionPanel = ani;
        modePanel._selFrame = Obj("SelFrame", modes.transform).transform;
        // A TestPanel with the Test script is made in both scenes that call this.
        Obj("TestPanel", canvas).AddComponent<Test>();
        return option;
    }

    static void BuildLogin()
    {
        // Plain camera named MainCamera.
        Camera(false);
        var scripts = Obj("__LoginScriptManagerment__");
        scripts.AddComponent<SoundStartButton>();
        scripts.AddComponent<INotification>();
        scripts.AddComponent<LeaderboardsManager>();

        // The menu canvas is a root object; every panel below is under it.
        Transform canvas = Obj("MenuCanvas").transform;

        Animator guide = Panel("GuidePanel", canvas);
        var gpm = guide.gameObject.AddComponent<GuidePanelManage>();
        gpm._ani = guide;
        // The five pages are children of Pages, and the Sel marker starts at local (-80, -450).
        gpm._guide = Obj("Pages", guide.transform).transform;
        gpm._sel = Obj("Sel", guide.transform).transform;
        gpm._sel.localPosition = new Vector3(-80, -450, 0);
        guide.AddEvent("Open", 1, "Event_Start");
        gpm._anis = new Animator[5];
        for (int i = 0; i < 5; i++) gpm._anis[i] = Add<Animator>("Page" + i, gpm._guide);
        Obj("Buttons", guide.transform).AddComponent<GuideNextChange>();

        Animator bonus = Panel("BonusPanel", canvas);
        var bpm = bonus.gameObject.AddComponent<BonusPanelManager>();
        bpm._confirmationPanel = Panel("ConfirmationPanel", canvas);
        bpm._txt_log = Add<Text>("Log", bpm._confirmationPanel.transform);
        bpm._btn_true = Add<CanvasGroup>("BtnTrue", bonus.transform);
        bpm._btn_false = Add<CanvasGroup>("BtnFalse", bonus.transform);
        bpm._ipt_input = Add<InputField>("InputField", bonus.transform);
        bpm._txt_input = Add<Text>("Text", bpm._ipt_input.transform);
        // The InputField's text component is its child Text, the same object the manager holds as
        // _txt_input.
        bpm._ipt_input.textComponent = bpm._txt_input;

        // The loading panel is made before OptionPanel because it is passed in.
        Animator loading = Panel("LoadingPanel", canvas);
        OptionPanel(canvas, guide, loading);

        Animator login = Panel("LoginPanel", canvas);
        var lpm = login.gameObject.AddComponent<LoginPanelManage>();
        lpm._ani_GuidePanel = guide;
        lpm._ani_BonusPanel = bonus;
        lpm.txtLoad = Add<Text>("TxtLoad", login.transform);
        // Both events fire at the end of the ButtonStart clip, in the order added.
        login.AddEvent("ButtonStart", 1, "Event_BtnAudio");
        login.AddEvent("ButtonStart", 1, "Event_StartWind");
        // The heroes button, which flashes when a free hero is given.
        Obj("AvatarButton", login.transform).AddComponent<AvatarButtonFlash>()._curve = Curve(1, 1.2f, 1);

        Animator freeHero = Panel("FreeHeroPanel", canvas);
        freeHero.gameObject.AddComponent<FreeHeroPanelManage>().img = Add<Image>("Hero", freeHero.transform);
        freeHero.AddEvent("Open", 1, "Event_AvatarFlash");
        // The countdown timer holds the free-hero panel made just above.
        var timer = Obj("FreeHeroTimer", canvas).AddComponent<GetLocalTimeManager>();
        timer._txt_countdown_title = Add<Text>("Title", timer.transform);
        timer._txt_countdown = Add<Text>("Countdown", timer.transform);
        timer._freeHeroPanel = freeHero;

        // Decorations.
        Obj("Eye", login.transform).AddComponent<ObjBlinking>().mMinTime = 2;
        Obj("PlayButton", login.transform).AddComponent<ObjBreathing>()._curve = Curve(1, 1.1f, 1);
        Obj("Sun", login.transform).AddComponent<ObjRotation>();
        var cloud = Obj("Cloud", login.transform).AddComponent<CloudClick>();
        cloud._sub = Obj("Sub", cloud.transform).transform;
        Obj("FacebookButton", login.transform).AddComponent<ButtonShaking>();
    }

    // ---- scene 2: the game ----

    static void BuildGame()
    {
        // GameMain is made before the animated camera.
        var main = Obj("GameMain").AddComponent<GameMain>();
        main.mFont = new Font();
        main._playerCurve = Curve(0, 1);
        Camera(true);

        var scripts = Obj("__GameScriptManagerment__");
        scripts.AddComponent<AdManager_YoMob>();
        scripts.AddComponent<BB_GameScene>();
        scripts.AddComponent<LeaderboardsManager>();
        scripts.AddComponent<AudioCoinManger>();
        scripts.AddComponent<AudioEatManager>();
        scripts.AddComponent<AudioGameManager>();

        // GameCanvas and its score line.
        Animator game = Panel("GameCanvas", null);
        // The score texts and HP image are under SceneUI, inside the GameCanvas panel.
        Transform ui = Obj("SceneUI", game.transform).transform;
        ui.gameObject.AddComponent<SceneUIManage>();
        Add<Text>("Score", ui);
        Add<Text>("Best", ui);
        Add<Text>("Money", ui);
        var hp = Add<Image>("HP", Obj("HPgroup", ui).transform);
        hp.gameObject.AddComponent<Effect_Jump>();
        hp.gameObject.AddComponent<Effect_ChangeColor>()._speed = 2;
        // The HP mask is a root object whose alpha starts at 0.
        Add<CanvasGroup>("HPMaskPanel").alpha = 0;

        // MenuGameCanvas.
        Transform menu = Obj("MenuGameCanvas").transform;
        Animator guide = Panel("GuidePanel", menu);
        // In this scene the option panel's loading panel is LoadingBox.
        OptionPanel(menu, guide, Panel("LoadingBox", menu));

        Animator score = Panel("ScorePanel", menu);
        var board = score.gameObject.AddComponent<ScoreboardPanelManage>();
        board._txtScore = Add<Text>("Score", score.transform);
        board._txtBest = Add<Text>("Best", score.transform);
        board._txtGold = Add<Text>("Gold", score.transform);
        score.AddEvent("Open", 1, "Event_OpenScrose");
        score.gameObject.AddComponent<SoundStartButton>();

        Animator ads = Panel("PlayAdsPanel", menu);
        ads.gameObject.AddComponent<AdsPanelManage>();
        ads.gameObject.AddComponent<SoundStartButton>();

        // CountdownBox and the other boxes are siblings under MenuGameCanvas.
        Panel("CountdownBox", menu).gameObject.AddComponent<CountdownBoxPanelManage>();
        Animator doubleGolds = Panel("DoubleGoldsBox", menu);
        doubleGolds.gameObject.AddComponent<DoubleGoldsBoxManage>();
        doubleGolds.AddEvent("Open", 1, "Event_OpenX2");
        // The gift-gold clip is loaded by the path RegisterResources gave it.
        doubleGolds.gameObject.AddComponent<SoundSimple>()._clip = Resources.Load<AudioClip>("Sounds/GiftGold");
        doubleGolds.gameObject.AddComponent<MessageBoxManage>();
        Animator failed = Panel("AdsFailedBox", menu);
        failed.gameObject.AddComponent<AdsFailedBoxManage>();
        Add<Text>("Text", Obj("Box", failed.transform).transform);
        // ExitBox and DoubleGoldsBox use the same MessageBoxManage script.
        Panel("ExitBox", menu).gameObject.AddComponent<MessageBoxManage>();
        Panel("X2Icon", menu);

        // GiftCanvas.
        Transform gift = Obj("GiftCanvas").transform;
        Animator giftPanel = Panel("GiftPanel", gift);
        // The two free panels are siblings under GiftCanvas and are handed to the gift manager.
        var gpm = giftPanel.gameObject.AddComponent<GiftPanelManage>();
        giftPanel.AddEvent("Open", 0.5f, "Event_PlayAudio");
        giftPanel.AddEvent("Open", 1, "Event_FreeGift");
        gpm._aniFreeGoldPanel = Panel("FreeGoldPanel", gift);
        gpm._aniFreeGoldPanel.gameObject.AddComponent<FreeGoldPanelManage>().text = Add<Text>("Text", gpm._aniFreeGoldPanel.transform);
        gpm._aniFreeHeroPanel = Panel("FreeHeroPanel", gift);
        gpm._aniFreeHeroPanel.gameObject.AddComponent<FreeHeroPanelManage>().img = Add<Image>("Hero", gpm._aniFreeHeroPanel.transform);
        Panel("UnlockPropPanel", gift);
        Panel("UnlockPropIcon", gift).gameObject.AddComponent<Image>();
        Panel("LoadingPanel", gift);

        Obj("HelpCanvas");
        Transform prop = Obj("PropCanvas").transform;
        // The lock countdown's panel, text and fill image are all on PropCanvas.
        Animator lockPanel = Panel("LockPanel", prop);
        var countdown = lockPanel.gameObject.AddComponent<CountdownPanel>();
        countdown._ani = lockPanel;
        countdown._txt = Add<Text>("Text", lockPanel.transform);
        countdown._img = Add<Image>("Fill", lockPanel.transform);
        // Once a second while the lock is open.
        lockPanel.AddEvent("Open", 1, "Event_Countdown", null, true);

        // Input.
        Obj("InputArea").AddComponent<InputManage>();
        // Four arrow renderers in the order Up, Left, Down, Right.
        var input2 = Obj("Input2Area").AddComponent<Input2Manager>();
        input2._img = new SpriteRenderer[4];
        string[] arrows = { "Up", "Left", "Down", "Right" };
        for (int i = 0; i < 4; i++) input2._img[i] = Add<SpriteRenderer>(arrows[i], input2.transform);
        var pointer = Obj("InputPointer").transform;
        // Nine renderers under InputPointer. The loop variable is a name here, not an index.
        string[] icons = { "Ring", "DirU", "DirD", "DirL", "DirR", "ArcLU", "ArcRU", "ArcLD", "ArcRD" };
        foreach (string i in icons) Add<SpriteRenderer>(i, pointer);
        Add<SpriteRenderer>("GuideLine");

        // The queue manager sits alone on a root object.
        Obj("PropIcons").AddComponent<PropIconManage>();
    }

    // ---- scene 3: heroes and the item list ----

    static void BuildAvatar()
    {
        // Plain camera named MainCamera.
        Camera(false);
        var scripts = Obj("__AvatarScriptManagerment__");
        scripts.AddComponent<PurchaseManager>();
        scripts.AddComponent<BB_AvatarScene>();
        scripts.AddComponent<SoundSimple>()._clip = Resources.Load<AudioClip>("Sounds/WindowEdge");
        scripts.AddComponent<MouseMovementAudio>();

        Transform canvas = Obj("MenuAvatarCanvas").transform;
        Transform panel = Obj("AvatarPanel", canvas).transform;

        // The hero panel's loading and failed panels are siblings on the canvas.
        var apm = panel.gameObject.AddComponent<AvatarPanelManage>();
        apm._loadingPanel = Panel("LoadingPanel", canvas);
        apm._Failedpanel = Panel("FailedPanel", canvas);
        apm._txtGold = Add<Text>("Gold", panel);
        apm.mScaleCurve = Curve(1, 0.17f);
        // It opens on the current hero, which is owned: Play shows, the price does not.
        apm.mImgPrice = Add<Image>("Price", panel);
        apm.mImgPrice.enabled = false;
        apm.mImgPlay = Add<Image>("Play", panel);
        apm.mMaterial = new Material();
        Add<Text>("AvatarName", Obj("HeadBG", panel).transform);

        // 32 hero slots, 9 world units apart, on the scrolling content.
        var scroll = Obj("ScrollRect", Obj("PanelScroll", panel).transform);
        // The content is the scroll object itself, and its width 31 × 9 = 279 spans slot 0 at x =
        // 0 to slot 31 at x = 279.
        var sr = scroll.AddComponent<ScrollRect>();
        sr.content = scroll.transform;
        sr.contentWorldWidth = 31 * 9f;
        scroll.AddComponent<SoundSimple>()._clip = Resources.Load<AudioClip>("Sounds/Paper");
        scroll.AddComponent<IScrollAvatarManage>();
        for (int i = 0; i < 32; i++)
        {
            var slot = Obj("Slot" + i, scroll.transform);
            // Slot i sits at x = 9i, so slot 5 is at 45.
            slot.transform.localPosition = new Vector3(i * 9f, 0, 0);
            var avatar = Obj("Avatar", slot.transform);
            avatar.AddComponent<Image>();
            avatar.AddComponent<Animator>();
        }

        // 32 item slots: icon, price (with its text), name; a long press shows the dialog.
        Transform dialog = Obj("PropDialog", canvas).transform;
        // One dialog and its three texts are shared by all 32 item slots.
        Text name = Add<Text>("Name", dialog), log = Add<Text>("Log", dialog), log2 = Add<Text>("Log2", dialog);
        Transform propScroll = Obj("PropScroll", panel).transform;
        Transform grid = Obj("PropGridLayout", propScroll).transform;
        // A drag moves the items across the arrows' 17.5 units.
        var propsRect = propScroll.gameObject.AddComponent<ScrollRect>();
        propsRect.content = grid;
        propsRect.contentWorldWidth = 17.5f;
        // The same width in pixels: 17.5 × 185 / 9 ≈ 359.7.
        propsRect.contentWidth = 17.5f * PixelsPerUnit;
        for (int i = 0; i < 32; i++)
        {
            var slot = Obj("Prop" + i, grid);
            Add<Image>("Icon", slot.transform);
            Add<Text>("Text", Obj("Price", slot.transform).transform);
            Add<Text>("Name", slot.transform);
            var pd = slot.AddComponent<PropDialog>();
            // Each slot's PropDialog gets its index as ID.
            pd.ID = i;
            pd._ob = dialog.gameObject;
            pd._name = name;
            pd._log = log;
            pd._log2 = log2;
        }

        var arrows = Obj("Arrows", canvas).AddComponent<ArrowShowEffect>();
        // The arrows follow the item grid, not the hero scroll.
        arrows._scrollPanel = grid;
        arrows._alpha = Curve(0, 1);
        arrows._arrowL = Add<Image>("ArrowL", arrows.transform);
        arrows._arrowR = Add<Image>("ArrowR", arrows.transform);
    }

    // ---- scene 4: the shop ----

    static void BuildPurchase()
    {
        // Plain camera named MainCamera.
        Camera(false);
        Obj("__PurchaseScriptManagerment__").AddComponent<PurchaseManager>();
        Transform canvas = Obj("PurchaseCanvas").transform;
        var ppm = Obj("PurchasePanel", canvas).AddComponent<PurchasePanelManage>();
        ppm._loadingPanel = Panel("LoadingPanel", canvas);
        ppm._FailedPanel = Panel("FailedPanel", canvas);
        ppm._PurchasedPanel = Panel("PurchasedPanel", canvas);
        ppm._txt_faild = Add<Text>("Text", ppm._FailedPanel.transform);
        // The list is both the scroll content and the object that carries PurchaseAudio.
        var list = Obj("List", ppm.transform);
        list.AddComponent<PurchaseAudio>();
        // A vertical drag moves the list up through its four items.
        var listRect = list.AddComponent<ScrollRect>();
        listRect.content = list.transform;
        listRect.vertical = true;
        listRect.contentWorldWidth = 30;
        // 30 units, or 30 × 185 / 9 ≈ 616.7 pixels.
        listRect.contentWidth = 30 * PixelsPerUnit;
        for (int i = 0; i < 4; i++)
        {
            var item = Obj("Item" + i, list.transform);
            // Items are 10 units apart going down: y = 0, -10, -20, -30.
            item.transform.localPosition = new Vector3(0, -10 * i, 0);
            item.AddComponent<CanvasGroup>();
            // Each item's alpha curve falls from 1 to 0.
            item.AddComponent<Effect_UIPosToAlpha>()._curve = Curve(1, 0);
        }
    }
}

/// <summary>
/// The item queue icon's clips: To1..To5 move the picture 0..4 slots (4.25 apart) to the left of
/// its icon, as the animations do.
/// </summary>
public class PropIconClip : MonoBehaviour
{
    /// <summary>
    /// Cached in Awake and read every frame.
    /// </summary>
    Animator _ani;

    void Awake() { _ani = GetComponent<Animator>(); }

    void Update()
    {
        string state = _ani.currentState;
        // Only three-letter states starting with "To" move the picture. x = -(digit - 1) × 4.25,
        // so To1 gives 0, To3 gives -8.5 and To5 gives -17. Any other state leaves the position as
        // it was.
        if (state.Length == 3 && state.StartsWith("To"))
            transform.localPosition = new Vector3(-(state[2] - '1') * 4.25f, 0, 0);
    }
}
