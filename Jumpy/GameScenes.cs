/*
 * Builds the game's scenes and name-loaded resources out of plain GameObjects and components, and
 * registers them with Host: Register hands over one factory per resource name and one builder per
 * scene id and name. For scene 0 the builder makes the persistent GameManager and GUI roots and a
 * camera, and it always works in the same order: create inactive roots, add and configure
 * components, set the fields and onClick listeners that connect them, and only then activate the
 * roots. The GUI is assembled from small helpers (newUi, newText, newImage, newButton, newMenu)
 * that parent each object before adding anything to it. MenuParts carries references between
 * builders, including the recording toggle, which buildHelpMenu creates and buildStartLevel
 * assigns to another component only after all menus exist.
 */
using System.Collections.Generic;
using System.Reflection;
using Gamestrap;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The game's scenes and the resources it loads by name, built in code where a Unity project keeps
/// scene and asset files. Each scene is built under inactive roots, wired as the inspector would
/// wire it (fields set, button listeners added), and then activated root by root, so every Awake
/// and OnEnable runs on a fully wired scene.
/// </summary>
public static partial class GameScenes
{
    /// <summary>
    /// Three loops depend on this count and have to agree: scene registration, the configuration's
    /// level settings, and the level selection entries. With 10, the level scene ids are 1..10,
    /// there are 12 level settings in all, and there are 10 selection buttons.
    /// </summary>
    private const int k_NumberOfLevels = 10;
    /// <summary>
    /// Local x where closed menus wait. It is also passed to GameManagerGUI.ScreenOffsetClose as an
    /// int, so a fractional value would be truncated there.
    /// </summary>
    private const float k_MenuClosedX = 1024f;
    /// <summary>
    /// Local x of the message box template, well past the 1024 used for closed menus.
    /// </summary>
    private const float k_MessageBoxTemplateX = 5000f;

    /// <summary>
    /// The stars art, blank sprites named after StarsChanger's fields, shared by the HUD and the
    /// level selection: StarsNormal, StarsLeft, StarsMiddle, StarsRight, StarsLeftRight, StarsFull.
    /// </summary>
    private static readonly Sprite[] m_StarsSprites =
    {
        newBlankSprite("StarsNormal"), newBlankSprite("StarsLeft"), newBlankSprite("StarsMiddle"),
        newBlankSprite("StarsRight"), newBlankSprite("StarsLeftRight"), newBlankSprite("StarsFull")
    };

    /// <summary>
    /// Registers scene 0 "StartLevel", the levels 1-10 "Level1".."Level10", the high score level
    /// (Constants.HighScoreLevelID, Constants.HighScoreLevelName) and the resources the game loads
    /// by name ("GameConfiguration", "Prefabs/Checkpoint",
    /// "Prefabs/Collectibles/CollectibleParticle").
    /// </summary>
    public static void Register()
    {
        // Each factory is passed as a method group and is not called here.
        Host.RegisterResource("GameConfiguration", createGameConfiguration);
        Host.RegisterResource("Prefabs/Checkpoint", createCheckpoint);
        Host.RegisterResource("Prefabs/Collectibles/CollectibleParticle", createCollectibleParticle);

        Host.RegisterScene(0, "StartLevel", buildStartLevel);
        for (int levelId = 1; levelId <= k_NumberOfLevels; levelId++)
        {
            // A for loop shares one variable across all iterations. Without this copy, every
            // lambda would read levelId after the loop ends (11), and each scene would build level
            // 11.
            int id = levelId;
            Host.RegisterScene(id, "Level" + id, () => buildLevel(id));
        }

        // Registered after the numbered levels. Its id and name come from Constants and not from
        // the 1..10 loop.
        Host.RegisterScene(Constants.HighScoreLevelID, Constants.HighScoreLevelName, buildHighScore);
    }

    #region Resources
    private static Object createGameConfiguration()
    {
        GameConfiguration configuration = ScriptableObject.CreateInstance<GameConfiguration>();
        configuration.name = "GameConfiguration";
        // The start level is id 0, the same id buildStartLevel is registered under.
        configuration.LevelStartID = 0;
        configuration.NumberOfLevels = k_NumberOfLevels;
        configuration.IsAudioEnabled = true;
        // Debug logging stays off: with it on, levels would unlock without the store.
        configuration.IsDebugLogEnabled = false;
        configuration.IsGodMode = false;
        configuration.IsPlayerJumpEnabled = true;
        configuration.IsForceGameObjectSelection = false;
        // Filled below with one entry per registered scene, in registration order: StartLevel,
        // Level1..Level10, then the high score level, which makes 12 entries when the count is 10.
        configuration.LevelSettings = new List<LevelSetting>();

        List<string> sceneNames = new List<string> { "StartLevel" };
        for (int levelId = 1; levelId <= k_NumberOfLevels; levelId++)
        {
            sceneNames.Add("Level" + levelId);
        }

        sceneNames.Add(Constants.HighScoreLevelName);

        for (int i = 0; i < sceneNames.Count; i++)
        {
            LevelSetting setting = new LevelSetting();
            setting.LevelName = sceneNames[i];
            // Every level gets its own blank clip named after its scene, so the LevelMusic arrays
            // are never empty.
            setting.LevelMusic = new AudioClip[] { newBlankClip(sceneNames[i]) };
            setting.IsEnabled = true;
            configuration.LevelSettings.Add(setting);
        }

        return configuration;
    }

    private static Object createCheckpoint()
    {
        GameObject checkpoint = new GameObject("Checkpoint");
        GameObject label = newObject("Label", checkpoint.transform);
        TextMesh textMesh = label.AddComponent<TextMesh>();
        // The text is kept as a format string with a {0} placeholder, not as a finished value.
        textMesh.text = "{0}%";
        return checkpoint;
    }

    private static Object createCollectibleParticle()
    {
        // A prefab: Resources.Load<ParticleSystem> gives its ParticleSystem.
        GameObject particle = new GameObject("CollectibleParticle");
        particle.AddComponent<ParticleSystem>();
        return particle;
    }

    private static AudioClip newBlankClip(string i_Name)
    {
        // The clip is one sample long, mono, at 44100 Hz and not streamed, so it exists but holds
        // no audible sound.
        return AudioClip.Create(i_Name, 1, 1, 44100, false);
    }

    private static Sprite newBlankSprite(string i_Name)
    {
        return new Sprite { name = i_Name };
    }
    #endregion

    #region Scene 0
    /// <summary>
    /// Scene 0: "GameManager" and "GUI" (both kept across loads) and a "Main Camera".
    /// </summary>
    private static void buildStartLevel()
    {
        // All three roots start inactive, so no component on them wakes while the scene is still
        // being wired. They are activated at the end of this method.
        GameObject gameManagerRoot = newRoot("GameManager");
        GameObject guiRoot = newUiRoot("GUI");
        GameObject cameraRoot = newRoot("Main Camera");

        // GameManager: the RequireComponent of GameManager adds MyEveryPlay and GoogleAnalyticsV4
        // before it.
        GameManager gameManager = gameManagerRoot.AddComponent<GameManager>();
        MyEveryPlay everyPlay = gameManagerRoot.GetComponent<MyEveryPlay>();
        GoogleAnalyticsV4 googleAnalytics = gameManagerRoot.GetComponent<GoogleAnalyticsV4>();
        gameManagerRoot.AddComponent<Constants>();

        // Both sources sit on the same object, so they are handed to SoundManager by reference. A
        // lookup by type would find only one of them. Only the music source loops.
        AudioSource musicSource = gameManagerRoot.AddComponent<AudioSource>();
        musicSource.loop = true;
        AudioSource fxSource = gameManagerRoot.AddComponent<AudioSource>();
        SoundManager soundManager = gameManagerRoot.AddComponent<SoundManager>();
        soundManager.MusicAudioSource = musicSource;
        soundManager.FXAudioSource = fxSource;
        // Blank clips are named after the sounds they stand for, so the fields are never null.
        soundManager.CollectibleClip = newBlankClip("Collectible");
        soundManager.ExplosionClip = newBlankClip("Explosion");
        soundManager.ClickClip = newBlankClip("Click");

        gameManagerRoot.AddComponent<SoomlaManager>();
        SocialManager socialManager = gameManagerRoot.AddComponent<SocialManager>();

        AdsManager adsManager = gameManagerRoot.AddComponent<AdsManager>();
        // Each banner and interstitial component is added to the GameManager root and assigned to
        // AdsManager right away.
        adsManager.AdMobBanner = gameManagerRoot.AddComponent<AdMobBanner>();
        adsManager.FacebookBanner = gameManagerRoot.AddComponent<FacebookBanner>();
        adsManager.AdMobInterstitial = gameManagerRoot.AddComponent<AdMobInterstitial>();
        adsManager.FacebookInterstitial = gameManagerRoot.AddComponent<FacebookInterstitial>();
        adsManager.AppLovinInterstitial = gameManagerRoot.AddComponent<AppLovinInterstitial>();
        gameManagerRoot.AddComponent<DontDestoryOnLoad>();

        // GUI. The root canvas: positions on screen are summed up to it, so a closed menu at x 1024
        // and the message box template at x 5000 are off screen.
        guiRoot.AddComponent<Canvas>();
        // The open offset is 0 and the closed offset is 1024, the same x that newMenu parks every
        // menu at.
        GameManagerGUI gui = guiRoot.AddComponent<GameManagerGUI>();
        gui.ScreenOffsetOpen = 0;
        gui.ScreenOffsetClose = (int)k_MenuClosedX;
        EnableOnLevelLoad enableOnLevelLoad = guiRoot.AddComponent<EnableOnLevelLoad>();
        guiRoot.AddComponent<DontDestoryOnLoad>();

        // The EventSystem is a child of the GUI root, so it is activated with that root, and it is
        // handed to GameManager.GameEventSystem below.
        GameObject eventSystemObject = newObject("EventSystem", guiRoot.transform);
        EventSystem eventSystem = eventSystemObject.AddComponent<EventSystem>();

        // The order of these calls sets the sibling order under the GUI root: Fader, MessageBox,
        // HUD, DebugContainer, then Menus.
        gui.Fader = buildFader(guiRoot.transform);
        buildMessageBoxTemplate(guiRoot.transform);
        buildHud(guiRoot.transform, enableOnLevelLoad);

        // The debug container gets its own canvas with a high sorting order. The FPS display is
        // disabled and the whole container is deactivated, but GameManager still receives all
        // three references below.
        GameObject debugContainer = newUi("DebugContainer", guiRoot.transform, 0, 0);
        debugContainer.AddComponent<Canvas>().sortingOrder = 20000;
        FPSDisplay fpsDisplay = debugContainer.AddComponent<FPSDisplay>();
        fpsDisplay.enabled = false;
        Text debugLog = newText("DebugLog", debugContainer.transform, 0, 0, "Debug:\n");
        debugLog.gameObject.AddComponent<ClearTextPeriodic>().DebugText = debugLog;
        debugContainer.SetActive(false);

        GameObject menus = newUi("Menus", guiRoot.transform, 0, 0);
        MenuParts parts = new MenuParts();
        parts.Gui = gui;
        parts.GameManager = gameManager;
        parts.EveryPlay = everyPlay;
        parts.SocialManager = socialManager;
        // Every menu, and every listener that refers to gui, GameManager or the social and replay
        // components, is created inside this call.
        buildMenus(menus.transform, parts);

        // RecordingToggle is filled only by buildHelpMenu, so this assignment has to stay after
        // buildMenus; any earlier, it would copy null.
        everyPlay.ToggleButton = parts.RecordingToggle;

        gameManager.DebugContainer = debugContainer;
        gameManager.FPSDisplay = fpsDisplay;
        gameManager.DebugLog = debugLog;
        gameManager.googleAnalytics = googleAnalytics;
        // GameManager.GUI receives the Menus container, not the GUI root.
        gameManager.GUI = menus;
        gameManager.GameEventSystem = eventSystem;

        // Main Camera of scene 0 (each level has its own).
        cameraRoot.tag = "MainCamera";
        // Orthographic camera at y 22, 10 units back, with a half-height of 10.4 units.
        cameraRoot.transform.position = new Vector3(0f, 22f, -10f);
        Camera camera = cameraRoot.AddComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = 10.4f;

        // The GameManager root is activated first and the GUI root second, so GameManager's
        // components wake before the GUI's. Both wake with every field above already set.
        gameManagerRoot.SetActive(true);
        guiRoot.SetActive(true);
        cameraRoot.SetActive(true);
    }

    /// <summary>
    /// The references the menus' listeners and the GameManager's fields need.
    /// </summary>
    private sealed class MenuParts
    {
        public GameManagerGUI Gui;
        public GameManager GameManager;
        public MyEveryPlay EveryPlay;
        public SocialManager SocialManager;
        /// <summary>
        /// Null until buildHelpMenu creates the toggle. buildStartLevel reads it after buildMenus.
        /// </summary>
        public Toggle RecordingToggle;
    }

    private static FaderScreen buildFader(Transform i_Gui)
    {
        GameObject faderObject = newUi("Fader", i_Gui, 0, 0);
        faderObject.AddComponent<Canvas>().sortingOrder = 30000;
        Image image = faderObject.AddComponent<Image>();
        // Fully transparent black with raycastTarget off, so the fader neither shows nor catches
        // clicks until its alpha is changed.
        image.color = new Color(0f, 0f, 0f, 0f);
        image.raycastTarget = false;
        FaderScreen fader = faderObject.AddComponent<FaderScreen>();
        // The image is a private serialized field, as the inspector sets it.
        typeof(FaderScreen).GetField("m_ImageToFade", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(fader, image);
        return fader;
    }

    /// <summary>
    /// The template every message box is cloned from; it waits off screen at local x 5000.
    /// </summary>
    private static void buildMessageBoxTemplate(Transform i_Gui)
    {
        GameObject boxObject = newUi("MessageBox", i_Gui, k_MessageBoxTemplateX, 0);
        Canvas canvas = boxObject.AddComponent<Canvas>();
        boxObject.AddComponent<GraphicRaycaster>();
        boxObject.AddComponent<SetCanvasToMainCamera>();
        // A 60% opaque black backdrop behind the box's content.
        boxObject.AddComponent<Image>().color = new Color(0f, 0f, 0f, 0.6f);
        MessageBox box = boxObject.AddComponent<MessageBox>();
        box.Canvas = canvas;
        box.Title = newText("Title", boxObject.transform, 0, 250, "Title");
        box.Message = newText("Message", boxObject.transform, 0, 100, "Message");
        // A null action leaves only the click-sound listener on the button.
        box.Ok = newButton("Ok", boxObject.transform, 0, -150, "OK", null);
        box.Yes = newButton("Yes", boxObject.transform, -180, -150, "Yes", null);
        // Yes and YesWithCoin share the position (-180, -150), and Ok, FacebookLogin and
        // RewardVideo share (0, -150). All of them start hidden below, so no two overlapping
        // buttons are visible at the start.
        box.YesWithCoin = newButton("YesWithCoin", boxObject.transform, -180, -150, "Yes", null);
        // CoinValue is a child of YesWithCoin, so it hides and shows with that button and sits 50
        // units below it.
        box.CoinValue = newText("CoinValue", box.YesWithCoin.transform, 0, -50, "{0}");
        box.No = newButton("No", boxObject.transform, 180, -150, "No", null);
        box.FacebookLogin = newButton("FacebookLogin", boxObject.transform, 0, -150, "Log in with Facebook", null);
        box.RewardVideo = newButton("RewardVideo", boxObject.transform, 0, -150, "Watch a video", null);
        box.Close = newButton("Close", boxObject.transform, 380, 300, "X", null);

        GameObject toggleObject = newUi("NeverShowAgain", boxObject.transform, 0, -300);
        toggleObject.AddComponent<Image>();
        box.NeverShowAgain = toggleObject.AddComponent<Toggle>();
        newText("Text", toggleObject.transform, 0, 0, "Never show again");

        box.Ok.gameObject.SetActive(false);
        box.Yes.gameObject.SetActive(false);
        box.YesWithCoin.gameObject.SetActive(false);
        box.No.gameObject.SetActive(false);
        box.FacebookLogin.gameObject.SetActive(false);
        box.RewardVideo.gameObject.SetActive(false);
        box.Close.gameObject.SetActive(false);
        toggleObject.SetActive(false);
    }

    /// <summary>
    /// The in-game HUD: the levels' progress label, fill bar and stars, and the high score level's
    /// score and coins. Both containers start hidden; EnableOnLevelLoad shows the one a level needs.
    /// </summary>
    private static void buildHud(Transform i_Gui, EnableOnLevelLoad i_EnableOnLevelLoad)
    {
        GameObject hud = newUi("HUD", i_Gui, 0, 0);
        // The HUD has its own canvas with sorting order 1.
        hud.AddComponent<Canvas>().sortingOrder = 1;
        hud.AddComponent<SetCanvasToMainCamera>();

        // Both score containers sit at the same local y of 860, and both are deactivated below, so
        // neither shows until something activates it.
        GameObject levels = newUi("ScoreContainerLevels", hud.transform, 0, 860);
        ScoreLabelAndFilllUpdater levelsUpdater = levels.AddComponent<ScoreLabelAndFilllUpdater>();
        levelsUpdater.ScoreLabel = newText("ScoreLabel", levels.transform, 0, 0, "0%");
        GameObject fillBackground = newUi("FillBackground", levels.transform, -200, -50);
        fillBackground.AddComponent<Image>().color = new Color(1f, 1f, 1f, 0.3f);
        levelsUpdater.FillBackground = rectOf(fillBackground);
        // The background bar is 400×20. The current-score fill starts at width 0 inside it, and
        // the high-score fill is a 4×30 marker.
        levelsUpdater.FillBackground.sizeDelta = new Vector2(400f, 20f);
        GameObject fillCurrent = newUi("FillCurrentScore", fillBackground.transform, 0, 0);
        fillCurrent.AddComponent<Image>().color = new Color(0.3f, 0.9f, 0.4f);
        levelsUpdater.FillCurrentScore = rectOf(fillCurrent);
        levelsUpdater.FillCurrentScore.sizeDelta = new Vector2(0f, 20f);
        GameObject fillHigh = newUi("FillHighScore", fillBackground.transform, 0, 0);
        fillHigh.AddComponent<Image>().color = new Color(1f, 0.85f, 0.2f);
        levelsUpdater.FillHighScore = rectOf(fillHigh);
        levelsUpdater.FillHighScore.sizeDelta = new Vector2(4f, 30f);

        // Stars sit 110 units below the progress label. This StarsChanger is bound to the score
        // manager and updatable, unlike the copies in the level selection.
        GameObject stars = newUi("3-Stars", levels.transform, 0, -110);
        Image starsImage = stars.AddComponent<Image>();
        StarsChanger starsChanger = newStarsChanger(stars, starsImage);
        starsChanger.IsBoundToScoreManager = true;
        StarsUpdater starsUpdater = stars.AddComponent<StarsUpdater>();
        starsUpdater.StarsChanger = starsChanger;
        starsUpdater.IsUpdateable = true;

        GameObject highScore = newUi("ScoreContainerHighScore", hud.transform, 0, 860);
        ScoreLabelAndFilllUpdaterHighScore highScoreUpdater = highScore.AddComponent<ScoreLabelAndFilllUpdaterHighScore>();
        highScoreUpdater.ScoreLabel = newText("ScoreLabel", highScore.transform, 0, 0, "Score: {0} Best: {1}");
        highScoreUpdater.PointsLabel = newText("PointsLabel", highScore.transform, 0, -60, "Coins: {0}");

        levels.SetActive(false);
        highScore.SetActive(false);
        i_EnableOnLevelLoad.ScoreContainerLevels = levelsUpdater;
        i_EnableOnLevelLoad.ScoreContainerHighScore = highScoreUpdater;
    }
    #endregion

    #region Menus
    private static void buildMenus(Transform i_Menus, MenuParts i_Parts)
    {
        GameManagerGUI gui = i_Parts.Gui;
        // Both containers must exist before the builders below store menus in them. Click lambdas
        // such as the Store and Help buttons read gui.MenuItems at click time, so they find menus
        // that are built after them.
        gui.Screens = new GameScreens();
        gui.MenuItems = new GameMenuItems();

        gui.Screens.StartLevel = buildStartLevelMenu(i_Menus, i_Parts);
        gui.Screens.LevelSelection = buildLevelSelectionMenu(i_Menus, gui);
        // The same builder is used twice. The high score variant captions the score as "Score:"
        // and adds a coins caption and label.
        gui.MenuItems.GameOver = buildGameOverMenu(i_Menus, "GameOver", false, i_Parts);
        gui.MenuItems.GameOverHighScore = buildGameOverMenu(i_Menus, "GameOverHighScore", true, i_Parts);
        gui.MenuItems.GameWon = buildGameWonMenu(i_Menus, gui);
        gui.MenuItems.Revive = buildReviveMenu(i_Menus, gui);
        gui.MenuItems.Store = buildStoreMenu(i_Menus, gui);
        gui.MenuItems.Help = buildHelpMenu(i_Menus, i_Parts);
    }

    /// <summary>
    /// A menu: a canvas with a raycaster, waiting at local x 1024. It is left active (and not
    /// marked open) so its items start with the scene and hear the menu's first opening.
    /// </summary>
    private static MenuGameObject newMenu(string i_Name, Transform i_Menus, bool i_IsScreen)
    {
        // Every menu is placed under Menus at local x 1024 with its own canvas, raycaster and
        // SetCanvasToMainCamera.
        GameObject menuObject = newUi(i_Name, i_Menus, k_MenuClosedX, 0);
        menuObject.AddComponent<Canvas>();
        menuObject.AddComponent<GraphicRaycaster>();
        menuObject.AddComponent<SetCanvasToMainCamera>();
        MenuGameObject menu = menuObject.AddComponent<MenuGameObject>();
        menu.IsScreen = i_IsScreen;
        menu.IsOpen = false;
        return menu;
    }

    private static MenuGameObject buildStartLevelMenu(Transform i_Menus, MenuParts i_Parts)
    {
        GameManagerGUI gui = i_Parts.Gui;
        MenuGameObject menu = newMenu("StartLevel", i_Menus, true);
        Transform t = menu.transform;
        // The first screen waits where it opens, so it shows from the first frame (GameManagerGUI
        // opens it in its Start, a frame later).
        t.localPosition = Vector3.zero;

        // The coins and best labels are format strings with a {0} placeholder.
        TotalScoreUpdater totalScore = menu.gameObject.AddComponent<TotalScoreUpdater>();
        totalScore.TotalCoins = newText("CoinsLabel", t, -300, 880, "Coins: {0}");
        totalScore.HighScore = newText("BestLabel", t, 300, 880, "Best: {0}");

        Text title = newText("Title", t, 0, 700, "Jumpy");
        FlyByTween titleFly = title.gameObject.AddComponent<FlyByTween>();
        titleFly.TweenDirection = eSide.Top;
        titleFly.TweenDuration = 0.8f;

        GameObject logo = newUi("Logo", t, 0, 540);
        logo.AddComponent<Image>();
        logo.AddComponent<RotatorTween>().Axis = new Vector3(0f, 0f, 1f);

        // The method group binds to this gui instance when the button is built.
        Button play = newButton("PlayButton", t, 0, 340, "Play", gui.ShowLevelSelectionScreen);
        ScalerTween playPulse = play.gameObject.AddComponent<ScalerTween>();
        playPulse.GameObjectToAnimate = play;

        // The lambda captures gui and loads the high score level by its Constants id.
        Button highScore = newButton("HighScoreButton", t, 0, 180, "Endless", () => gui.LoadLevel(Constants.HighScoreLevelID));
        highScore.gameObject.AddComponent<ColorTween>().Button = highScore;

        Button rewardVideo = newButton("RewardVideoButton", t, 0, 20, "Free coins: watch a video", gui.ShowRewardVideo);
        // The reward label is a child of the button, 45 units below the button's label.
        rewardVideo.gameObject.AddComponent<RewardVideo>().RewardValue = newText("RewardValue", rewardVideo.transform, 0, -45, "+25");

        newButton("StoreButton", t, -260, -140, "Store", () => gui.OpenMenuItemWithFade(gui.MenuItems.Store));
        newButton("HelpButton", t, 260, -140, "Help", () => gui.OpenMenuItemWithFade(gui.MenuItems.Help));

        Button noAds = newButton("NoAdsButton", t, -260, -300, "No Ads", gui.BuyRemoveADs);
        noAds.gameObject.AddComponent<NoADsButton>();
        gui.NoADsButton = noAds;

        // No label and no action are given here. The icons and the listener are added below.
        Button mute = newButton("MuteButton", t, 260, -300, null, null);
        ToggleMute toggleMute = mute.gameObject.AddComponent<ToggleMute>();
        toggleMute.MuteIcon = newImage("MuteIcon", mute.transform, 0, 0);
        newText("Text", toggleMute.MuteIcon.transform, 0, 0, "Sound: on");
        toggleMute.UnMuteIcon = newImage("UnMuteIcon", mute.transform, 0, 0);
        newText("Text", toggleMute.UnMuteIcon.transform, 0, 0, "Sound: off");
        // Only MuteIcon ("Sound: on") is visible at first.
        toggleMute.UnMuteIcon.gameObject.SetActive(false);
        // This listener is added after the click-sound listener from newButton, so a click plays
        // the sound, then toggles audio, then swaps the icons.
        mute.onClick.AddListener(() =>
        {
            i_Parts.GameManager.ToggleAudio();
            toggleMute.OnToggleMute();
        });

        // The local copy is what the leaderboard lambda captures.
        SocialManager socialManager = i_Parts.SocialManager;
        newButton("LeaderboardButton", t, -260, -460, "Leaderboard", () => socialManager.ShowLevelLeaderboard());
        Button share = newButton("ShareButton", t, 260, -460, "Share", gui.ShareToFacebook);
        share.gameObject.AddComponent<FacebookShareActivator>();
        newButton("InviteButton", t, -260, -620, "Invite friends", gui.InviteFaceookFriends);
        newButton("LikeButton", t, 260, -620, "Like us", gui.LikeFacebookPage);
        newButton("MultiShareButton", t, -260, -780, "Share to all", gui.ShareMulti);
        // newButton adds only the click sound. Any other action for this button comes from the
        // RateUs component added next.
        Button rateUs = newButton("RateUsButton", t, 260, -780, "More levels?", null);
        rateUs.gameObject.AddComponent<RateUs>();
        // The amount of 100 is fixed inside the lambda.
        newButton("BuyCoinsButton", t, 0, -900, "Buy 100 coins", () => gui.BuyCoins(100));
        return menu;
    }

    private static MenuGameObject buildLevelSelectionMenu(Transform i_Menus, GameManagerGUI i_Gui)
    {
        MenuGameObject menu = newMenu("LevelSelection", i_Menus, true);
        Transform t = menu.transform;
        newText("Title", t, 0, 880, "Select a level");

        GameObject scrollView = newUi("ScrollView", t, 0, 0);
        scrollView.AddComponent<Image>();
        ScrollRect scrollRect = scrollView.AddComponent<ScrollRect>();
        GameObject content = newUi("Levels", scrollView.transform, 0, 0);
        scrollRect.content = rectOf(content);
        scrollRect.horizontal = false;
        scrollRect.vertical = true;
        // A drag snaps the list from level to level; opening the menu snaps it to the last
        // unlocked level.
        scrollView.AddComponent<ScrollRectSnap>();
        ScrollSnapTo snap = scrollView.AddComponent<ScrollSnapTo>();
        snap.scrollRect = scrollRect;
        // The field names are assigned as they are spelled.
        snap.TweenDurationCompnesation = 5f;

        Levels levels = content.AddComponent<Levels>();
        levels.GameLevels = new List<Level>();
        for (int levelId = 1; levelId <= k_NumberOfLevels; levelId++)
        {
            // Entries step down 150 units from y 700: level 1 sits at 700, level 2 at 550, and
            // level 10 at 700 − 9·150 = −650.
            levels.GameLevels.Add(newLevelEntry(levelId, content.transform, 700 - (levelId - 1) * 150));
        }

        newButton("BackButton", t, 0, -880, "Back", i_Gui.OpenPreviousMenuItemWithFade);
        return menu;
    }

    /// <summary>
    /// One level of the level selection: a button showing the level's lock, best score, attempts
    /// and stars; Level loads it on click when it is unlocked.
    /// </summary>
    private static Level newLevelEntry(int i_LevelId, Transform i_Parent, float i_Y)
    {
        GameObject entry = newUi("Level" + i_LevelId, i_Parent, 0, i_Y);
        entry.AddComponent<Image>();
        entry.AddComponent<Button>();
        Level level = entry.AddComponent<Level>();
        level.LevelID = i_LevelId;
        level.LevelText = newText("LevelText", entry.transform, -360, 0, "Level " + i_LevelId);
        level.BestScore = newText("BestScore", entry.transform, -60, 25, "Best Score: 0%");
        level.TotalAttempts = newText("TotalAttempts", entry.transform, -60, -25, "Total Attempts: 0");

        GameObject stars = newUi("Stars", entry.transform, 380, 0);
        Image starsImage = stars.AddComponent<Image>();
        StarsChanger starsChanger = newStarsChanger(stars, starsImage);
        stars.AddComponent<StarsTween>().ImageToTween = starsImage;
        level.StarsChanger = starsChanger;

        GameObject locked = newUi("LevelLocked", entry.transform, 200, 25);
        locked.AddComponent<Image>();
        newText("Text", locked.transform, 0, 0, "Locked");
        GameObject unlocked = newUi("LevelUnlocked", entry.transform, 200, 0);
        unlocked.AddComponent<Image>();
        // Level shows the unlock button with the lock ("Level2/UnlockButton").
        Button unlock = newButton("UnlockButton", entry.transform, 200, -30, "Unlock", level.UnlockLevel);

        // Only level 1 starts with the unlocked marker. Every other level starts with the lock
        // text and the Unlock button.
        bool isLocked = i_LevelId > 1;
        locked.SetActive(isLocked);
        unlock.gameObject.SetActive(isLocked);
        unlocked.SetActive(!isLocked);
        return level;
    }

    private static MenuGameObject buildGameOverMenu(Transform i_Menus, string i_Name, bool i_IsHighScore, MenuParts i_Parts)
    {
        GameManagerGUI gui = i_Parts.Gui;
        MenuGameObject menu = newMenu(i_Name, i_Menus, false);
        Transform t = menu.transform;
        newText("Title", t, 0, 750, "Game Over");
        GUILabelsUpdater labels = menu.gameObject.AddComponent<GUILabelsUpdater>();
        addResultLabels(labels, t, i_IsHighScore);

        // The Retry and Menu buttons bind to gui methods. The Replay button binds directly to the
        // MyEveryPlay component from MenuParts.
        newButton("RetryButton", t, 0, -200, "Retry", gui.RestartLevel);
        newButton("MenuButton", t, 0, -360, "Menu", gui.ShowStartLevelScreen);
        newButton("ShareButton", t, -260, -520, "Share", gui.ShareToFacebook);
        MyEveryPlay everyPlay = i_Parts.EveryPlay;
        newButton("ReplayButton", t, 260, -520, "Replay", everyPlay.PlayerLastRecording);
        return menu;
    }

    private static MenuGameObject buildGameWonMenu(Transform i_Menus, GameManagerGUI i_Gui)
    {
        MenuGameObject menu = newMenu("GameWon", i_Menus, false);
        Transform t = menu.transform;
        newText("Title", t, 0, 750, "Level Complete!");
        GUILabelsUpdater labels = menu.gameObject.AddComponent<GUILabelsUpdater>();
        addResultLabels(labels, t, false);

        // Next level is the first button here, in the spot that Retry takes in the game over menu.
        newButton("NextButton", t, 0, -200, "Next level", i_Gui.LoadNextLevel);
        newButton("RetryButton", t, 0, -360, "Retry", i_Gui.RestartLevel);
        newButton("MenuButton", t, 0, -520, "Menu", i_Gui.ShowStartLevelScreen);
        return menu;
    }

    /// <summary>
    /// The labels GUILabelsUpdater fills in, each beside a caption.
    /// </summary>
    private static void addResultLabels(GUILabelsUpdater i_Labels, Transform i_Menu, bool i_IsHighScore)
    {
        i_Labels.LevelLabel = newText("LevelLabel", i_Menu, 0, 600, string.Empty);
        // The score caption depends on the flag. The labels themselves are the same for both kinds
        // of level, apart from the points row.
        newText("ScoreCaption", i_Menu, -150, 450, i_IsHighScore ? "Score:" : "Progress %:");
        i_Labels.CurrentScoreLabel = newText("CurrentScoreLabel", i_Menu, 150, 450, "0");
        newText("HighScoreCaption", i_Menu, -150, 350, "Best:");
        i_Labels.HighScoreLabel = newText("HighScoreLabel", i_Menu, 150, 350, "0");
        newText("TotalAttemptsCaption", i_Menu, -150, 250, "Attempts:");
        i_Labels.TotalAttemptsLabel = newText("TotalAttemptsLabel", i_Menu, 150, 250, "0");
        if (i_IsHighScore)
        {
            newText("PointsCaption", i_Menu, -150, 150, "Coins:");
            i_Labels.PointsLabel = newText("PointsLabel", i_Menu, 150, 150, "0");
        }
    }

    private static MenuGameObject buildReviveMenu(Transform i_Menus, GameManagerGUI i_Gui)
    {
        MenuGameObject menu = newMenu("Revive", i_Menus, false);
        Transform t = menu.transform;
        newText("Title", t, 0, 500, "Continue?");

        Image timer = newImage("ReviveTimer", t, 0, 350);
        // The timer image fills over 1.5 seconds.
        timer.gameObject.AddComponent<FillerTween>().FillDuration = 1.5f;

        Button revive = newButton("ReviveButton", t, 0, 150, "Revive", null);
        ReviveButton reviveButton = revive.gameObject.AddComponent<ReviveButton>();
        // The cost is written twice, as PointsToReduce and as the "25" label text, so changing it
        // means changing both.
        reviveButton.PointsToReduce = 25;
        reviveButton.TextLabels = new Text[] { newText("CostLabel", revive.transform, 0, -45, "25") };
        newButton("ReviveVideoButton", t, 0, -20, "Revive: watch a video", i_Gui.ReviveRewardVideo);
        // i_Gui.MenuItems.Revive is read at click time. Its assignment happens only after this
        // builder returns, so reading it now would give null.
        newButton("NoThanksButton", t, 0, -190, "No thanks", () => i_Gui.CloseMenuItemModal(i_Gui.MenuItems.Revive));
        return menu;
    }

    private static MenuGameObject buildStoreMenu(Transform i_Menus, GameManagerGUI i_Gui)
    {
        MenuGameObject menu = newMenu("Store", i_Menus, false);
        Transform t = menu.transform;
        newText("Title", t, 0, 800, "Store");
        TotalScoreUpdater totalScore = menu.gameObject.AddComponent<TotalScoreUpdater>();
        totalScore.TotalCoins = newText("CoinsLabel", t, 0, 700, "Coins: {0}");

        StoreManager store = menu.gameObject.AddComponent<StoreManager>();
        // Three characters, at y 450, 150 and −150, priced 0, 100 and 500.
        store.Characters = new List<StoreItem>
        {
            newCharacter(0, t, 450, "Red ball", 0, Color.red),
            newCharacter(1, t, 150, "Blue ball", 100, new Color(0.2f, 0.45f, 1f)),
            newCharacter(2, t, -150, "Gold ball", 500, new Color(1f, 0.8f, 0.1f))
        };
        newButton("BackButton", t, 0, -800, "Back", i_Gui.OpenPreviousMenuItemWithFade);
        return menu;
    }

    /// <summary>
    /// A character of the store: its ball image, price and the Locked (buy) and UnLocked (select)
    /// buttons; Character adds their listeners in its Awake.
    /// </summary>
    private static StoreItem newCharacter(int i_Id, Transform i_Parent, float i_Y, string i_Name, int i_Price, Color i_Color)
    {
        GameObject characterObject = newUi("Character" + i_Id, i_Parent, 0, i_Y);
        Character character = characterObject.AddComponent<Character>();
        character.Id = i_Id;
        character.CharacterImage = newImage("Ball Image", characterObject.transform, -360, 0);
        character.CharacterImage.color = i_Color;
        newText("Name", characterObject.transform, -120, 0, i_Name);
        character.PointsLabel = newText("Points Label", characterObject.transform, 100, 0, i_Price.ToString());
        character.LockedButton = newButton("Locked", characterObject.transform, 330, 0, "Buy", null);
        character.UnLockedButton = newButton("UnLocked", characterObject.transform, 330, 0, "Select", null);
        // Each container is the button itself, so showing or hiding a container shows or hides
        // that button.
        character.LockedContainer = character.LockedButton.gameObject;
        character.UnLockedContainer = character.UnLockedButton.gameObject;
        character.PointsValue = i_Price;
        // Character 0 starts with its Select button visible. Every other character starts with its
        // Buy button visible. StoreItem.IsLocked below follows the same rule.
        if (i_Id == 0)
        {
            character.LockedContainer.SetActive(false);
        }
        else
        {
            character.UnLockedContainer.SetActive(false);
        }

        StoreItem item = new StoreItem();
        item.Character = character;
        // The price is stored both on the Character and on the StoreItem.
        item.PointsValue = i_Price;
        item.Color = i_Color;
        item.IsLocked = i_Id != 0;
        return item;
    }

    private static MenuGameObject buildHelpMenu(Transform i_Menus, MenuParts i_Parts)
    {
        GameManagerGUI gui = i_Parts.Gui;
        MyEveryPlay everyPlay = i_Parts.EveryPlay;
        MenuGameObject menu = newMenu("Help", i_Menus, false);
        Transform t = menu.transform;
        newText("Title", t, 0, 800, "Help");
        newText("Intro", t, 0, 680, "The ball jumps from brick to brick by itself.");
        Text hint = newText("TapHint", t, 0, 600, "Tap to jump two bricks at once!");
        hint.gameObject.AddComponent<LabelFlicker>().TextToAnimate = hint;

        // A panel that unfolds to show how to play.
        GameObject panel = newUi("HowToPlayPanel", t, 0, 250);
        panel.AddComponent<Image>();
        // The panel starts at 900 wide and 0 high. GrowTween grows it to 900×500, and the how-to
        // text, hidden here, is listed to be shown when the growth ends.
        rectOf(panel).sizeDelta = new Vector2(900f, 0f);
        GrowTween grow = panel.AddComponent<GrowTween>();
        grow.WidthDestination = 900f;
        grow.HeightDestination = 500f;
        GameObject howTo = newUi("HowToPlayText", panel.transform, 0, 0);
        newText("Spikes", howTo.transform, 0, 150, "Jump over spikes and enemy balls.");
        newText("Stars", howTo.transform, 0, 50, "Stars light up at 25, 50 and 100%.");
        newText("Items", howTo.transform, 0, -50, "Power-ups change your speed, jump and view.");
        newText("Coins", howTo.transform, 0, -150, "Collect coins in the endless level.");
        howTo.SetActive(false);
        // An empty array and new events are assigned instead of leaving these fields null.
        grow.GameObjectsHideOnStart = new GameObject[0];
        grow.GameObjectsShowOnEnd = new GameObject[] { howTo };
        grow.OnUnFoldStart = new UnityEvent();
        grow.OnUnFoldComplete = new UnityEvent();
        grow.OnFoldStart = new UnityEvent();
        grow.OnFoldComplete = new UnityEvent();
        newButton("HowToPlayButton", t, 0, 450, "How to play", grow.Tween);

        GameObject toggleObject = newUi("RecordingToggle", t, 0, -200);
        toggleObject.AddComponent<Image>();
        Toggle recording = toggleObject.AddComponent<Toggle>();
        newText("Text", toggleObject.transform, 0, 0, "Record replays");
        // The toggle's bool value is passed straight to SetActive on the MyEveryPlay component.
        recording.onValueChanged.AddListener(everyPlay.SetActive);
        // buildStartLevel later reads this reference from MenuParts.
        i_Parts.RecordingToggle = recording;

        newButton("ReplayButton", t, -260, -360, "Replay", everyPlay.PlayerLastRecording);
        newButton("ShareReplayButton", t, 260, -360, "Share replay", everyPlay.ShowSharingModal);
        newButton("BackButton", t, 0, -800, "Back", gui.OpenPreviousMenuItemWithFade);
        return menu;
    }
    #endregion

    #region Helpers
    /// <summary>
    /// A scene root, inactive until the scene is wired.
    /// </summary>
    private static GameObject newRoot(string i_Name)
    {
        GameObject root = new GameObject(i_Name);
        // Everything built under this root stays inactive until the builder activates the root.
        root.SetActive(false);
        return root;
    }

    /// <summary>
    /// A UI scene root (with a RectTransform), inactive until the scene is wired.
    /// </summary>
    private static GameObject newUiRoot(string i_Name)
    {
        GameObject root = new GameObject(i_Name, typeof(RectTransform));
        root.SetActive(false);
        // The UI root is put on the "UI" layer, the same layer newUi uses for its children.
        root.layer = LayerMask.NameToLayer("UI");
        return root;
    }

    /// <summary>
    /// A child object at the parent's origin; parented before anything is added to it, so it
    /// wakes with its root.
    /// </summary>
    private static GameObject newObject(string i_Name, Transform i_Parent)
    {
        GameObject gameObject = new GameObject(i_Name);
        // Passing false keeps the child's local transform at identity, which places it at the
        // parent's origin. The child also takes its parent's layer.
        gameObject.transform.SetParent(i_Parent, false);
        gameObject.layer = i_Parent.gameObject.layer;
        return gameObject;
    }

    /// <summary>
    /// A UI child (with a RectTransform) at a local position.
    /// </summary>
    private static GameObject newUi(string i_Name, Transform i_Parent, float i_X, float i_Y)
    {
        GameObject gameObject = new GameObject(i_Name, typeof(RectTransform));
        gameObject.transform.SetParent(i_Parent, false);
        // The position is set after parenting, so it is relative to the parent. For example, a
        // text at (0, −45) under a button sits 45 units below that button.
        gameObject.transform.localPosition = new Vector3(i_X, i_Y, 0f);
        gameObject.layer = LayerMask.NameToLayer("UI");
        return gameObject;
    }

    /// <summary>
    /// A StarsChanger showing its stars on i_Image with the shared stars sprites.
    /// </summary>
    private static StarsChanger newStarsChanger(GameObject i_Stars, Image i_Image)
    {
        StarsChanger starsChanger = i_Stars.AddComponent<StarsChanger>();
        starsChanger.StarsImage = i_Image;
        // The indices follow the order of m_StarsSprites, so every StarsChanger gets the same six
        // shared sprite instances.
        starsChanger.StarsNormal = m_StarsSprites[0];
        starsChanger.StarsLeft = m_StarsSprites[1];
        starsChanger.StarsMiddle = m_StarsSprites[2];
        starsChanger.StarsRight = m_StarsSprites[3];
        starsChanger.StarsLeftRight = m_StarsSprites[4];
        starsChanger.StarsFull = m_StarsSprites[5];
        return starsChanger;
    }

    private static RectTransform rectOf(GameObject i_GameObject)
    {
        // newUi creates every UI object with a RectTransform, so this lookup finds one on objects
        // made by newUi.
        return i_GameObject.GetComponent<RectTransform>();
    }

    private static Text newText(string i_Name, Transform i_Parent, float i_X, float i_Y, string i_Text)
    {
        Text text = newUi(i_Name, i_Parent, i_X, i_Y).AddComponent<Text>();
        text.text = i_Text;
        return text;
    }

    private static Image newImage(string i_Name, Transform i_Parent, float i_X, float i_Y)
    {
        return newUi(i_Name, i_Parent, i_X, i_Y).AddComponent<Image>();
    }

    /// <summary>
    /// A button as the menus have them: image, shadow, press tween, a child Text with its label,
    /// the click sound and then the given action as its onClick listeners.
    /// </summary>
    private static Button newButton(string i_Name, Transform i_Parent, float i_X, float i_Y, string i_Label, UnityAction i_OnClick)
    {
        GameObject buttonObject = newUi(i_Name, i_Parent, i_X, i_Y);
        buttonObject.AddComponent<Image>();
        Button button = buttonObject.AddComponent<Button>();
        ShadowEffect shadow = buttonObject.AddComponent<ShadowEffect>();
        // A half-transparent black shadow, offset 4 units right and 4 units down.
        shadow.effectColor = new Color(0f, 0f, 0f, 0.5f);
        shadow.effectDistance = new Vector2(4f, -4f);
        buttonObject.AddComponent<ButtonClickTween>();
        if (i_Label != null)
        {
            // A null label creates no child Text. The mute button relies on this for its icons.
            newText("Text", buttonObject.transform, 0, 0, i_Label);
        }

        // SoundManager.Instance is read when the button is clicked, not when it is built. The
        // sound listener is always added before the given action, so the sound plays first.
        button.onClick.AddListener(() => SoundManager.Instance.PlayClickSound());
        if (i_OnClick != null)
        {
            button.onClick.AddListener(i_OnClick);
        }

        return button;
    }
    #endregion
}
