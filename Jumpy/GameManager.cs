/*
 * Central scene-level controller, reached through a static Instance that finds the GameManager in
 * the scene. Awake sets up logging, frame rate, DOTween and save data, and may switch to the
 * configured start scene. Start hooks store and profile events, whose refreshes rerun
 * DataManager.UpdateLevelLocks, then runs the per-scene setup. Scene loads go through LoadLevel
 * and a coroutine guarded by m_IsLevelBeingLoaded, and each loaded scene gets its LevelData, a
 * checkpoint marker and a start event. GameOver and GameWon share onGameEnd, which stops tweens,
 * camera and music, saves data and sends analytics.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using GoogleMobileAds.Api;
using Soomla;
using Soomla.Store;
using Soomla.Profile;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Facebook.Unity;
using DG.Tweening;
using System.ComponentModel;
using UnityEngine.Networking;

#pragma warning disable 0414

[RequireComponent(typeof(MyEveryPlay),typeof(GoogleAnalyticsV4))]
public class GameManager : MonoBehaviour
{
    #region Events and Delegates
    /// <summary>
    /// ContinueGame raises OnLevelGameStartEvent and then this event, so start listeners also run
    /// when a level is continued.
    /// </summary>
    public event Action<LevelData> OnLevelGameContinueEvent;
    public event Action<LevelData> OnLevelGameStartEvent;
    public event Action<LevelData> OnLevelGameEndEvent;
    public event Action<LevelData> OnLevelGameOverEvent;
    public event Action<LevelData> OnLevelGameOver_PlayerDestoryedEvent;
    public event Action<LevelData> OnLevelGameWonEvent;
    /// <summary>
    /// Raised from isSplashFinished once Unity stops showing the splash screen; the polling is
    /// cancelled at the same time.
    /// </summary>
    public event Action OnSplashFinished;
    public event Action OnLevelLoadBegin;
    public event Action OnLevelLoadFinished;
    #endregion

    #region References
    /// <summary>
    /// Refreshed in OnLevelWasLoaded from the active scene's build index. Every level event and
    /// onGameEnd read it.
    /// </summary>
    [HideInInspector]
    public LevelData CurrentLevelData;
    /// <summary>
    /// Assigned in LoadLevelData from DataManager's GameData, and read by onGameEnd for its
    /// analytics label.
    /// </summary>
    [HideInInspector]
    public GeneralData GeneralGameData;
    public GameObject DebugContainer;
    public FPSDisplay FPSDisplay;
    public Text DebugLog;
    /// <summary>
    /// Awake gives both log delegates a handler, either the debug logger or an empty lambda, so
    /// they can be called without a null check once Awake has run.
    /// </summary>
    public Action<string> Log;
    public Action<string, Color> LogColor;
    public GoogleAnalyticsV4 googleAnalytics;
    public GameObject GUI;
    public EventSystem GameEventSystem;
    #endregion

    #region Properties
    /// <summary>
    /// Level IDs are scene build indices, so the active scene decides which LevelData is current.
    /// </summary>
    public int CurrentLevelID { get { return SceneManager.GetActiveScene().buildIndex; } }
    public string CurrentLevelName { get { return CurrentLevelID == Constants.HighScoreLevelID ? "HighScore Level" : "Level " + CurrentLevelID; } }
    public bool IsHighscoreLevel { get { return CurrentLevelID == Constants.HighScoreLevelID; } }
    /// <summary>
    /// Sums attempts of levels 1 through the configured count. Level ID 0 is not included, and
    /// neither is the high-score level unless its ID falls in that range.
    /// </summary>
    public int TotalAttemptsAllLevels
    {
        get
        {
            int totalAttempts = 0;
            for (int i = 1; i <= GameConfiguration.Instance.NumberOfLevels; i++)
            {
                LevelData levelData = GetLevelData(i);
                totalAttempts += levelData.TotalAttempts;
            }
            return totalAttempts;
        }
    }
    /// <summary>
    /// LoadLevel sets PreviousLevelID before the load starts. Restarting the same scene gives
    /// false, and moving from level 2 to level 3 gives true.
    /// </summary>
    public bool IsLevelFirstTimeLoaded { get { return !(CurrentLevelID == PreviousLevelID); } }
    public int SessionTotalAttempts { get { return ScoreManager.Instance.SessionTotalAttempts; } }
    public string UserUniqueHash { get { return DataManager.Instance.GameData.GeneralData.UserUniqueHash; } }

    #endregion

    #region Members

    public int FPS = 30;
    public int RateUsThreshold = 30;
    public int InviteUsThreshold = 35;
    public int LikeUsThreshold = 40;
    public int RewardVideoCoinsValue = 25;
    public int RevivePlayerScoreValueThreshold = 15;
    public int OfferToUnlockNextLevelThreshold = 20;
    public int ShareFacebookStartScreenThreshold = 30;
    /// <summary>
    /// Holds -1 until the first LoadLevel call, so the first scene always counts as first-time
    /// loaded.
    /// </summary>
    [HideInInspector]
    public int PreviousLevelID = -1;
    private int m_LevelStartID;
    private bool m_IsLevelBeingLoaded;
    private static GameManager m_Instance = null;
    private UserInteractions m_UserInteractions;
    #endregion

    #region Singleton
    /// <summary>
    /// Does nothing itself; the instance comes from the scene through Instance.
    /// </summary>
    GameManager()
    {
    }

    /// <summary>
    /// Singleton instance of the piece.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            // The first access searches the scene and caches the result. Unity's null comparison
            // treats a destroyed or missing instance as null, so the search repeats in that case.
            m_Instance = m_Instance == null ? FindObjectOfType<GameManager>() : m_Instance;
            return m_Instance;
        }
    }
    #endregion

    #region Private Methods
    private void Application_logMessageReceived(string condition, string stackTrace, LogType type)
    {
        // Only exceptions are handled; errors, warnings and ordinary logs pass through untouched.
        if (type == LogType.Exception)
        {
            LogColor(type + ": " + condition + "\n" + stackTrace, Color.magenta);

            // The GUI and event system are turned back on, so the message box can be shown and
            // clicked mid-level, where LoadLevelAsync left them off.
            GameManager.Instance.GUI.SetActive(true);
            GameManager.Instance.GameEventSystem.enabled = true;
            MessageBox.Show("Error", "Sorry an error occoured!\n Level will now restart", MessageBox.eMessageBoxType.Ok, () =>
            {
                // Build index 0 is not restarted from here; any other scene is reloaded through
                // RestartGame.
                if (CurrentLevelID > 0)
                {
                    RestartGame();
                }
            });

            // The analytics category carries the user hash, time, level, attempts (0 when no level
            // data is set) and the full exception text.
            string msg = string.Format("UnHandledException - {0} @ Date: {1} @ Level Id: {2} TotalAttempts: {3} @ {4} @", UserUniqueHash, DateTime.Now, CurrentLevelID, CurrentLevelData != null ? CurrentLevelData.TotalAttempts : 0, type + ": " + condition + "\n" + stackTrace);
            GameManager.Instance.LogAnalyticsEvent(msg, "0", "0", 0, false);
        }
    }

    void Awake()
    {
        m_UserInteractions = new UserInteractions();
        // Subscribed first, so exceptions thrown by the rest of Awake are already reported.
        Application.logMessageReceived += Application_logMessageReceived;

        // Polls isSplashFinished every 0.25 seconds, starting now, until it cancels itself.
        InvokeRepeating("isSplashFinished", 0.0f, 0.25f);
        if (GameConfiguration.Instance.IsDebugLogEnabled)
        {
            if (DebugContainer != null)
            {
                DebugContainer.SetActive(true);
            }

            if (FPSDisplay != null)
            {
                FPSDisplay.enabled = true;
            }
            MyDebug.debug.IsLoggingEnabled = true;
            MyDebug.debug.DebugLog = DebugLog;
            Log += MyDebug.debug.Log;
            LogColor += MyDebug.debug.Log;
        }
        else
        {
            // No-op handlers keep Log and LogColor callable when debug logging is off.
            Log += (string x) => { };
            LogColor += (string x, Color y) => { };
        }

        LogColor("GameManager - Awake()", Color.green);

        // With vSyncCount at 0, Application.targetFrameRate governs the frame rate; FPS defaults
        // to 30.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = FPS;

        initDOTween();
        // Save data is loaded here, before Start reads the user hash and creation date and before
        // any scene setup reads level data.
        LoadLevelData();

        // Load starting level if different from current.
        m_LevelStartID = GameConfiguration.Instance.LevelStartID;
        // If the scene open at launch is not the configured start level, a switch to that level
        // starts right away.
        if (m_LevelStartID != CurrentLevelID)
        {
            LoadLevel(m_LevelStartID);
        }
    }

    private void initDOTween()
    {
        // Safe mode, the second Init argument, is off in the editor and in debug-log builds and on
        // everywhere else.
        if (GameConfiguration.Instance.IsDebugLogEnabled || Application.isEditor)
        {
            DOTween.Init(false, false);
        }
        else
        {
            DOTween.Init(false, true);
        }

        DOTween.useSmoothDeltaTime = false;
        DOTween.defaultTimeScaleIndependent = false;
        // Preallocates room for 1500 tweeners and 200 sequences.
        DOTween.SetTweensCapacity(1500, 200);
    }
    #endregion

    #region Unity Event Functions
    void Start()
    {
        SoundManager.Instance.SetAudioEnabled(GameConfiguration.Instance.IsAudioEnabled);

        // Store initialization, market refreshes and balance changes each rerun
        // DataManager.UpdateLevelLocks, since a level's lock depends on its store balance.
        StoreEvents.OnMarketItemsRefreshFinished += onMarketItemsRefreshFinished;
        StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
        StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitializedFinished;
        ProfileEvents.OnSoomlaProfileInitialized += onSoomlaProfileInitialized;        

        ScoreManager.Instance.Init();

        googleAnalytics.SetUserIDOverride(UserUniqueHash);
        googleAnalytics.LogEvent("UserID", UserUniqueHash + " " + DataManager.Instance.GameData.GeneralData.DateAdded + " " + Application.version, string.Empty, 0);

        // Gives the scene already open at startup the same per-scene setup as scenes loaded later.
        OnLevelWasLoaded(CurrentLevelID);

    }

    public void LogAnalyticsEvent(string i_Category, string i_Action = "", string i_Label = "", long i_Value = 0, bool i_IncludeUserId = false)
    {
        // The user hash is prefixed only when requested and when a hash exists.
        if (i_IncludeUserId && UserUniqueHash != null)
        {
            googleAnalytics.LogEvent(UserUniqueHash + " - " + i_Category, i_Action, i_Label, i_Value);
        }
        else
        {
            googleAnalytics.LogEvent(i_Category, i_Action, i_Label, i_Value);
        }
    }

    private void onSoomlaProfileInitialized()
    {
        Log("GameManager - Start @ Facebook is IsInitialized, calling FB.ActivateApp()");
        // FB.ActivateApp is called only after the profile module reports that it has initialized.
        FB.ActivateApp();
    }

    void OnLevelWasLoaded(int i_LevelID)
    {
        // Refreshed for every loaded scene. A scene with no entry leaves it null, which
        // markHighScoreBrick checks before use.
        CurrentLevelData = GetLevelData(CurrentLevelID);
        if (i_LevelID != Constants.HighScoreLevelID)
        {
            markHighScoreBrick();
        }
        // Scene 0 gets no start event; every other scene, including the high-score level, raises
        // one.
        if(i_LevelID > 0)
            OnLevelGameStartEvent.InvokeSafe(CurrentLevelData);
    }

	private void onSoomlaStoreInitializedFinished()
    {
        Log("GameManager - onSoomlaStoreInitializedFinished @ UpdateLevelLocks");
        DataManager.Instance.UpdateLevelLocks();
    }

    private void onMarketItemsRefreshFinished(List<MarketItem> items)
    {
        Log("GameManager - onMarketItemsRefreshFinished @ UpdateLevelLocks");
        DataManager.Instance.UpdateLevelLocks();
    }

    private void onGoodBalanceChanged(VirtualGood good, int balance, int amountAdded)
    {
        Log("GameManager - onGoodBalanceChanged @ UpdateLevelLocks");
        DataManager.Instance.UpdateLevelLocks();
    }

    private void isSplashFinished()
    {
        // Once the splash is gone, CancelInvoke stops this polling, along with any other pending
        // Invoke on this component, so the event fires only once.
        if (!Application.isShowingSplashScreen)
        {
            LogColor("GameManager - After Splash Screen!", Color.red);
            CancelInvoke();
            OnSplashFinished.InvokeSafe();
        }
    }

    private void markHighScoreBrick()
    {
        LevelLayout levelLayout = FindObjectOfType<LevelLayout>();
        if (CurrentLevelData != null)
        {
            // The best completion percentage picks the brick. With a best of 45, the brick stored
            // under key "45" gets the checkpoint; a best of 0 places nothing.
            int levelProgress = CurrentLevelData.MaxLevelCompletePrecentage;
            if (levelLayout != null && levelProgress > 0)
            {
                BrickObject brickObject;
                levelLayout.BricksListPrecentageDictionary.TryGetValue(levelProgress.ToString(), out brickObject);                                

                if (brickObject != null)
                {
                    GameObject instance = (Instantiate(Resources.Load("Prefabs/Checkpoint", typeof(GameObject))) as GameObject);
                    instance.transform.SetParent(brickObject.transform);
                    // Placed 1.1 units above and 0.6 units along z from the brick's top center,
                    // and parented so it moves with the brick.
                    instance.transform.position = brickObject.TopCenter + new Vector3(0, 1.1f, 0.6f);
                    instance.name = "Checkpoint";
                    instance.isStatic = true;
                    // The prefab's own text is used as a format string, with the percentage
                    // filling its {0} slot.
                    instance.GetComponentInChildren<TextMesh>().text = string.Format(instance.GetComponentInChildren<TextMesh>().text, levelProgress);
                }
                else
                {
                    Debug.LogWarning(string.Format("{0} @ Error, Couldn't find checkpoint brick! Re-Set Bricks Precentage in LevelLayout", CurrentLevelName));
                }
            }
        }
    }

    /// <summary>
    /// Gets the user last unlocked level number.
    /// </summary>
    /// <returns>The user last unlocked level number.</returns>
    public int GetUserLastUnlockedLevelNumber()
    {
        return DataManager.Instance.GetUserLastUnlockedLevelNumber();
    }

    /// <summary>
    /// Determines whether this instance is game paused.
    /// </summary>
    /// <returns><c>true</c> if this instance is game paused; otherwise, <c>false</c>.</returns>
    public bool IsGamePaused()
    {
        // The cast truncates, so any scale below 1, such as 0.5, also reads as paused.
        return ((int)Time.timeScale == 0);
    }

    /// <summary>
    /// Sets the game paused.
    /// </summary>
    public void SetPauseGameAndSound(bool i_IsPaused)
    {
        SetPauseGame(i_IsPaused);
    }

    /// <summary>
    /// Sets the pause game.
    /// </summary>
    /// <param name="i_IsPaused">If set to <c>true</c> i_ is paused.</param>
    public void SetPauseGame(bool i_IsPaused)
    {
        Time.timeScale = (i_IsPaused) ? 0.0f : 1.0f;
    }

    public void TogglePause()
    {
        // Audio is toggled only while AudioListener.pause is false, whether the game is pausing or
        // resuming.
        if(!AudioListener.pause) //if not already paused - toggle audio 
        {
            ToggleAudio();
        }
        // The absolute difference from 1 swaps 1 and 0; a scale of 0.5 would stay 0.5.
        Time.timeScale = Mathf.Abs(Time.timeScale - 1);
    }

    public void ToggleAudio()
    {
        SoundManager.Instance.ToggleMute();
        if (!SoundManager.Instance.IsMute)
        {
            SoundManager.Instance.OnLevelWasLoaded(0);
        }
    }

    public bool IsMute()
    {
        return SoundManager.Instance.IsMute;
    }

    public void SetAudioEnabled(bool i_IsEnabled)
    {
        SoundManager.Instance.SetAudioEnabled(i_IsEnabled);
    }

    public void OnPlayerDestroyed()
    {
        OnLevelGameOver_PlayerDestoryedEvent.InvokeSafe(CurrentLevelData);
    }

    /// <summary>
    /// Call these events when ever a level is Finished or when Player is destoryed and dead.
    /// </summary>
    public void GameOver()
    {
        // The menu is shown before listeners run, and onGameEnd runs last, after
        // OnLevelGameOverEvent.
        GameManagerGUI.Instance.ShowGameOverMenu();
        OnLevelGameOverEvent.InvokeSafe(CurrentLevelData);
        onGameEnd();
    }

    /// <summary>
    /// Call these events when ever a level is Finished or when Player is destoryed and dead.
    /// </summary>
    public void GameWon()
    {
        GameManagerGUI.Instance.ShowGameWonMenu();
        // The next level's unlock is granted and locks are recomputed before OnLevelGameWonEvent,
        // so listeners see the new lock state; onGameEnd then saves it.
        unlockNextLevel();
        OnLevelGameWonEvent.InvokeSafe(CurrentLevelData);
        onGameEnd();
    }

    public void ContinueGame()
    {
        // Reverses onGameEnd: hides the menu GUI, disables UI input, restarts music and resumes
        // the spike tween that onGameEnd paused.
        GUI.SetActive(false);
        GameEventSystem.enabled = false;
        SoundManager.Instance.PlayMusic();
        OnLevelGameStartEvent.InvokeSafe(CurrentLevelData);
        OnLevelGameContinueEvent.InvokeSafe(CurrentLevelData);
        DOTween.Play("SpikesUpDownAnimation");
    }

    private void unlockNextLevel()
    {
        // Grants the store unlock for the next build index; UpdateLevelLocks then reads that
        // balance when it recomputes locks.
        SoomlaManager.Instance.GiveLevelUnlock(CurrentLevelID + 1);
        DataManager.Instance.UpdateLevelLocks();
    }

    private void onGameEnd()
    {
        GUI.SetActive(true);
        GameEventSystem.enabled = true;
        DOTween.Pause("SpikesUpDownAnimation");
        // All tweens are killed and completed except those with the three listed IDs. The spike
        // tween is only paused, so ContinueGame can resume it.
        DOTween.KillAll(true, "ExcludeKill", "StarTween", "SpikesUpDownAnimation");

        OnLevelGameEndEvent.InvokeSafe(CurrentLevelData);

        m_UserInteractions.ShouldInteractWithUser();

        CameraController cameraController = Camera.main.GetComponent<CameraController>();
        if (cameraController != null)
        {
            cameraController.Stop();
        }

        SoundManager.Instance.SetMusicEnabled(false);

        // Saving runs at every level end, so whatever level data has been recorded by this point
        // is persisted.
        SaveLevelData();

        // Analytics uses the user hash plus creation date as category, the level as action, and
        // total attempts as the value.
        string label = String.Format("Total Attempts: {0} Current Score: {1} High Score: {2} Points: {3}", CurrentLevelData.TotalAttempts, CurrentLevelData.CurrentLevelCompletePrecentage, CurrentLevelData.MaxLevelCompletePrecentage, GeneralGameData.TotalPoints);
        googleAnalytics.LogEvent(UserUniqueHash + " - " + DataManager.Instance.GameData.GeneralData.DateAdded, "Level " + CurrentLevelData.ID, label, CurrentLevelData.TotalAttempts);
    }

    public void RestartGame()
    {
        // Ignored while a load is already in progress.
        if (!m_IsLevelBeingLoaded)
        {
            LoadLevel(CurrentLevelID);
        }
    }

    /// <summary>
    /// Gets the level data.
    /// </summary>
    /// <returns>The resource.</returns>
    /// <param name="i_LevelID">I level I.</param>
    public LevelData GetLevelData(int i_LevelID)
    {
        return DataManager.Instance.GetLevelData(i_LevelID);
    }

    /// <summary>
    /// Saves the level data.
    /// </summary>
    public void SaveLevelData()
    {
        DataManager.Instance.Save();
    }

    /// <summary>
    /// Loads the game data from file.
    /// </summary>
    public void LoadLevelData()
    {
        DataManager.Instance.Load(GameConfiguration.Instance.NumberOfLevels);
        // Level 1 is unlocked after every load, whatever the file says. Load has already created
        // its entry whenever the configured count is at least 1.
        DataManager.Instance.GetLevelData(1).IsLocked = false;
        GeneralGameData = DataManager.Instance.GameData.GeneralData;
    }

    /// <summary>
    /// Unlock the level.
    /// </summary>
    /// <param name="i_LevelNumber">I level number.</param>
    public void UnlockLevel(int i_LevelID)
    {
        // Changes memory only. The file is updated on the next Save, and a later UpdateLevelLocks
        // may recompute this flag.
        DataManager.Instance.GetLevelData(i_LevelID).IsLocked = false;
    }

    /// <summary>
    /// Loads the level async and starts the level.
    /// </summary>
    /// <param name="i_LevelNumber">I level number.</param>
    public void LoadLevel(int i_LevelNumber)
    {
        if (!m_IsLevelBeingLoaded)
        {
            // Before the scene changes, tweens are killed without completing, except those with
            // the ExcludeKill ID.
            DOTween.KillAll(false, "ExcludeKill");
            // Recorded before loading, so IsLevelFirstTimeLoaded can compare the new scene with
            // the old one.
            PreviousLevelID = CurrentLevelID;
            StartCoroutine(LoadLevelAsync(i_LevelNumber));
        }
    }

    /// <summary>
    /// Loads the level async.
    /// </summary>
    /// If there is no other level called (i_LevelNumber) it will load main menu.
    /// <returns>The level async.</returns>
    /// <param name="i_LevelNumber">I level number.</param>
    public IEnumerator LoadLevelAsync(int i_LevelNumber)
    {
        // The flag stays set from the start of loading until the scene has loaded, and blocks
        // LoadLevel and RestartGame in the meantime.
        m_IsLevelBeingLoaded = true;
        OnLevelLoadBegin.InvokeSafe();

        AsyncOperation async = SceneManager.LoadSceneAsync(i_LevelNumber);
        yield return async;

        m_IsLevelBeingLoaded = false;

        // After every load, the menu GUI and its input stay off until GameOver, GameWon or the
        // exception handler turns them back on.
        GUI.SetActive(false);
        GameEventSystem.enabled = false;
        OnLevelLoadFinished.InvokeSafe();
    }

    public void ToggleVisiblityGameObject(GameObject i_GameObject)
    {
        i_GameObject.SetActive(!i_GameObject.activeSelf);
    }

    void Update()
    {
        // Escape opens the quit prompt only while GameManagerGUI has a current menu item.
        if(Input.GetKeyDown(KeyCode.Escape) && GameManagerGUI.Instance.CurrentMenuItem != null)
        {
            MessageBox.Show("See you soon!", "Do you want to quit the game?", MessageBox.eMessageBoxType.YesNo, QuitGame);
        }
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void OnApplicationQuit()
    {
        // Data is saved on quit as well as at each level end.
        SaveLevelData();
        DOTween.KillAll(false);
    }
    #endregion
}
