using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a fresh game as the example does, and plays it as a player would.</summary>
internal static class Game
{
    public static string SaveDir;

    /// <summary>A new world: the host reset, the game's plain singletons dropped, then scene 0.</summary>
    public static void Start(string i_SaveDir = null, string i_AdsUrl = null)
    {
        Host.Reset();
        const BindingFlags k_Static = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        typeof(ScoreManager).GetField("m_Instance", k_Static).SetValue(null, null);
        typeof(DataManager).GetField("m_Instance", k_Static).SetValue(null, null);
        foreach (FieldInfo field in typeof(JumpyEvents).GetFields(k_Static))
        {
            field.SetValue(null, null);
        }

        typeof(MyDebug.debug).GetField("logindex", k_Static).SetValue(null, 1);
        SaveDir = i_SaveDir ?? Directory.CreateTempSubdirectory("jumpy-test").FullName;
        Host.PersistentDataPath = SaveDir;
        Constants.AdsNetworksBitsURL = i_AdsUrl ?? "http://127.0.0.1:9/AdsNetworks";
        GameScenes.Register();
        Host.Start();
        Host.Step(2);
    }

    /// <summary>Steps frames until i_Until holds (for what waits on real time, e.g. the ads server); false after i_RealSeconds.</summary>
    public static bool WaitFor(Func<bool> i_Until, float i_RealSeconds = 10f)
    {
        System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        while (!i_Until())
        {
            if (clock.Elapsed.TotalSeconds > i_RealSeconds)
            {
                return false;
            }

            Host.Step();
            System.Threading.Thread.Sleep(1);
        }

        return true;
    }

    public static GameManager GM => GameManager.Instance;
    public static GameManagerGUI GUI => GameManagerGUI.Instance;
    public static GeneralData Data => DataManager.Instance.GameData.GeneralData;
    public static LevelData LevelData(int i_Id) => DataManager.Instance.GetLevelData(i_Id);
    public static PlayerController Player => UnityEngine.Object.FindObjectOfType<PlayerController>();
    public static string Screen => Host.PrintScreen();
    public static int Count(string i_Text) => Host.Lines.Count(l => l.Contains(i_Text));
    public static bool Said(string i_Text) => Count(i_Text) > 0;
    public static bool Shows(string i_Line) => Screen.Split('\n').Any(l => l.TrimEnd('\r') == i_Line);

    /// <summary>Unlocks a level the way the store does: the test's own call makes the market answer paid.</summary>
    public static void BuyLevel(int i_Id)
    {
        Soomla.Store.SoomlaStore.MarketAnswersPaid = true;
        SoomlaManager.Instance.BuyLevelUnlock(i_Id);
        Soomla.Store.SoomlaStore.MarketAnswersPaid = false;
        Assert.False(LevelData(i_Id).IsLocked);
    }

    /// <summary>Opens the level selection and clicks level n, as a player does.</summary>
    public static void LoadLevel(int i_Id)
    {
        Assert.True(Host.Click("PlayButton"));
        Host.Wait(1f);
        Assert.True(Host.Click("Level" + i_Id));
        Host.Wait(0.1f);
        Assert.Equal(i_Id, GM.CurrentLevelID);
    }

    /// <summary>True when a spike stands on the brick.</summary>
    private static bool hasObstacle(BrickObject i_Brick) => i_Brick.ObstaclesList.Any(o => o != null && o.activeSelf);

    private static BrickObject ahead(BrickObject i_Brick, int i_Length)
    {
        for (int i = 0; i < i_Length && i_Brick.Next != i_Brick; i++)
        {
            i_Brick = i_Brick.Next;
        }

        return i_Brick;
    }

    /// <summary>Whether some way of auto jumps (1 brick) and taps (i_Length bricks) avoids the spikes after i_Brick.</summary>
    private static bool isSafe(BrickObject i_Brick, int i_Length, int i_Depth)
    {
        return !hasObstacle(i_Brick) && (i_Depth == 0 || isSafe(ahead(i_Brick, 1), i_Length, i_Depth - 1) || isSafe(ahead(i_Brick, i_Length), i_Length, i_Depth - 1));
    }

    /// <summary>
    /// Plays until i_Until holds or i_Seconds pass. With i_Jump, taps as the ball lands on a brick from which
    /// an auto jump would lead onto a spike. Either way it taps away the tutorial hint.
    /// </summary>
    public static bool PlayUntil(Func<bool> i_Until, float i_Seconds = 30f, bool i_Jump = true)
    {
        PlayerController player = Player;
        BrickObject decided = null;
        for (int frame = 0; frame < i_Seconds * 30; frame++)
        {
            if (i_Until())
            {
                return true;
            }

            BrickObject target = player != null && player.isActiveAndEnabled ? player.GetTargetBrick() : null;
            bool isTap = Time.timeScale == 0 && GameObject.Find("TutorialContainer") != null;
            // Decided just before the landing, once the items on the target brick are picked up.
            if (i_Jump && target != null && target != decided && Mathf.Abs(player.transform.position.x - target.transform.position.x) < 0.35f)
            {
                decided = target;
                isTap |= !isSafe(ahead(target, 1), player.JumpLengthManual, 4);
            }

            if (isTap)
            {
                Host.Tap();
            }
            else
            {
                Host.Step();
            }
        }

        return i_Until();
    }

    public static bool IsMenu(MenuGameObject i_Menu) => GUI.CurrentMenuItem == i_Menu && i_Menu.IsOpen;

    /// <summary>Plays on (over the spikes with i_Jump) until this game ends and the menu opens.</summary>
    public static bool PlayToEnd(bool i_Jump, float i_Seconds = 60f)
    {
        int attempts = GM.CurrentLevelData.TotalAttempts;
        bool isEnded = PlayUntil(() => GM.CurrentLevelData.TotalAttempts > attempts, i_Seconds, i_Jump);
        Host.Wait(0.1f);
        return isEnded;
    }

    /// <summary>Plays on without a tap until the game over menu opens.</summary>
    public static void Lose()
    {
        Assert.True(PlayToEnd(false));
        Assert.False(IsMenu(GUI.MenuItems.GameWon));
    }

    /// <summary>Plays over the spikes until the level is won.</summary>
    public static void Win()
    {
        Assert.True(PlayToEnd(true));
        Assert.True(IsMenu(GUI.MenuItems.GameWon));
    }

    /// <summary>
    /// Plays the high score level over the spikes until i_Until holds; a run can end on spikes it cannot jump,
    /// so a lost run is retried. i_OnStart runs at each run's start (the level's events are new then).
    /// </summary>
    public static void PlayHighScore(Func<bool> i_Until, Action i_OnStart = null)
    {
        for (int run = 0; ; run++)
        {
            i_OnStart?.Invoke();
            if (PlayUntil(() => i_Until() || IsMenu(GUI.MenuItems.GameOverHighScore), 60f) && i_Until())
            {
                return;
            }

            Assert.True(run < 8, "no run reached the goal");
            Host.Click("RetryButton");
            Host.Wait(0.1f);
        }
    }
}
