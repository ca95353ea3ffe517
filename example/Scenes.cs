/*
 * The game's scenes, built in code as the scene files would hold them: each builder creates a
 * scene's objects and sets the public fields that the scripts read, and the engine then wakes
 * them. The data (levels, node sizes, settings) is read from data/. Art and sound are missing:
 * sprites are blank placeholders named for what they show, audio clips placeholders with a length,
 * and each screen's Show and Hide fades are placeholder clips on its CanvasGroup's alpha.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// Pairs each scene index with a builder through Player.Register; a builder only creates objects
/// and sets fields, Load and LoadAll turn data files into ScriptableObject instances, and the Art
/// cache maps each sprite name to one object for the whole run.
/// </summary>
public static class Scenes
{
    /// <summary>The Demo scene's index: it has none in SceneIndex.</summary>
    public const int DemoScene = 5;

    /// <summary>
    /// Resolved against AppContext.BaseDirectory, the folder the program runs from, not the working
    /// directory, so data/ must sit next to the executable.
    /// </summary>
    private static readonly string DataFolder = Path.Combine(AppContext.BaseDirectory, "data");
    /// <summary>
    /// Lives across scene loads, so a sprite name asked for in two scenes or two fields yields the
    /// same object; Host.Show's sprite comparisons rely on that.
    /// </summary>
    private static readonly Dictionary<string, Sprite> Art = new Dictionary<string, Sprite>();

    /// <summary>
    /// The five game scenes register under their SceneIndex values and the Demo under 5; Host.Start
    /// calls this after Player.Reset and before loading a scene.
    /// </summary>
    public static void Register()
    {
        Player.Register((int)SceneIndex.SplashScene, BuildSplash);
        Player.Register((int)SceneIndex.HomeScene, BuildHome);
        Player.Register((int)SceneIndex.LevelSelectionScene, BuildLevelSelection);
        Player.Register((int)SceneIndex.GameScene, BuildGame);
        Player.Register((int)SceneIndex.TutorialScene, BuildTutorial);
        Player.Register(DemoScene, BuildDemo);
    }

    #region Data

    public static T Load<T>(string file) where T : ScriptableObject, new()
    {
        // The file holds one JSON object; File.ReadAllText throws when it is missing, so the scene
        // needing it fails to build.
        return Asset<T>(File.ReadAllText(Path.Combine(DataFolder, file)));
    }

    public static List<T> LoadAll<T>(string file) where T : ScriptableObject, new()
    {
        // The file must hold a JSON array, else AsArray throws; each element is written back to a
        // string and read into its own instance, giving a list in file order, empty for [].
        return JsonNode.Parse(File.ReadAllText(Path.Combine(DataFolder, file))).AsArray().Select(item => Asset<T>(item.ToJsonString())).ToList();
    }

    private static T Asset<T>(string json) where T : ScriptableObject, new()
    {
        var asset = ScriptableObject.CreateInstance<T>();
        // FromJsonOverwrite sets only the fields the JSON names; the rest keep the defaults
        // CreateInstance gave.
        JsonUtility.FromJsonOverwrite(json, asset);
        return asset;
    }

    #endregion

    #region Scenes

    /// <summary>
    /// Builds the first scene's controllers: app settings, a one-second splash delay, the audio
    /// clips and the ad settings.
    /// </summary>
    private static void BuildSplash()
    {
        var app = Add<AppController>("AppController");
        app.CommonSettings = Load<CommonSettings>("CommonSettings.json");
        app.LevelDataSettings = Load<LevelDataSettings>("LevelDataSettings.json");
        Add<SplashSceneController>("SplashSceneController").Delay = 1f;
        var audio = Add<AudioPlayerController>("AudioPlayerController");
        // Skip(1) leaves out the first value Enum.GetValues returns; every other AudioClipName
        // gets one clip.
        foreach (AudioClipName clipName in Enum.GetValues<AudioClipName>().Skip(1))
        {
            // Only BGMusic loops: it gets 441000 samples, ten seconds at 44100 Hz mono, while each
            // one-shot gets 22050 samples, half a second.
            bool music = clipName == AudioClipName.BGMusic;
            audio.AudioClipInfoList.Add(new AudioClipInfo
            {
                AudioClipName = clipName,
                AudioClipType = music ? AudioClipType.Loop : AudioClipType.OneTime,
                AudioClip = AudioClip.Create(clipName.ToString(), music ? 44100 * 10 : 22050, 1, 44100, false)
            });
        }
        Add<AdControler>("AdControler").AddSettings = Load<AddSettings>("AddSettings.json");
    }

    private static void BuildHome()
    {
        var home = Add<HomeSceneController>("HomeSceneController");
        // The button's name, Play, is what "click Play" looks for in Host.Click.
        Btn("Play", home, home.PlayBtnClicked);
        SoundButton(home);
    }

    private static void BuildLevelSelection()
    {
        var scene = Add<LevelSelectionSceneController>("LevelSelectionSceneController");
        // One level button per entry in Levels.json; BuildGame reads the same file again for its
        // own list.
        scene.IndivitualLevelList = LevelButtons(scene, LoadAll<LevelData>("Levels.json").Count);
    }

    private static void BuildTutorial()
    {
        var tutorial = Add<TutorialSceneControlroller>("TutorialSceneControlroller");
        tutorial.InfoPanel = Info(tutorial);
    }

    /// <summary>
    /// Builds the game scene with every field a script reads already set: camera, level data, node
    /// templates, the canvas screens, the bars and store, and last the GameSceneController holding
    /// references to them all.
    /// </summary>
    private static void BuildGame()
    {
        Add<Camera>("Main Camera").gameObject.AddComponent<CamaraController>();

        var level = Add<CurrentLevel>("CurrentLevel");
        level.LevelDataContainer = level.gameObject.AddComponent<LevelDataContainer>();
        // This list also sizes the level selection screen's buttons further down.
        level.LevelDataContainer.LevelDataList = LoadAll<LevelData>("Levels.json");
        level.NodeVarientContainer = level.gameObject.AddComponent<NodeVarientContainer>();
        level.NodeVarientContainer.NodeVarientDataList = LoadAll<NodeVarientData>("NodeVarients.json");

        var game = Add<GameController>("GameController");
        // The Node from NodeObject is passed through Player.Asset before it becomes NodeRef, as
        // NodeObject does with its SubNode.
        game.NodeRef = Player.Asset(NodeObject("Node"));
        // DummyNode and Hint are created inactive; each gets a sprite renderer, one placeholder
        // clip and a sprite for every NodeType-named field ending in Sprite.
        game.DummyNodeRef = Add<DummyNode>("DummyNode", null, false);
        game.DummyNodeRef.CurrentSprite = game.DummyNodeRef.gameObject.AddComponent<SpriteRenderer>();
        game.DummyNodeRef.CurrentAnimation = Clip(game.DummyNodeRef, "DummyNode");
        Sprites(game.DummyNodeRef, "Sprite", Enum.GetNames<NodeType>());
        game.Hint = Add<Hint>("Hint", null, false);
        game.Hint.CurrentSprite = game.Hint.gameObject.AddComponent<SpriteRenderer>();
        game.Hint.CurrentAnimation = Clip(game.Hint, "HintIndicator");
        Sprites(game.Hint, "Sprite", Enum.GetNames<NodeType>());
        game.ActiveNodeHeader = Obj("ActiveNodes").transform;
        game.DeActiveNodeHeader = Obj("DeActiveNodes").transform;
        game.DeActiveSubNodeHeader = Obj("DeActiveSubNodes").transform;
        game.NodeAnimator = game.ActiveNodeHeader.gameObject.AddComponent<Animator>();
        game.SubNodeAnimator = Add<Animator>("SubNodes");
        game.CurrentAnimator = game.gameObject.AddComponent<Animator>();
        game.NodeSize = 1f;
        game.NodeAlpha = 1f;

        var canvas = Add<Canvas>("Canvas");
        var ui = canvas.gameObject.AddComponent<UIController>();

        // Every UIScreen starts inactive with a CanvasGroup and Show and Hide fades; the HUD's top
        // bar is a bare RectTransform holding Pause, Skip and Hint.
        var hud = ui.HUDScreen = UIScreen<HUDScreenController>("HUD", canvas);
        var hudTop = hud.gameObject.AddComponent<HUDTopBar>().HUDTop = Rect("HUDTop", hud);
        // Several screens get buttons of one name, Restart on Success, Failed, Pause and AutoPlay
        // among them; Host.Click presses the first interactable one it finds.
        Btn("Pause", hudTop, ui.OnPauseBtnClicked);
        // Skip and Hint are AdReflectBtn wrappers whose counters Host.ShowGame reads back.
        hud.SkipBtn = AdButton("Skip", hudTop, AdReflectType.Skip);
        hud.HintBtn = AdButton("Hint", hudTop, AdReflectType.Hint);
        hud.Background1 = Rect("Background1", hud);
        hud.Background2 = Rect("Background2", hud);

        var success = UIScreen<SuccessScreenController>("Success", canvas);
        // WinStar and DefaultStar are distinct cached sprites, so Host.ShowGame's star count
        // compares against WinStar alone.
        success.DefaultStar = Sprite("StarEmpty");
        success.WinStar = Sprite("Star");
        success.Star1 = Img("Star1", success);
        success.Star2 = Img("Star2", success);
        success.Star3 = Img("Star3", success);
        success.LevelCounter = Counter(success);
        Btn("Next", success, ui.OnNextBtnClicked);
        Btn("Restart", success, ui.OnRestartBtnClicked);
        Btn("Share", success, ui.FBShare);
        Btn("LevelSelection", success, ui.OnLevelSelectionBtnClicked);
        ui.SuccessScreen = success;

        var failer = UIScreen<FailerScreenController>("Failed", canvas);
        failer.FailerText = Txt("Reason", failer);
        failer.LevelCounter = Counter(failer);
        Btn("Restart", failer, ui.OnRestartBtnClicked);
        Btn("LevelSelection", failer, ui.OnLevelSelectionBtnClicked);
        ui.FailerScreen = failer;

        var pause = ui.PauseScreen = UIScreen<PauseScreenController>("Pause", canvas);
        pause.LevelCounter = Counter(pause);
        Btn("Close", pause, pause.CloseBtnClicked);
        // The main pause panel is active inside the inactive pause screen and carries its own
        // Sound button built as on the home screen.
        var main = pause.PauseMainPanel = Add<PauseMainPanel>("PauseMainPanel", pause);
        Btn("Info", main, pause.InfoBtnClikced);
        Btn("Cart", main, pause.InAppPurchaseBtnClicked);
        Btn("Restart", main, ui.OnRestartBtnClicked);
        Btn("LevelSelection", main, ui.OnLevelSelectionBtnClicked);
        SoundButton(main);
        // The panel's own cart icon, which PauseMainPanel.Show always disables.
        main.CartButton = Add<Button>("CartIcon", main);
        main.ButtonImage = main.CartButton.gameObject.AddComponent<Image>();
        main.DisavbledSprite = Sprite("CartDisabled");
        pause.InfoPannel = Info(pause);
        // The cart panel starts inactive; its Buy and Restore buttons sit under NewPurchase,
        // beside the Pro image kept as AlreadyPurchase.
        var cart = pause.CartPanel = Add<CartPanel>("CartPanel", pause, false);
        cart.Heading = Txt("Heading", cart);
        cart.AlreadyPurchase = Img("AlreadyPurchased", cart, "Pro").gameObject;
        cart.NewPurchase = Obj("NewPurchase", cart);
        Btn("Buy", cart.NewPurchase.transform, ui.InAppPurchaseContinueBtnClciked);
        Btn("Restore", cart.NewPurchase.transform, ui.RestorePurchaseContinueBtnClciked);

        var autoPlay = UIScreen<AutoPlayScreenController>("AutoPlay", canvas);
        autoPlay.TileColorRefresher = Tile(Obj("Target", autoPlay));
        Btn("AutoHint", autoPlay, ui.OnHintExitClicked);
        Btn("Restart", autoPlay, ui.OnRestartBtnClicked);
        ui.AutoPlayScreen = autoPlay;

        // FBPromote is a plain UIScreenController with Continue and Cancel buttons.
        ui.FBGamePromoteScreen = UIScreen<UIScreenController>("FBPromote", canvas);
        Btn("Continue", ui.FBGamePromoteScreen, ui.FBPromoteContinue);
        Btn("Cancel", ui.FBGamePromoteScreen, ui.FBPromoteCancel);
        ui.GameProScreen = UIScreen<GameProScreenController>("GamePro", canvas);
        Btn("Close", ui.GameProScreen, ui.OnGameProClosed);

        ui.LevelSelectionScreen = UIScreen<LevelSelectionScreenController>("LevelSelection", canvas);
        var levelSelection = ui.LevelSelectionScreen.gameObject.AddComponent<LevelSelectionController>();
        // One level button per LevelData entry, numbered Level1 onward as in the level selection
        // scene.
        levelSelection.IndivitualLevelList = LevelButtons(levelSelection, level.LevelDataContainer.LevelDataList.Count);

        // The target indicator, time bar and move bar are active children of the canvas, not
        // screens, and each bar's own object doubles as its tile.
        var indicator = Add<TargetIndicator>("TargetIndicator", canvas);
        indicator.TileColorRefresher = Tile(Obj("Target", indicator));
        indicator.TargetAnimator = indicator.gameObject.AddComponent<Animator>();
        var timer = Add<TimmerController>("TimmerController", canvas);
        timer.Timmer = Rect("TimeBar", timer);
        timer.TileColorRefresher = Tile(timer.Timmer.gameObject);
        var counter = Add<CounterController>("CounterController", canvas);
        counter.Counter = Rect("MoveBar", counter);
        counter.TileColorRefresher = Tile(counter.Counter.gameObject);

        // The store gets its own Canvas with a message and loader beneath it; Host.Show reads the
        // message heading.
        var store = Add<InAppPurchaseController>("InAppPurchaseController");
        store.InAppCanvas = store.gameObject.AddComponent<Canvas>();
        store.InAppMsg = Add<InAppMsg>("InAppMsg", store);
        store.InAppMsg.Heading = Txt("Heading", store.InAppMsg);
        store.InAppMsg.currentAnimator = store.InAppMsg.gameObject.AddComponent<Animator>();
        store.InAppLoader = Add<InAppLoader>("InAppLoader", store);
        store.InAppSettings = Load<InAppSettings>("InAppSettings.json");
        var facebook = Add<FacebookController>("FacebookController");
        facebook.FBSettings = Load<FBSettings>("FBSettings.json");

        // Built last so that each reference below already exists; it loads its own
        // LevelDataSettings and CommonSettings instances, separate from those the splash scene
        // gave AppController.
        var scene = Add<GameSceneController>("GameSceneController");
        scene.LevelDataSettings = Load<LevelDataSettings>("LevelDataSettings.json");
        scene.CommonSettings = Load<CommonSettings>("CommonSettings.json");
        scene.GameController = game;
        scene.LevelSelectionController = levelSelection;
        scene.UIController = ui;
        scene.TimmerController = timer;
        scene.CounterController = counter;
        scene.InAppPurchaseController = store;
        scene.FacebookController = facebook;
        scene.CurrentLevel = level;
        scene.TargetIndicator = indicator;
        scene.SkipAdReflectBtn = hud.SkipBtn;
        scene.HintAdReflectBtn = hud.HintBtn;
    }

    /// <summary>
    /// The Demo scene has a camera and a Demo object; its node comes straight from NodeObject, not
    /// through Player.Asset as in the game scene.
    /// </summary>
    private static void BuildDemo()
    {
        Add<Camera>("Main Camera");
        var demo = Add<Demo>("Demo");
        demo.CurrentNode = NodeObject("Node");
        demo.ScaleValue = 1f;
        demo.Label = Txt("Label", demo);
        demo.CurrentAnimator = demo.gameObject.AddComponent<Animator>();
    }

    #endregion

    #region Parts

    /// <summary>
    /// A node carries a BoxCollider2D, a sub-node asset showing the Move sprite, four NodeCell
    /// children for its sides, a Common sprite renderer and a sprite for every NodeType-named
    /// field.
    /// </summary>
    private static Node NodeObject(string name)
    {
        var node = Add<Node>(name);
        node.gameObject.AddComponent<BoxCollider2D>();
        node.SubNodeRef = Player.Asset(Add<SubNode>("SubNode"));
        node.SubNodeRef.CurrentSprite = node.SubNodeRef.gameObject.AddComponent<SpriteRenderer>();
        node.SubNodeRef.CurrentSprite.sprite = Sprite("Move");
        node.TopCell = Cell(node, NodeCellType.TopCell);
        node.BottomCell = Cell(node, NodeCellType.BottomCell);
        node.LeftCell = Cell(node, NodeCellType.LeftCell);
        node.RightCell = Cell(node, NodeCellType.RightCell);
        node.CommonSprite = Add<SpriteRenderer>("Common", node);
        Sprites(node, "Sprite", Enum.GetNames<NodeType>());
        return node;
    }

    private static NodeCell Cell(Node node, NodeCellType type)
    {
        // Each cell is named after its side, such as TopCell, and carries a renderer and a Mask
        // child.
        var cell = Add<NodeCell>(type.ToString(), node);
        cell.CurrentCellType = type;
        cell.CurrentRender = cell.gameObject.AddComponent<SpriteRenderer>();
        cell.MainSpriteMask = Add<SpriteMask>("Mask", cell);
        Sprites(cell, "Sprite", Enum.GetNames<NodeType>());
        // An empty suffix sets fields named exactly as the NodeMergeMask names.
        Sprites(cell, string.Empty, Enum.GetNames<NodeMergeMask>());
        return cell;
    }

    private static Animation Clip(Component owner, string clipName)
    {
        // Adds an Animation holding one empty clip under clipName.
        var animation = owner.gameObject.AddComponent<Animation>();
        animation.clips[clipName] = new AnimationClip { name = clipName };
        return animation;
    }

    private static T UIScreen<T>(string name, Component parent) where T : UIScreenController
    {
        // Screens start inactive.
        var screen = Add<T>(name, parent, false);
        screen.gameObject.AddComponent<CanvasGroup>();
        var animator = screen.gameObject.AddComponent<Animator>();
        animator.clips["Show"] = Fade(0f, 1f);
        animator.clips["Hide"] = Fade(1f, 0f);
        return screen;
    }

    private static AnimationClip Fade(float from, float to)
    {
        var clip = new AnimationClip();
        // A linear curve over 0.25 seconds on the CanvasGroup's alpha; the empty path targets the
        // screen's own object. Show goes 0 to 1, Hide 1 to 0.
        clip.SetCurve(string.Empty, typeof(CanvasGroup), "alpha", AnimationCurve.Linear(0f, from, 0.25f, to));
        return clip;
    }

    private static AdReflectBtn AdButton(string name, Component parent, AdReflectType type)
    {
        // The button is made without a listener because the AdReflectBtn whose method it calls is
        // added only on the next line.
        var button = Btn(name, parent, null);
        var adButton = button.gameObject.AddComponent<AdReflectBtn>();
        // Skip gets SkipBtnClicked; every other type gets HintBtnClicked.
        button.onClick.AddListener(type == AdReflectType.Skip ? adButton.SkipBtnClicked : adButton.HintBtnClicked);
        adButton.AdReflectType = type;
        adButton.Effect = Add<Animator>("Effect", button);
        var counter = adButton.AdReflectCounter = Add<AdReflectCounter>("Counter", button);
        counter.AdReflectType = type;
        counter.CounterText = Txt("Count", counter);
        // Tick and Ad icons are images that Host.ShowGame reads by activeSelf to report free or
        // ad.
        counter.TickIcon = Img("Tick", counter, "Tick").gameObject;
        counter.AddIcon = Img("Ad", counter, "Ad").gameObject;
        return adButton;
    }

    /// <summary>
    /// The icon is on the button itself; Host.Show reports off while it holds the SoundOff sprite.
    /// </summary>
    private static void SoundButton(Component parent)
    {
        var button = Btn("Sound", parent, null);
        var sound = button.gameObject.AddComponent<AudioButton>();
        button.onClick.AddListener(sound.DualSpriteButtonOnclick);
        sound.CurrentIcon = button.gameObject.AddComponent<Image>();
        sound.ActiveRef = Sprite("SoundOn");
        sound.DeActiveRef = Sprite("SoundOff");
    }

    private static InfoPanel Info(Component parent)
    {
        var panel = Add<InfoPanel>("InfoPanel", parent);
        panel.ScrollViewSnap = Add<ScrollSnap>("ScrollView", panel);
        // Three pages, images Page1 to Page3 showing TutorialPage1 to TutorialPage3; the loop
        // reads PageCount so the two stay equal.
        panel.ScrollViewSnap.PageCount = 3;
        for (int page = 1; page <= panel.ScrollViewSnap.PageCount; page++)
        {
            Img("Page" + page, panel.ScrollViewSnap, "TutorialPage" + page);
        }
        Btn("Previous", panel, panel.PreviousBtnClicked);
        Btn("Next", panel, panel.NextButtonClicked);
        // OkButton is the Play button's GameObject, not the Button.
        panel.OkButton = Btn("Play", panel, panel.PlayBtnClicked).gameObject;
        return panel;
    }

    private static List<IndivitualLevel> LevelButtons(Component parent, int count)
    {
        var list = new List<IndivitualLevel>();
        // Buttons are numbered from 1, so count 3 gives Level1, Level2 and Level3; a count of zero
        // gives an empty list.
        for (int i = 1; i <= count; i++)
        {
            var button = Btn("Level" + i, parent, null);
            var level = button.gameObject.AddComponent<IndivitualLevel>();
            button.onClick.AddListener(level.LevelBtnclicked);
            level.LevelBtn = button;
            level.UnLockedPanel = Obj("UnLockedPanel", button);
            level.LevelNumber1 = Img("Tens", level.UnLockedPanel.transform);
            level.LevelNumber2 = Img("Ones", level.UnLockedPanel.transform);
            level.Star1 = Img("Star1", level.UnLockedPanel.transform, "Star");
            level.Star2 = Img("Star2", level.UnLockedPanel.transform, "Star");
            level.Star3 = Img("Star3", level.UnLockedPanel.transform, "Star");
            level.LockedPanel = Img("LockedPanel", button, "Lock").gameObject;
            // Achived (1, 0.8, 0) is the colour Host.Show counts as an earned star; Default is mid
            // grey.
            level.StarColorChange = new StarColorChange { Default = new Color(0.5f, 0.5f, 0.5f), Achived = new Color(1f, 0.8f, 0f) };
            level.BtnImageChange = new BtnImageChange { Locked = Sprite("LevelLocked"), UnLocked = Sprite("LevelOpen"), LevelClear = Sprite("LevelClear") };
            // Each level gets its own array, but the ten sprites in it are the shared cached ones.
            level.NumberImageSet = Digits().ToArray();
            list.Add(level);
        }
        return list;
    }

    private static LevelCounter Counter(Component parent)
    {
        var counter = Add<LevelCounter>("LevelCounter", parent);
        counter.Tens = Img("Tens", counter);
        counter.Onces = Img("Ones", counter);
        // NumberList holds sprites 0 to 9 in order, so index d is digit d's sprite.
        counter.NumberList = Digits().ToList();
        return counter;
    }

    private static TileColorRefresher Tile(GameObject go)
    {
        go.AddComponent<Image>();
        var tile = go.AddComponent<TileColorRefresher>();
        // One entry per NodeType, each with a sprite named after that type.
        tile.TargetVarientReffList = Enum.GetValues<NodeType>().Select(type => new NodeVarientReff { NodeType = type, SpriteReff = Sprite(type.ToString()) }).ToList();
        return tile;
    }

    private static IEnumerable<Sprite> Digits()
    {
        // Lazy: each ToArray or ToList call reruns the Select, but the cache returns the same ten
        // sprites every time.
        return Enumerable.Range(0, 10).Select(digit => Sprite(digit.ToString()));
    }

    /// <summary>Sets each Sprite field of target named name + suffix, where it has one.</summary>
    private static void Sprites(object target, string suffix, IEnumerable<string> names)
    {
        foreach (string name in names)
        {
            // GetField finds public fields only; a name with no matching field returns null and is
            // skipped by ?., so for name N and suffix Sprite only a field called NSprite is set,
            // to Sprite(N).
            target.GetType().GetField(name + suffix)?.SetValue(target, Sprite(name));
        }
    }

    #endregion

    #region Objects

    /// <summary>A blank placeholder sprite named for what it shows.</summary>
    private static Sprite Sprite(string name)
    {
        Sprite sprite;
        // The first use of a name creates and stores the sprite; later uses return that object.
        if (!Art.TryGetValue(name, out sprite))
        {
            Art[name] = sprite = new Sprite { name = name };
        }
        return sprite;
    }

    private static GameObject Obj(string name, Component parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // A null parent leaves the object at the scene root.
        go.transform.parent = parent?.transform;
        // Templates, screens and panels pass active false here.
        go.SetActive(active);
        return go;
    }

    private static T Add<T>(string name, Component parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    private static RectTransform Rect(string name, Component parent)
    {
        // Unlike Obj, the parent is required: a null parent throws at parent.transform.
        var rect = new GameObject(name).AddComponent<RectTransform>();
        rect.parent = parent.transform;
        return rect;
    }

    private static Button Btn(string name, Component parent, UnityAction onClick)
    {
        var button = Add<Button>(name, parent);
        // A null listener is for callers that add their own once the component it calls exists.
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    private static Image Img(string name, Component parent, string sprite = null)
    {
        var image = Add<Image>(name, parent);
        // No sprite name leaves the image blank, as for the Tens and Ones digit slots.
        image.sprite = sprite == null ? null : Sprite(sprite);
        return image;
    }

    private static Text Txt(string name, Component parent)
    {
        return Add<Text>(name, parent);
    }

    #endregion
}
