// The host's part of the game: builds the objects that the logo and game scenes hold, with their fields set as
// the scene files would set them, and one placeholder level prefab under each of GameCtrl's 30 prefab names.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Given to Main as its identifier; the same string names the namespace of the Java class App.
    /// </summary>
    public const string Identifier = "com.selvilin.cowherd";
    /// <summary>
    /// Each name becomes a prefab that Resources.Load finds under the path "Level/" plus the name.
    /// </summary>
    static readonly string[] levelNames =
    {
        "Level_First", "Level_second", "Level_three", "Level_four", "Level_jump", "Level_jiaocha", "Level_stair",
        "Level_bridge", "Level_hui", "Level_jiao", "Level_six", "Level_shicha", "Level_five", "Level_tap",
        "Level_selvilin", "Level_san", "Level_gong", "Level_qixi", "Level_gekong", "Level_fangkuai", "Level_face",
        "Level_666", "Level_seven", "Level_77", "Level_sanjiao", "Level_520", "Level_down", "Level_heart2",
        "Level_heart", "Level_2heart",
    };

    /// <summary>Registers both scenes and the level prefabs.</summary>
    public static void Register()
    {
        // Only the builders are stored; nothing exists until a scene of that name is loaded, and
        // each load calls the builder again, giving fresh objects.
        Host.RegisterScene("Logo", BuildLogo);
        Host.RegisterScene("Game", BuildGame);
        // Level prefabs are built once, here, as assets: inactive, running no scripts and
        // surviving every scene load.
        foreach (string name in levelNames) BuildLevel(name);
    }

    public static void BuildLogo()
    {
        // Fields are set right after AddComponent; during a scene load Awake waits until the
        // builder returns, so Main's Awake already sees these values.
        Main main = Make("Main").AddComponent<Main>();
        main.identifier = Identifier;
        main.showVersion = "1.0";
        main.curVersion = 1;
        Make("SDKManager").AddComponent<SDKManager>().Gad = true;
        Make("SoundManager").AddComponent<SoundManager>();
        LogoPanel logo = Make("LogoPanel").AddComponent<LogoPanel>();
        logo.logoDurTime = 2;
        // NextScene names the scene registered above as "Game".
        logo.NextScene = "Game";
    }

    public static void BuildGame()
    {
        GameObject cameraObject = Make("Main Camera");
        // At z -10 with an orthographic half-height of 5, GameCamera.bottomCenterPos comes out at
        // (0, -5, -10).
        cameraObject.transform.position = new Vector3(0, 0, -10);
        cameraObject.AddComponent<Camera>().orthographicSize = 5;
        cameraObject.AddComponent<GameCamera>();

        // The unit and the bottom border start inactive, so their scripts do not wake when the
        // scene loads; both are handed to GameCtrl below.
        GameObject unitObject = Make("Unit", null, false);
        SpriteRenderer unitSprite = unitObject.AddComponent<SpriteRenderer>();
        unitObject.AddComponent<BoxCollider2D>();
        UnitMovement unit = unitObject.AddComponent<UnitMovement>();
        GameObject bottom = Make("BottomKuang", null, false);
        // A collider 100 units wide and 1 tall, far wider than the 14-unit ground of the
        // placeholder levels.
        bottom.AddComponent<BoxCollider2D>().size = new Vector2(100, 1);

        Transform canvas = Ui("Canvas", null).transform;
        GameObject mainObject = Ui("MainUI", canvas);
        MainUI mainUI = mainObject.AddComponent<MainUI>();
        // Each panel object stays active while its root child starts inactive, so the panel script
        // wakes with the scene while its content stays hidden.
        mainUI.mainUIRoot = Ui("MainUIRoot", mainObject.transform, false);
        // The cast holds because Ui gave the Grid object a RectTransform before the
        // GridLayoutGroup was added.
        mainUI.gridTsf = (RectTransform)Ui("Grid", mainUI.mainUIRoot.transform).AddComponent<GridLayoutGroup>().transform;
        // The level button template is an asset that runs nothing; as it is not made through Ui,
        // its RectTransform is added by hand on the next line.
        mainUI.levelItemPrefab = Host.Prefab("LevelItem");
        mainUI.levelItemPrefab.AddComponent<RectTransform>();
        LevelItem item = mainUI.levelItemPrefab.AddComponent<LevelItem>();
        item.btn = mainUI.levelItemPrefab.AddComponent<Button>();
        item.idText = Ui("Id", mainUI.levelItemPrefab.transform).AddComponent<Text>();
        item.lockImage = Ui("Lock", mainUI.levelItemPrefab.transform).AddComponent<Image>();

        GameObject playObject = Ui("PlayUI", canvas);
        PlayUI playUI = playObject.AddComponent<PlayUI>();
        playUI.playUIRoot = Ui("PlayUIRoot", playObject.transform, false);
        playUI.leftBtn = Button("Left", playUI.playUIRoot.transform);
        playUI.rightBtn = Button("Right", playUI.playUIRoot.transform);
        playUI.upBtn = Button("Up", playUI.playUIRoot.transform);
        playUI.pauseBtn = Button("Pause", playUI.playUIRoot.transform);
        playUI.replayBtn = Button("Replay", playUI.playUIRoot.transform);
        // While held, the left and right buttons move the unit at -1 and +1 times its speed.
        playUI.leftButtonPress = Press(playUI.leftBtn, unit, -1);
        playUI.rightButtonPress = Press(playUI.rightBtn, unit, 1);
        // Jump is written into ButtonDown's private m_voidEvent by reflection, as a scene file
        // would fill a serialized private field.
        VoidEvent jump = new VoidEvent();
        jump.AddListener(unit.Jump);
        Set(playUI.upBtn.gameObject.AddComponent<ButtonDown>(), "m_voidEvent", jump);

        GameObject pauseObject = Ui("PauseUI", canvas);
        PauseUI pauseUI = pauseObject.AddComponent<PauseUI>();
        pauseUI.pauseUIRoot = Ui("PauseUIRoot", pauseObject.transform, false);
        pauseUI.soundBtn = Button("Sound", pauseUI.pauseUIRoot.transform);
        pauseUI.soundBtnImage = pauseUI.soundBtn.gameObject.AddComponent<Image>();
        pauseUI.continueBtn = Button("Continue", pauseUI.pauseUIRoot.transform);
        pauseUI.mainBtn = Button("Menu", pauseUI.pauseUIRoot.transform);
        pauseUI.soundOpenSprite = new Sprite("sound_open", 80, 80);
        pauseUI.soundMuteSprite = new Sprite("sound_mute", 80, 80);

        GameObject resultObject = Ui("ResultPanel", canvas);
        ResultPanel resultUI = resultObject.AddComponent<ResultPanel>();
        resultUI.resultPanelRoot = Ui("ResultRoot", resultObject.transform, false);
        resultUI.resultText = Ui("ResultText", resultUI.resultPanelRoot.transform).AddComponent<Text>();
        resultUI.finalText = Ui("FinalText", resultUI.resultPanelRoot.transform).AddComponent<Text>();
        resultUI.nextButton = Button("Next", resultUI.resultPanelRoot.transform);
        resultUI.homeButton = Button("Home", resultUI.resultPanelRoot.transform);

        GameObject storyObject = Ui("StoryUI", canvas);
        StoryUI storyUI = storyObject.AddComponent<StoryUI>();
        storyUI.StoryUIRoot = Ui("StoryUIRoot", storyObject.transform, false);
        storyUI.continueBtn = Button("StoryContinue", storyUI.StoryUIRoot.transform);
        // Pages are added in order, so pageList[0] is Page1 and pageList[2] is Page3.
        for (int i = 1; i <= 3; i++) storyUI.pageList.Add(Ui("Page" + i, storyUI.StoryUIRoot.transform));

        GameCtrl ctrl = Make("GameCtrl").AddComponent<GameCtrl>();
        ctrl.niuColor = new Color(0.2f, 0.4f, 1f);
        ctrl.unitYellowColor = Color.yellow;
        ctrl.unitSprite = unitSprite;
        ctrl.curUnit = unit;
        ctrl.heartParticle = Make("HeartParticle").AddComponent<ParticleSystem>();
        ctrl.waterParticle = Make("WaterParticle").AddComponent<ParticleSystem>();
        // BottomKuang goes on the inactive bottom object, so its Awake waits until that object is
        // activated.
        ctrl.bottomKuang = bottom.AddComponent<BottomKuang>();
        ctrl.mainUI = mainUI;
        ctrl.playUI = playUI;
        ctrl.resultUI = resultUI;
        ctrl.pauseUI = pauseUI;
        ctrl.storyUI = storyUI;
        ctrl.forwardKuangObj = Make("ForwardKuang", null, false);
    }

    /// <summary>A placeholder level: its start point, ground that ends on both sides, and a Niu, a XiQue and a
    /// ZhiNv box in the unit's path.</summary>
    static void BuildLevel(string name)
    {
        // Registered under "Level/NAME", the path Resources.Load is given for it.
        GameObject level = Host.Prefab(name, "Level/" + name);
        GameLevel gameLevel = level.AddComponent<GameLevel>();
        gameLevel.startTsf = Make("StartPos", level.transform).transform;
        // Start at x -3; the ground, centred at x 3 with width 14, spans x -4 to 10 with its top
        // at y -1.5, so the start point and the boxes at x 0, 3 and 6 all lie over it.
        gameLevel.startTsf.position = new Vector3(-3, 0, 0);
        gameLevel.startTsf.gameObject.AddComponent<StartPosGizmos>();
        GameObject ground = Make("Ground", level.transform);
        ground.transform.position = new Vector3(3, -2, 0);
        ground.AddComponent<BoxCollider2D>().size = new Vector2(14, 1);
        Box(level.transform, BoxType.Niu, 0);
        Box(level.transform, BoxType.XiQue, 3);
        Box(level.transform, BoxType.ZhiNv, 6);
    }

    static void Box(Transform level, BoxType type, float x)
    {
        GameObject box = Make(type.ToString(), level);
        // At y -1 a box with a 1x1 collider has its bottom at -1.5, right on the ground's top
        // face.
        box.transform.position = new Vector3(x, -1, 0);
        box.AddComponent<BoxCollider2D>();
        BoxItem item = box.AddComponent<BoxItem>();
        item.boxType = type;
        // Every box starts in the Blue state.
        item.boxState = BoxState.Blue;
        item.kuangSprite = box.AddComponent<SpriteRenderer>();
        item.iconSprite = Make("Icon", box.transform).AddComponent<SpriteRenderer>();
        // The ZhiNv box gets no Rigidbody2D, so its mRigidbody2D stays null while the Niu and
        // XiQue boxes get one each.
        if (type != BoxType.ZhiNv) item.mRigidbody2D = box.AddComponent<Rigidbody2D>();
    }

    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        // The active flag is set before parenting; a child made active under an inactive parent is
        // still inactive in the hierarchy.
        go.SetActive(active);
        // With worldPositionStays false the local values are kept; callers then set world
        // positions themselves.
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    static GameObject Ui(string name, Transform parent, bool active = true)
    {
        GameObject go = Make(name, parent, active);
        // Every UI object gets a RectTransform, so code can cast its transform, as the Grid cast
        // above does.
        go.AddComponent<RectTransform>();
        return go;
    }

    static Button Button(string name, Transform parent) { return Ui(name, parent).AddComponent<Button>(); }

    /// <summary>Moves the unit while the button is held; stops it when the pointer goes up.</summary>
    static ButtonPress Press(Button button, UnitMovement unit, float direction)
    {
        ButtonPress press = button.gameObject.AddComponent<ButtonPress>();
        VoidEvent move = new VoidEvent(), stop = new VoidEvent();
        // direction is captured per lambda, so each button keeps its own value; the exit event
        // calls Move(0), which zeroes horizontal speed but keeps the unit's facing.
        move.AddListener(() => unit.Move(direction));
        stop.AddListener(() => unit.Move(0));
        Set(press, "m_voidEvent", move);
        Set(press, "m_ExitEvent", stop);
        return press;
    }

    static void Set(object target, string field, object value)
    {
        // Only private fields declared on the target's own type are found; a misspelt name makes
        // GetField return null, and SetValue then throws a NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
