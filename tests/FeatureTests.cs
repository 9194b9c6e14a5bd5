/*
 * Each test builds a new game through the Game helper: Game.Start resets the host, the static
 * singletons and the events, then wakes scene 0; clicks, taps, waits and PlayUntil step frames,
 * and the assertions read the printed screen, the logged lines, the game data and scene objects.
 * Game.Start(Game.SaveDir) starts again on the same save folder, so a second start checks what the
 * first one wrote to disk. The tests run one at a time, set by the assembly attribute in Game,
 * because they share static singletons, the host and one ads server.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each feature of the game, each started as a player starts it.</summary>
public class FeatureTests
{
    [Fact]
    public void Start_OpensStartScreenAndLogsUser()
    {
        // The best score is written and saved before the second start, so the 42 asserted below
        // can only come from the save file.
        Game.Start();
        Game.LevelData(Constants.HighScoreLevelID).MaxLevelCompletePrecentage = 42;
        Game.GM.SaveLevelData();

        // Passing the same folder loads the save made above instead of creating a new temporary
        // folder.
        Game.Start(Game.SaveDir);

        Assert.True(Game.IsMenu(Game.GUI.Screens.StartLevel));
        Assert.True(Game.Shows("Coins: 0") && Game.Shows("Best: 42") && Game.Shows("[button] PlayButton"));
        Assert.True(Game.Data.IsDateSet);
        Assert.False(string.IsNullOrEmpty(Game.Data.UserUniqueHash));
        // The logged id must match the hash now held in the data, so the line is written after the
        // hash is set.
        Assert.True(Game.Said("[Analytics] user id: " + Game.Data.UserUniqueHash));
    }

    [Fact]
    public void KeepProgress_SavedAtGameEndAndThereAtNextStart()
    {
        Game.Start();
        string hash = Game.Data.UserUniqueHash;
        // Loading and losing a level without taps both counts an attempt and saves the result
        // before the restart reads it back.
        Game.LoadLevel(1);
        Game.Lose();

        Game.Start(Game.SaveDir);

        Assert.Equal(hash, Game.Data.UserUniqueHash);
        Assert.Equal(1, Game.LevelData(1).TotalAttempts);
        // A run with no taps on level 1 ends at 36%, the same figure the lose and leaderboard
        // tests assert.
        Assert.Equal(36, Game.LevelData(1).MaxLevelCompletePrecentage);
    }

    [Fact]
    public void ChooseLevel_ShowsLocksScoresScrollsAndGoesBack()
    {
        Game.Start();
        // The score, attempts and bought level are set before the menu opens, so the selection
        // screen is built from them.
        Game.LevelData(1).MaxLevelCompletePrecentage = 60;
        Game.LevelData(1).TotalAttempts = 3;
        // Only level 4 is bought, so level 2 stays locked and its button is disabled.
        Game.BuyLevel(4);

        Host.Click("PlayButton");
        // The wait covers the menu transition before the selection screen counts as open.
        Host.Wait(2.5f);

        Assert.True(Game.IsMenu(Game.GUI.Screens.LevelSelection));
        Assert.True(Game.Shows("Best Score: 60%") && Game.Shows("Total Attempts: 3"));
        Assert.True(Game.Shows("[button] Level2 (disabled)") && Game.Shows("[button] Level4"));
        Assert.True(Game.Shows("[image] StarsLeftRight") && Game.Shows("[image] StarsNormal"));
        // The expected scroll position traces as 1 - 2 × 0.111 = 0.778, checked to three decimal
        // places.
        Assert.Equal(1 - 2 * 0.111f, GameObject.Find("ScrollView").GetComponent<ScrollRect>().verticalNormalizedPosition, 3);
        Host.Click("Level2");
        Host.Wait(0.5f);
        // Clicking the disabled Level2 button loads nothing, so the current level id stays 0.
        Assert.Equal(0, Game.GM.CurrentLevelID);

        Host.Click("BackButton");
        Host.Wait(1f);
        Assert.True(Game.IsMenu(Game.GUI.Screens.StartLevel));
    }

    [Fact]
    public void Play_BallJumpsHudFollowsStarsLight()
    {
        Game.Start();
        List<int> stars = new List<int>();
        // Every stars update is recorded in order for the check at the end.
        Game.GUI.OnStarsUpdate += stars.Add;
        Game.LoadLevel(1);
        PlayerController player = Game.Player;
        Vector3 start = player.transform.position;
        float cameraY = Camera.main.transform.position.y;
        Image starsImage = GameObject.Find("3-Stars").GetComponent<Image>();

        // The curtain: the level's name, and time stands still.
        Assert.True(Game.Shows("Level 1") && Game.Shows("[image] StarsNormal"));
        // The level's curtain holds time scale at 0, so the half-second wait must leave the ball
        // where it started.
        Assert.Equal(0f, Time.timeScale);
        Host.Wait(0.5f);
        Assert.Equal(start, player.transform.position);

        // PlayUntil taps whenever an auto jump would lead onto a spike, so the run can pass 50%.
        Assert.True(Game.PlayUntil(() => Game.GM.CurrentLevelData.CurrentLevelCompletePrecentage >= 50));
        int precentage = Game.GM.CurrentLevelData.CurrentLevelCompletePrecentage;
        Assert.True(Game.Shows(precentage + "%") && Game.Shows("[image] StarsLeftRight"));
        // The fill bar's width is the percentage times 4; for example 50% gives 200, checked to
        // one decimal place.
        Assert.Equal(precentage * 4f, GameObject.Find("FillCurrentScore").GetComponent<RectTransform>().sizeDelta.x, 1);
        Assert.True(player.transform.position.y > start.y + 4);

        Game.Win();
        Assert.True(Camera.main.transform.position.y > cameraY);
        // Winning must raise the stars one at a time, 1 then 2 then 3, not jump straight to 3.
        Assert.Equal(new[] { 1, 2, 3 }, stars);
        Assert.Equal("StarsFull", starsImage.sprite.name);
    }

    [Fact]
    public void PickUpItems_SpeedUpThenNormalSpeed()
    {
        Game.Start();
        Game.BuyLevel(2);
        Game.LoadLevel(2);
        PlayerController player = Game.Player;
        Collectible speedUp = Object.FindObjectOfType<SpeedPowerUp>();
        AudioSource fx = SoundManager.Instance.FXAudioSource;
        // The count of one-shot sounds is taken now, so only sounds played during the run are
        // counted.
        int sounds = fx.OneShotCount;

        // By the time Brick4 is the target, two one-shot sounds have played, both jump speeds have
        // changed and the speed item is hidden.
        Assert.True(Game.PlayUntil(() => player.GetTargetBrick().name == "Brick4"));
        Assert.Equal(0.26f, player.JumpSpeedAuto, 3);
        Assert.Equal(0.32f, player.JumpSpeedManual, 3);
        Assert.False(speedUp.IsVisible);
        Assert.Equal(sounds + 2, fx.OneShotCount);

        // By Brick6 one more sound has played and the auto jump speed has moved on to 0.4.
        Assert.True(Game.PlayUntil(() => player.GetTargetBrick().name == "Brick6"));
        Assert.Equal(0.4f, player.JumpSpeedAuto, 3);
        Assert.Equal(sounds + 3, fx.OneShotCount);
    }

    [Fact]
    public void Lose_SpikeEndsGameOverWithScoreBestAttempts()
    {
        Game.Start();
        Game.LoadLevel(1);

        Game.Lose();

        string screen = Game.Screen;
        // Carriage returns are removed so the check holds for either line ending.
        Assert.Contains("Game Over\nLevel 1\nProgress %:\n36\nBest:\n36\nAttempts:\n1\n", screen.Replace("\r", ""));
        Assert.Equal(1, Game.LevelData(1).TotalAttempts);
        Assert.Equal("Explosion", SoundManager.Instance.FXAudioSource.LastOneShot.name);
        using FileStream file = File.OpenRead(Path.Combine(Game.SaveDir, "SavedGameData.gd"));
#pragma warning disable SYSLIB0011 // the game's own save format
        LevelData saved = ((GameDataManager)new BinaryFormatter().Deserialize(file)).LevelData[1];
#pragma warning restore SYSLIB0011
        Assert.True(saved.TotalAttempts == 1 && saved.MaxLevelCompletePrecentage == 36);
    }

    [Fact]
    public void Win_LastBrickEndsLevelUnlocksNextAndNextLoadsIt()
    {
        Game.Start();
        Game.LoadLevel(1);

        Game.Win();

        Assert.True(Game.Shows("Level Complete!"));
        Assert.Equal(100, Game.LevelData(1).MaxLevelCompletePrecentage);
        Assert.False(Game.LevelData(2).IsLocked);
        // Level 2 was unlocked by the win, so the Next button loads it directly.
        Host.Click("NextButton");
        Host.Wait(0.2f);
        Assert.Equal(2, Game.GM.CurrentLevelID);
    }

    [Fact]
    public void Restart_RetryReloadsWithCheckpointAndAnErrorRestarts()
    {
        Game.Start();
        Game.LoadLevel(1);
        Game.Lose();
        // The old level's layout is kept so the checks after Retry and Ok can see whether it was
        // destroyed.
        LevelLayout layout = Object.FindObjectOfType<LevelLayout>();

        Host.Click("RetryButton");
        Host.Wait(0.2f);
        // Unity's == reports a destroyed object as null, so this proves the old layout was
        // unloaded on Retry.
        Assert.True(layout == null);
        // The reloaded level marks the 36% reached by the last run.
        Assert.True(Game.Shows("[world] 36%"));

        layout = Object.FindObjectOfType<LevelLayout>();
        // Logging an exception opens the error dialog after one frame; its Ok button then reloads
        // level 1.
        Debug.LogException(new System.InvalidOperationException("test"));
        Host.Step();
        Assert.Contains("Sorry an error occoured!", Game.Screen);
        Host.Click("Ok");
        Host.Wait(0.2f);
        Assert.True(layout == null);
        Assert.Equal(1, Game.GM.CurrentLevelID);
    }

    [Fact]
    public void HighScore_EachBrickScoresOneCoinsAddUp()
    {
        Game.Start();
        Host.Click("HighScoreButton");
        Host.Wait(0.2f);
        int landings = 0;
        int coins = 0;

        // Each retried run starts with new level events, so the handlers are subscribed again and
        // landings are reset; coins are not reset because the total of coins builds up over every
        // run.
        Game.PlayHighScore(() => Game.Data.TotalPoints >= 1, () =>
        {
            landings = 0;
            JumpyEvents.OnLandedOnBrick += b => landings++;
            JumpyEvents.OnCoinPickUp += c => coins += c;
        });
        // The always-false condition just plays 0.3 seconds longer so the coin popup appears on
        // screen.
        Game.PlayUntil(() => false, 0.3f);
        Assert.True(Game.Shows("[world] +" + coins));
        Game.Lose();

        LevelData data = Game.LevelData(Constants.HighScoreLevelID);
        Assert.True(Game.IsMenu(Game.GUI.MenuItems.GameOverHighScore));
        // In the high score level the score is the number of bricks landed on.
        Assert.Equal(landings, data.CurrentLevelCompletePrecentage);
        Assert.Equal(coins, Game.Data.TotalPoints);
        string screen = Game.Screen.Replace("\r", "");
        Assert.Contains($"HighScore Level\nScore:\n{landings}\nBest:\n{data.MaxLevelCompletePrecentage}\nAttempts:\n{data.TotalAttempts}\nCoins:\n{coins}\n", screen);
    }

    [Fact]
    public void Revive_SpendsCoinsAndGoesOnFromLastBrick()
    {
        Game.Start();
        // With 30 coins the revive offer opens; the revive leaves 5, so it costs 25.
        Game.Data.TotalPoints = 30;
        Game.LoadLevel(1);
        Game.Lose();
        Assert.True(Game.GUI.MenuItems.Revive.IsOpen);
        Assert.True(Game.Shows("Continue?"));

        Host.Click("ReviveButton");
        Host.Wait(0.5f);

        PlayerController player = Game.Player;
        Assert.NotNull(player);
        Assert.Equal(5, Game.Data.TotalPoints);
        Assert.False(Game.GUI.MenuItems.Revive.IsOpen);
        BrickObject brick8 = player.GetTargetBrick();
        Assert.Equal("Brick8", brick8.name);
        // The revived ball stands half a unit above the centre of Brick8's top.
        Assert.Equal(brick8.TopCenter + new Vector3(0, 0.5f, 0), player.transform.position);
        // A single tap jumps two bricks, from Brick8 to Brick10.
        Host.Tap();
        Assert.Equal("Brick10", player.GetTargetBrick().name);

        Game.Lose();
        // The video revive must not spend coins, so the total stays at 5.
        Host.Click("ReviveVideoButton");
        Host.Step();
        Assert.True(Game.Said("[UnityAds] ad shown"));
        Assert.True(Game.Player != null);
        Assert.Equal(5, Game.Data.TotalPoints);
    }

    [Fact]
    public void RewardVideo_AddsCoinsAndSaysSo()
    {
        Game.Start();

        Host.Click("RewardVideoButton");

        Assert.True(Game.Said("[UnityAds] ad shown"));
        // One reward video adds 25 coins.
        Assert.Equal(25, Game.Data.TotalPoints);
        Assert.True(Game.Shows("You received 25 points"));
        Assert.True(Game.Shows("Coins: 25"));

        // A level unloaded (Retry) clears the level's events; a video still adds coins after it.
        Host.Click("Ok");
        Game.LoadLevel(1);
        Game.Lose();
        Host.Click("RetryButton");
        Host.Wait(0.5f);
        Game.Lose();
        Host.Click("MenuButton");
        Host.Wait(0.5f);
        Host.Click("RewardVideoButton");
        Assert.Equal(50, Game.Data.TotalPoints);
    }

    [Fact]
    public void CharacterStore_BuySelectKeepAndColourTheBall()
    {
        Game.Start();
        // Four videos give 4 × 25 = 100 coins before the store opens.
        for (int i = 0; i < 4; i++)
        {
            Host.Click("RewardVideoButton");
        }

        Host.Click("StoreButton");
        Host.Wait(1f);
        Host.Click("Character2/Locked");
        Assert.True(Game.Shows("Would you like to buy 1000 Coins, to buy this character?"));
        // The 1000-coin character is declined, so no coins are spent on it.
        Host.Click("No");

        Host.Click("Character1/Locked");
        // Buying character 1 spends all 100 coins, leaving 0.
        Assert.Equal(0, Game.Data.TotalPoints);
        Assert.Contains(1, Game.Data.CharacterUnLockedList);
        Host.Click("Character1/UnLocked");

        // The restart proves the selection was saved, and the ball loaded afterwards takes its
        // colour.
        Game.Start(Game.SaveDir);
        Assert.Equal(1, Game.Data.CharacterSelectedIndex);
        Game.LoadLevel(1);
        Assert.Equal(new Color(0.2f, 0.45f, 1f), Game.Player.GetComponent<MeshRenderer>().material.color);
    }

    [Fact]
    public void Purchases_UnpaidGrantsNothingPaidGrantsCoins()
    {
        Game.Start();

        Host.Click("BuyCoinsButton");
        // The store's answer comes after about a second, so the waits are 1.1 seconds.
        Assert.True(Game.Shows("Connecting to Store..."));
        Host.Wait(1.1f);
        Assert.True(Game.Said("[Store] market answered: not paid, purchase cancelled: coins_pack_100"));
        Assert.Equal(0, Game.Data.TotalPoints);

        // The market now answers paid, so the second purchase grants the 100-coin pack.
        Soomla.Store.SoomlaStore.MarketAnswersPaid = true;
        Host.Click("BuyCoinsButton");
        Host.Wait(1.1f);
        Assert.Equal(100, Game.Data.TotalPoints);
    }

    [Fact]
    public void Ads_OneBannerShowsOnceLoaded()
    {
        Game.Start();

        // WaitForAds steps until the ads server has answered and the banner is shown; the further
        // wait checks that no second banner follows.
        Game.WaitForAds(() => Game.Said("[AdMob] banner shown"));
        Host.Wait(5f);

        Assert.Equal(1, Game.Count("[AdMob] banner shown"));
        Assert.True(Object.FindObjectOfType<FacebookBanner>().IsAdAvailable);
        Assert.False(Game.Said("[AudienceNetwork] banner shown"));
    }

    [Fact]
    public void Facebook_InviteLikeMultiShareAndShareScore()
    {
        Game.Start();

        Host.Click("InviteButton");
        Assert.True(Game.Shows("Please Login to facebook"));
        // The first click only asks for a login; the second click, once logged in, sends the
        // invite.
        Host.Click("InviteButton");
        Host.Click("FacebookLogin");
        Assert.True(Game.Said("[Facebook] signed in as"));
        Assert.Equal(1, Game.Count("[Facebook] invite \"Invite Friends\" sent to 3 friends"));
        Assert.Equal(13, Game.Data.TotalPoints);

        Host.Click("LikeButton");
        Assert.True(Game.Said("[Application] OpenURL https://www.facebook.com/peltenix"));
        Host.Click("MultiShareButton");
        Assert.True(Game.Said("[Share] shared: \"Hey check out my score!"));

        Game.LoadLevel(1);
        Game.Lose();
        Host.Click("ShareButton");
        Host.Click("YesWithCoin");
        Assert.True(Game.Said("[Facebook] image posted: Jumpy.jpg"));
        // Sharing the score with coins adds 25 to the 13 held, giving 38.
        Assert.Equal(38, Game.Data.TotalPoints);
    }

    [Fact]
    public void Leaderboards_SignInReportBestsAndShow()
    {
        Game.Start();
        Assert.True(Game.Said("[Social] Signed in"));
        Host.Click("LeaderboardButton");
        Assert.True(Game.Said("[Leaderboard] ShowLeaderboardUI"));

        Game.LevelData(Constants.HighScoreLevelID).MaxLevelCompletePrecentage = 42;
        Game.LoadLevel(1);
        Game.Lose();
        // Losing level 1 reports its 36 straight away.
        Assert.True(Game.Said("[Leaderboard] ReportScore 36 YOUR_LEADERBOARD_LEVEL1_ID"));

        // At the next start the saved bests are reported again, including the 42 set on the high
        // score level.
        Game.Start(Game.SaveDir);
        Assert.True(Game.Said("[Leaderboard] ReportScore 36 YOUR_LEADERBOARD_LEVEL1_ID"));
        Assert.True(Game.Said("[Leaderboard] ReportScore 42 YOUR_LEADERBOARD_HIGHSCORE_ID"));
    }

    [Fact]
    public void Replays_RecordedWhenOnReplayedAndShared()
    {
        Game.Start();
        Host.Click("HelpButton");
        Host.Wait(1f);
        Host.Click("RecordingToggle");
        Host.Click("RecordingToggle");
        // The toggle is clicked three times, so recording ends up switched on before the level
        // starts.
        Host.Click("RecordingToggle");
        Host.Click("ShareReplayButton");
        Assert.True(Game.Said("[Everyplay] sharing dialog shown"));
        Host.Click("BackButton");
        Host.Wait(1f);

        Game.LoadLevel(1);
        // Recording starts once when the level loads and stops when the game ends.
        Assert.Equal(1, Game.Count("[Everyplay] recording started"));
        Game.Lose();
        Assert.True(Game.Said("[Everyplay] recording stopped"));
        Assert.True(Game.Said("[Everyplay] metadata MaxScore = 36"));
        Host.Click("ReplayButton");
        Assert.True(Game.Said("[Everyplay] replay played"));
    }

    [Fact]
    public void SoundAndPause_MuteIconsMusicClickAndPause()
    {
        Game.Start();
        SoundManager sound = SoundManager.Instance;

        Host.Click("MuteButton");
        // Muting also mutes the music source itself, not just the sound effects.
        Assert.True(sound.IsMute && sound.MusicAudioSource.mute);
        Assert.True(Game.Shows("Sound: off") && !Game.Shows("Sound: on"));
        Host.Click("MuteButton");
        Assert.True(Game.Shows("Sound: on") && !sound.IsMute);
        // After unmuting, the last sound effect played is the button click.
        Assert.Equal("Click", sound.FXAudioSource.LastOneShot.name);

        Game.LoadLevel(1);
        Assert.Equal("Level1", sound.MusicAudioSource.clip.name);
        Assert.True(sound.MusicAudioSource.isPlaying);

        Host.Wait(1.5f);
        // Toggling pause after 1.5 seconds of play must freeze the ball and mute the sound until
        // the game is resumed.
        Game.GM.TogglePause();
        Vector3 position = Game.Player.transform.position;
        Host.Wait(1f);
        Assert.True(Game.GM.IsGamePaused() && sound.IsMute);
        Assert.Equal(position, Game.Player.transform.position);
        Game.GM.TogglePause();
        Host.Wait(0.2f);
        Assert.False(Game.GM.IsGamePaused() || sound.IsMute);
        // After resuming, the ball moves again within 0.2 seconds.
        Assert.NotEqual(position, Game.Player.transform.position);
    }

    [Fact]
    public void Prompts_RateUsAtThresholdOpensStorePage()
    {
        Game.Start();
        Game.GM.RevivePlayerScoreValueThreshold = 101;
        // The session attempts are set one below the rate-us threshold, so this loss reaches it.
        ScoreManager.Instance.SessionTotalAttempts = Game.GM.RateUsThreshold - 1;
        Game.LoadLevel(1);
        Game.Lose();

        Assert.True(Game.Shows("Enjoying Jumpy? Rate us and get more levels!"));
        Host.Click("Yes");
        Assert.True(Game.Data.DidUserRateUs);
        Assert.True(Game.Said("[Application] OpenURL market://details?id=com.peltenix.jumpy"));
        // Choosing Yes marks the user as having rated and closes the prompt.
        Assert.False(Game.Shows("Enjoying Jumpy? Rate us and get more levels!"));
    }

    [Fact]
    public void Quit_EscapeAsksThenQuitsAndSaves()
    {
        Game.Start();
        Host.Click("RewardVideoButton");
        // Closing the reward dialog leaves the start screen in place for the Escape key.
        Host.Click("Ok");

        Host.PressKey(KeyCode.Escape);
        Assert.True(Game.Shows("Do you want to quit the game?"));
        Host.Click("Yes");
        Assert.True(Host.HasQuit);
        Assert.True(Game.Said("[Application] Quit"));

        Game.Start(Game.SaveDir);
        // The 25 coins are read back after restarting, so quitting saved the data.
        Assert.Equal(25, Game.Data.TotalPoints);
    }

    [Fact]
    public void Analytics_LevelResultsSharesAndPurchasesLogged()
    {
        Game.Start();
        string hash = Game.Data.UserUniqueHash;
        Game.LoadLevel(1);
        Game.Lose();
        // The analytics line holds the attempts, this run's score, the best score and the points
        // for level 1.
        Assert.True(Game.Said("| Level 1 | Total Attempts: 1 Current Score: 36 High Score: 36 Points: 0 | 1"));
        Host.Click("ShareButton");
        Host.Click("YesWithCoin");
        Host.Click("FacebookLogin");
        Assert.True(Game.Said("[Analytics] Shared HighScore (Facebook) - " + hash));
        Host.Click("Ok");

        Host.Click("MenuButton");
        // One frame passes after Menu so the start screen is open before Buy Coins is clicked.
        Host.Step();
        Host.Click("BuyCoinsButton");
        Host.Wait(1.1f);
        Assert.True(Game.Said("[Analytics] " + hash + " - BuyCoins: 100"));
        Assert.True(Game.Said("[Analytics] " + hash + " - Transaction Start | coins_pack_100"));
        Assert.True(Game.Said("[Analytics] " + hash + " - Transaction Cancel | coins_pack_100"));
        Host.Click("Ok");
        Host.Click("MultiShareButton");
        Assert.True(Game.Said("[Analytics] MultiShare - " + hash));
    }

    [Fact]
    public void DebugLog_NumberedColouredLinesToPanelAndConsole()
    {
        try
        {
            // This test alone turns the debug log on, before GameManager wakes; the shipped configuration keeps it off.
            Game.Start(i_BeforeStart: () => GameConfiguration.Instance.IsDebugLogEnabled = true);
            Text panel = Game.GM.DebugLog;

            Game.GM.Log("a line of the test");
            Game.GM.LogColor("a red line of the test", Color.red);

            // The panel: its header, then one numbered line for each line logged since GameManager woke.
            string[] lines = panel.text.Split('\n');
            Assert.True(panel.isActiveAndEnabled);
            Assert.Equal("<color=#00FF00FF>1. GameManager - Awake()</color>", lines[2]);
            // The number of the test's plain line is read from the panel, and the red line must
            // follow it with the next number.
            int number = int.Parse(lines[^2].Split('.')[0]);
            Assert.Equal($"{number}. a line of the test", lines[^2]);
            // Color.red is written as FF0000FF, that is RGBA hex, inside the color tag.
            Assert.Equal($"<color=#FF0000FF>{number + 1}. a red line of the test</color>", lines[^1]);
            Assert.True(Game.Said("<color=#00FF00FF><b>GameManager - Awake()</b></color>"));
            Assert.Contains("a line of the test", Host.Lines);
        }
        finally
        {
            // The flag and the host are reset even when an assertion fails, so later tests start
            // without the debug log.
            GameConfiguration.Instance.IsDebugLogEnabled = false;
            Host.Reset();
        }
    }

    [Fact]
    public void MenuAnimations_HowToPlayUnfoldsOverTime()
    {
        Game.Start();
        Host.Click("HelpButton");
        Host.Wait(1f);

        Host.Click("HowToPlayButton");
        // The help text is not shown at the click; it unfolds over the following half second.
        Assert.False(Game.Shows("Jump over spikes and enemy balls."));
        Host.Wait(0.5f);

        Assert.True(Game.Shows("Jump over spikes and enemy balls."));
        // After unfolding, the panel's height is 500.
        Assert.Equal(500f, GameObject.Find("HowToPlayPanel").GetComponent<RectTransform>().sizeDelta.y, 1);
    }

    [Fact]
    public void ScreenFit_CameraFollowsAspectAndCanvasesTheCamera()
    {
        Game.Start();
        Game.LoadLevel(1);
        Camera camera = Camera.main;

        // A 1400-pixel-wide target on the 1080 x 1920 screen is 2489 pixels high: half of it at 100 pixels a unit.
        Assert.Equal(2489 / 200f, camera.orthographicSize, 3);
        Assert.Equal(22f + 1.5f, camera.transform.position.y, 3);
        // The HUD canvas renders through the main camera.
        Assert.Same(camera, GameObject.Find("HUD").GetComponent<Canvas>().worldCamera);
        // 1080 by 1920 reduces by their common divisor 120 to 9 by 16.
        Assert.Equal(new Vector2(9, 16), AspectRatio.GetAspectRatio(Screen.width, Screen.height));
    }
}
