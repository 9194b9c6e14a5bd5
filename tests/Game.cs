using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a fresh game as the example does, and plays it as a player would.</summary>
internal static class Game
{
    public static string SaveDir;

    /// <summary>
    /// The tests' ads server: a loopback port the listener bound itself and keeps for the whole run, so no
    /// other process can take it; it answers every request with m_AdsBits.
    /// </summary>
    private static readonly TcpListener m_AdsServer = startAdsServer();
    private static volatile string m_AdsBits;
    private static int m_AdsAnswers;
    private static int m_AdsAnswersAtStart;

    private static TcpListener startAdsServer()
    {
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        new Thread(() =>
        {
            while (true)
            {
                try
                {
                    using TcpClient client = server.AcceptTcpClient();
                    NetworkStream stream = client.GetStream();
                    StreamReader request = new StreamReader(stream);
                    while (!string.IsNullOrEmpty(request.ReadLine()))
                    {
                    }

                    byte[] body = Encoding.ASCII.GetBytes(m_AdsBits);
                    stream.Write(Encoding.ASCII.GetBytes($"HTTP/1.1 200 OK\r\nContent-Length: {body.Length}\r\nConnection: close\r\n\r\n"));
                    stream.Write(body);
                    Interlocked.Increment(ref m_AdsAnswers);
                }
                catch (Exception)
                {
                }
            }
        }) { IsBackground = true }.Start();
        return server;
    }

    /// <summary>
    /// A new world: the host reset, the game's plain singletons dropped, then scene 0, with the tests' ads server
    /// answering i_AdsBits. i_BeforeStart runs once the scenes and resources are registered, before scene 0 wakes.
    /// </summary>
    public static void Start(string i_SaveDir = null, string i_AdsBits = "11111111", Action i_BeforeStart = null)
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
        m_AdsBits = i_AdsBits;
        m_AdsAnswersAtStart = m_AdsAnswers;
        Constants.AdsNetworksBitsURL = $"http://127.0.0.1:{((IPEndPoint)m_AdsServer.LocalEndpoint).Port}/AdsNetworks";
        GameScenes.Register();
        i_BeforeStart?.Invoke();
        Host.Start();
        Host.Step(2);
    }

    /// <summary>
    /// Steps frames until the tests' ads server has answered since Start and i_Until holds (what the game does
    /// once it has read the bits). The server answers at once: the bound only ends a hung run, long after the web
    /// client's own timeout.
    /// </summary>
    public static void WaitForAds(Func<bool> i_Until)
    {
        System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        while (Volatile.Read(ref m_AdsAnswers) == m_AdsAnswersAtStart || !i_Until())
        {
            Assert.True(clock.Elapsed.TotalSeconds < 60, "the game never went on with the ads server's answer");
            Host.Step();
            Thread.Sleep(1);
        }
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
