/*
 * Drives the running game through the Game and Host helpers and checks its rules with xUnit. Most
 * tests begin with Game.Start, either fresh, from a save directory, or with an ad bit string. They
 * then set level data or session counters directly, and load a level, lose, win, tap, click or
 * wait. Outcomes are judged by visible text and buttons (Shows), by log lines (Said, Count), or by
 * manager and level state. Values set before Game.LoadLevel or Game.Lose decide which locks,
 * prompts and ads that play sees.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths the features rest on.</summary>
public class RuleTests
{
    [Fact]
    public void StartScreen_ShareButtonCountsTheAttemptsOfEveryLevel()
    {
        Game.Start();
        Assert.False(Game.Shows("[button] ShareButton"));
        // Attempts go only on level 10. The button appearing therefore shows that the threshold is
        // compared against attempts summed over all levels, not those of one level.
        Game.LevelData(10).TotalAttempts = Game.GM.ShareFacebookStartScreenThreshold;
        // The restart reads its data from Game.SaveDir, so the attempts must be saved first to
        // count.
        Game.GM.SaveLevelData();

        Game.Start(Game.SaveDir);
        Assert.True(Game.Shows("[button] ShareButton"));
    }

    [Fact]
    public void Score_PrecentageCountsBricksBeforeAndAfterOnARealLevel()
    {
        Game.Start();
        Game.LoadLevel(1);
        List<BrickObject> bricks = UnityEngine.Object.FindObjectOfType<LevelLayout>().BricksList;
        ScoreManager score = ScoreManager.Instance;

        // On level 1 the first brick scores 0 and the brick at index 19 scores 100. A null brick
        // also yields 0 rather than throwing.
        Assert.Equal(0, score.CalculateLevelCompletePrecentage(bricks[0]));
        Assert.Equal(100, score.CalculateLevelCompletePrecentage(bricks[19]));
        Assert.Equal(0, score.CalculateLevelCompletePrecentage(null));
    }

    [Theory]
    [InlineData(24, 0), InlineData(25, 1), InlineData(49, 1), InlineData(50, 2)]
    [InlineData(99, 2), InlineData(100, 3), InlineData(101, 0)]
    public void Stars_LightAt25_50And100(int i_Precentage, int i_Stars)
    {
        // The boundaries are 24→0, 25→1, 49→1, 50→2, 99→2 and 100→3. The value 101 lights no star,
        // so a percentage above 100 is not treated as full. No Game.Start is needed because
        // LevelData is built alone.
        Assert.Equal(i_Stars, new LevelData(1).CalculateStarsNumber(i_Precentage));
    }

    [Fact]
    public void LevelLocks_OpenByAttemptsFullPreviousLevelOrBoughtUnlock()
    {
        Game.Start();
        // Level 3 opens by its own attempts. Level 5 at 100% opens level 6, while level 7 at 99%
        // leaves level 8 shut.
        Game.LevelData(3).TotalAttempts = 1;
        Game.LevelData(5).MaxLevelCompletePrecentage = 100;
        Game.LevelData(7).MaxLevelCompletePrecentage = 99;

        // Level 9 opens only through the bought unlock, with no play on level 8.
        SoomlaManager.Instance.GiveLevelUnlock(9);

        bool[] locked = Enumerable.Range(1, 10).Select(i => Game.LevelData(i).IsLocked).ToArray();
        // Levels 1, 3, 6 and 9 are open, and every other level stays locked.
        Assert.Equal(new[] { false, true, false, true, true, false, true, true, false, true }, locked);
        // The last unlocked level is 9, the bought one, even though it was never reached by play.
        Assert.Equal(9, Game.GM.GetUserLastUnlockedLevelNumber());
    }

    [Fact]
    public void Ads_InterstitialsAt3rd7th10thGameOverAndUnityAdAfter30Attempts()
    {
        Game.Start();
        Game.WaitForAds(() => Game.Said("[AdMob] banner shown"));
        Host.Wait(3f);
        Game.LoadLevel(1);
        List<int> adsAt = new List<int>();
        int unityAdAt = 0;

        for (int gameOver = 1; gameOver <= 20; gameOver++)
        {
            if (gameOver == 11)
            {
                // From the 11th game over the session counts as past 30 attempts, which allows the
                // Unity ad.
                ScoreManager.Instance.SessionTotalAttempts = 30;
            }

            // Comparing the count before and after Lose tells whether this game over showed an
            // interstitial from any network.
            int ads = Game.Count("interstitial shown");
            Game.Lose();
            if (Game.Count("interstitial shown") > ads)
            {
                adsAt.Add(gameOver);
            }

            // The player closes the Audience Network ad of the 10th, and a new one loads at once.
            Assert.True(gameOver != 10 || (Game.Said("[AudienceNetwork] interstitial shown") && AdsManager.Instance.FacebookInterstitial.IsAdAvailable));

            // The zero check keeps the earliest game over at which the Unity ad line appears.
            unityAdAt = unityAdAt == 0 && Game.Said("[UnityAds] ad shown") ? gameOver : unityAdAt;
            Host.Click("RetryButton");
            // The short wait lets the retried level load before the next Lose.
            Host.Wait(0.1f);
        }

        // Interstitials come at 3, 7 and 10, then again at 13 and 17, ten game overs later. Game
        // over 20 shows none, and that is where the Unity ad is first seen.
        Assert.Equal(new[] { 3, 7, 10, 13, 17 }, adsAt);
        Assert.Equal(20, unityAdAt);
    }

    [Fact]
    public void Ads_ServerBitsChooseTheNetworks()
    {
        // Only the outcome of this bit string is checked. The AdMob interstitial is initialized,
        // while the Audience Network and AppLovin interstitials and the Facebook banner stay off.
        Game.Start(null, "00001001");
        Game.WaitForAds(() => Game.Said("[AdMob] banner shown"));
        Host.Wait(5f);

        AdsManager ads = AdsManager.Instance;
        Assert.True(ads.AdMobInterstitial.IsInitiialized);
        Assert.False(ads.FacebookInterstitial.IsInitiialized);
        Assert.False(ads.AppLovinInterstitial.IsAdAvailable);
        Assert.False(ads.FacebookBanner.IsAdAvailable);
    }

    [Fact]
    public void Ads_AnInterstitialTheServerLeftOutIsAskedForAtTheThirdGameOver()
    {
        // The game over where an interstitial is due must still reach the game-over menu with
        // Retry. No exception may be logged for the missing network.
        Game.Start(null, "00000010");
        Game.WaitForAds(() => Game.Said("[AudienceNetwork] banner shown"));
        Game.LoadLevel(1);

        for (int gameOver = 1; gameOver <= 3; gameOver++)
        {
            Game.Lose();
            Assert.True(Game.IsMenu(Game.GUI.MenuItems.GameOver) && Game.Shows("[button] RetryButton"));
            Host.Click("RetryButton");
            Host.Wait(0.1f);
        }

        Assert.False(Game.Said("[Exception]"));
    }

    [Fact]
    public void Purchases_PaidNoAdsStopsAdsAndPaidUnlockOpensTheLevel()
    {
        Game.Start();
        Game.WaitForAds(() => Game.Said("[AdMob] banner shown"));
        Host.Wait(6f);
        // From here the store answers purchases as paid.
        Soomla.Store.SoomlaStore.MarketAnswersPaid = true;

        Host.Click("NoAdsButton");
        // The wait covers the market's answer before the effects are checked.
        Host.Wait(1.1f);
        Assert.True(Game.Said("[Store] market answered: paid: no_ads"));
        Assert.True(Game.Said("[AdMob] banner hidden"));
        Assert.False(SoomlaManager.Instance.AreADsAllowed());
        Assert.True(Game.Shows("[button] NoAdsButton (disabled)"));

        Host.Click("PlayButton");
        Host.Wait(1f);
        Host.Click("Level3/UnlockButton");
        Host.Wait(1.1f);
        Assert.False(Game.LevelData(3).IsLocked);
        Assert.True(Game.Shows("[button] Level3"));

        Host.Click("Level1");
        Host.Wait(0.1f);
        // Three game overs reach the third, which would otherwise show an interstitial.
        for (int i = 0; i < 3; i++)
        {
            Game.Lose();
            Host.Click("RetryButton");
        }

        Assert.False(Game.Said("interstitial shown"));
    }

    [Fact]
    public void Purchases_PaidUnlockAndNoAdsStayAfterRestart()
    {
        Game.Start();
        Game.BuyLevel(3);
        // Paid is switched on only around the no-ads purchase. It is then switched off, so the
        // restart cannot buy it again.
        Soomla.Store.SoomlaStore.MarketAnswersPaid = true;
        SoomlaManager.Instance.BuyRemoveADs();
        Soomla.Store.SoomlaStore.MarketAnswersPaid = false;
        Application.Quit();
        // One step after Quit lets the game run its quit handling before the restart.
        Host.Step();

        Game.Start(Game.SaveDir);

        Assert.True(Game.Said("[Facebook] app activated"));
        Assert.True(Game.Shows("[button] NoAdsButton (disabled)"));
        // Loading level 3 after the restart checks that the bought unlock was kept.
        Game.LoadLevel(3);
    }

    [Fact]
    public void Revive_WithTooFewCoinsOffersThe100PackAndDoesNotRevive()
    {
        Game.Start();
        Game.LoadLevel(1);
        Game.Lose();

        // A fresh game has no coins, so reviving asks to buy a pack instead.
        Host.Click("ReviveButton");

        Assert.True(Game.Shows("Would you like to buy 100 Coins to revive?"));
        // No player exists, so the ball was not revived and the revive menu stays open.
        Assert.Null(Game.Player);
        Assert.True(Game.GUI.MenuItems.Revive.IsOpen);
        Host.Click("Yes");
        Host.Wait(1.1f);
        Assert.True(Game.Said("[Store] purchase asked: coins_pack_100"));
        // Only asking for the pack happened, so the coin total is unchanged.
        Assert.Equal(0, Game.Data.TotalPoints);
    }

    [Fact]
    public void Revive_AfterATapJumpOntoSpikesTheBallGoesOnByItself()
    {
        Game.Start();
        Game.LoadLevel(1);
        PlayerController player = Game.Player;
        // Tapped on the way to brick 7, the ball jumps from it onto the spikes of brick 9.
        Assert.True(Game.PlayUntil(() => player.GetTargetBrick().name == "Brick7", 10f, false));
        // The tap comes while the ball is still heading to Brick7.
        Host.Tap();
        Game.Lose();

        Host.Click("ReviveVideoButton");

        // The revived ball must reach the finish for Win to pass.
        Game.Win();
    }

    [Fact]
    public void Revive_TheCameraFollowsTheBallAgain()
    {
        Game.Start();
        Host.Click("HighScoreButton");
        Host.Wait(0.2f);
        LevelData levelData = Game.GM.CurrentLevelData;
        // Play runs until the score reaches the revive threshold, so a video revive is offered at
        // game over.
        Game.PlayHighScore(() => levelData.CurrentLevelCompletePrecentage >= Game.GM.RevivePlayerScoreValueThreshold);
        Game.Lose();
        int score = levelData.CurrentLevelCompletePrecentage;

        Host.Click("ReviveVideoButton");

        PlayerController player = Game.Player;
        bool isInView = true;
        // Every frame the ball's viewport height must stay between 0 and 1, until the score has
        // grown 25 points past the revive point.
        Assert.True(Game.PlayUntil(() =>
        {
            float y = Camera.main.WorldToViewportPoint(player.transform.position).y;
            isInView &= y >= 0f && y <= 1f;
            return levelData.CurrentLevelCompletePrecentage >= score + 25;
        }));
        Assert.True(isInView);
    }

    [Theory]
    [InlineData(MessageBox.eMessageBoxType.Ok, "Ok")]
    [InlineData(MessageBox.eMessageBoxType.YesNo, "Yes,No")]
    [InlineData(MessageBox.eMessageBoxType.YesWithCoinNo, "YesWithCoin,No")]
    [InlineData(MessageBox.eMessageBoxType.FacebookLogin, "FacebookLogin")]
    [InlineData(MessageBox.eMessageBoxType.RewardVideo, "RewardVideo")]
    public void MessageBox_ShowsTheButtonsOfItsTypeAndTheFirstAnswers(MessageBox.eMessageBoxType i_Type, string i_Buttons)
    {
        Game.Start();
        bool isGood = false;

        // The callback is the first answer. The final 7 is a value that appears only for the coin
        // type.
        MessageBox.Show("Title", "Message", i_Type, () => isGood = true, null, false, null, 7);

        string[] boxButtons = { "Ok", "Yes", "YesWithCoin", "No", "FacebookLogin", "RewardVideo", "Close" };
        // The shown names keep the order of boxButtons, and the first one is the answer that runs
        // the callback.
        string[] shown = boxButtons.Where(b => Game.Shows("[button] " + b)).ToArray();
        Assert.Equal(i_Buttons.Split(','), shown);
        Assert.Equal(i_Type == MessageBox.eMessageBoxType.YesWithCoinNo, Game.Shows("7"));
        // Clicking the first shown button must run the callback and close the box.
        Host.Click(shown[0]);
        Assert.True(isGood);
        Assert.False(Game.Shows("Message"));
    }

    [Fact]
    public void MessageBox_StackedBoxesCloseTopFirst()
    {
        Game.Start();
        Host.Click("RateUsButton");
        // Escape opens the quit box above the box opened by Rate us.
        Host.PressKey(KeyCode.Escape);

        Transform gui = GameObject.Find("GUI").transform;
        int[] orders = Enumerable.Range(0, gui.childCount).Select(i => gui.GetChild(i)).Where(t => t.name == "MessageBox(Clone)")
            .Select(t => t.GetComponent<Canvas>().sortingOrder).ToArray();
        Assert.Equal(2, orders.Length);
        // The later child of GUI has the higher sorting order, so it is drawn on top.
        Assert.True(orders[1] > orders[0]);

        // The first No closes the top box, the quit question, and leaves the one below.
        Host.Click("No");
        Assert.False(Game.Shows("Do you want to quit the game?"));
        Assert.True(Game.Shows("Do you want more levels?"));
        Host.Click("No");
        Assert.False(Game.Shows("Do you want more levels?"));
        // Declining the quit keeps the application running.
        Assert.False(Host.HasQuit);
    }

    [Fact]
    public void Save_DamagedFileGivesFreshDataWithoutACrash()
    {
        // A temporary directory keeps the damaged file away from the shared save directory.
        string dir = Directory.CreateTempSubdirectory("jumpy-test").FullName;
        File.WriteAllText(Path.Combine(dir, "SavedGameData.gd"), "not a saved game");

        Game.Start(dir);

        Assert.False(Game.Said("[Exception]"));
        // The damaged file gives fresh data: a new hash, zero attempts, a high score entry and
        // zero coins.
        Assert.NotNull(Game.Data.UserUniqueHash);
        Assert.Equal(0, Game.LevelData(1).TotalAttempts);
        Assert.NotNull(Game.LevelData(Constants.HighScoreLevelID));
        Assert.True(Game.Shows("Coins: 0"));
        string hash = Game.Data.UserUniqueHash;
        Game.GM.SaveLevelData();
        Game.Start(dir);
        // The hash surviving a save and restart shows the fresh data replaced the damaged file.
        Assert.Equal(hash, Game.Data.UserUniqueHash);
    }

    [Fact]
    public void BrickPath_AnItemMovedToAnotherBrickLeavesTheOldOne()
    {
        Game.Start();
        Game.LoadLevel(1);
        List<BrickObject> bricks = UnityEngine.Object.FindObjectOfType<LevelLayout>().BricksList;
        Collectible star = bricks[1].CollectiblesList[0].GetComponent<Collectible>();

        // Moving the star must clear brick 1, add the star to brick 4, reparent it there and place
        // it on that brick's top center.
        bricks[4].AddGameItem(star);

        Assert.True(bricks[1].IsItemFree());
        Assert.Contains(star.gameObject, bricks[4].CollectiblesList);
        Assert.Same(bricks[4].transform, star.transform.parent);
        Assert.Equal(bricks[4].TopCenter, star.transform.position);
    }

    [Fact]
    public void Player_LandsOnEachBrickInTurnOnItsTop()
    {
        Game.Start();
        Game.LoadLevel(1);
        PlayerController player = Game.Player;
        List<string> landed = new List<string>();
        JumpyEvents.OnLandedOnBrick += b =>
        {
            // Each landing must leave the ball exactly 0.5 above the brick's top center.
            Assert.Equal(b.TopCenter + new Vector3(0, 0.5f, 0), player.transform.position);
            landed.Add(b.name);
        };

        // Without a tap, the first three landings are Brick2, Brick3 and Brick4, in order.
        Assert.True(Game.PlayUntil(() => landed.Count == 3, 5f, false));

        Assert.Equal(new[] { "Brick2", "Brick3", "Brick4" }, landed);
    }

    [Fact]
    public void Player_FallsThroughAFadedBrickAndTheGameIsOver()
    {
        Game.Start();
        Game.BuyLevel(8);
        Game.LoadLevel(8);
        bool isFallen = false;
        float lowest = float.MaxValue;

        // The brick fades in and out at a random pace; the ball reaches it 0.8 s in, while it is still
        // faded on about every second load.
        for (int run = 0; !isFallen; run++)
        {
            Assert.True(run < 15, "the ball never met the brick faded");
            PlayerController player = Game.Player;
            Host.Tap();
            Game.PlayUntil(() =>
            {
                isFallen |= player.IsFalling;
                lowest = Mathf.Min(lowest, player.transform.position.y);
                // TotalAttempts grows once per game over. Exceeding the run index therefore marks
                // the end of this run, given that level 8 starts with none.
                return Game.GM.CurrentLevelData.TotalAttempts > run;
            }, 20f, false);
            Host.Wait(0.1f);
            if (!isFallen)
            {
                Host.Click("RetryButton");
                Host.Wait(0.1f);
            }
        }

        Assert.True(Game.IsMenu(Game.GUI.MenuItems.GameOver));
        // Integer division gives 300 / 47 = 6.
        Assert.Equal(3 * 100 / 47, Game.LevelData(8).CurrentLevelCompletePrecentage);
        // The ball must drop more than 3 units below the fading brick, so it fell through and did
        // not stop on it.
        Assert.True(lowest < UnityEngine.Object.FindObjectOfType<FadingBrick>().transform.position.y - 3);
    }

    [Fact]
    public void Player_EnemyBallExplodesTheBall()
    {
        Game.Start();
        Game.BuyLevel(9);
        Game.LoadLevel(9);
        PlayerController player = Game.Player;

        Assert.True(Game.PlayToEnd(true));

        Assert.True(Game.IsMenu(Game.GUI.MenuItems.GameOver));
        // Integer division gives 1000 / 51 = 19.
        Assert.Equal(10 * 100 / 51, Game.LevelData(9).MaxLevelCompletePrecentage);
        // After the explosion the enemy is no longer among the target brick's obstacles.
        Assert.Empty(player.GetTargetBrick().ObstaclesList);
    }

    [Fact]
    public void HighScore_TutorialStopsTimeAndPlatformsAreRecycledAndFilled()
    {
        Game.Start();
        Host.Click("HighScoreButton");
        Host.Wait(0.2f);

        // The tutorial pauses the game by setting the time scale to 0.
        Assert.True(Game.PlayUntil(() => Time.timeScale == 0, 10f, false));
        Vector3 position = Game.Player.transform.position;
        Host.Wait(1f);
        // While paused, the ball does not move during a one-second wait.
        Assert.Equal(position, Game.Player.transform.position);
        Assert.True(Game.Shows("Tap to jump over the spikes!"));
        Host.Tap();
        // The tap both answers the tutorial and restores normal time.
        Assert.Equal(1f, Time.timeScale);

        List<int> added = new List<int>();
        PlatformsManager platforms = null;
        Platform first = null;
        float top = 0;
        // The setup callback subscribes and records the first platform and the top platform's
        // height. Play then stops after two new platforms are added.
        Game.PlayHighScore(() => added.Count >= 2, () =>
        {
            added.Clear();
            JumpyEvents.OnNewPlatformAdded += (p, n) => added.Add(n);
            platforms = UnityEngine.Object.FindObjectOfType<PlatformsManager>();
            first = platforms.PlatformsList[0];
            top = platforms.PlatformsList[3].transform.position.y;
        });

        // The new platforms are reported as numbers 4 and 5.
        Assert.Equal(new[] { 4, 5 }, added);
        Assert.Same(first, platforms.PlatformsList[2]);
        // The first platform is reused at index 2, placed 3.5 above the earlier top platform.
        Assert.Equal(top + 3.5f, first.transform.position.y, 3);
        BrickObject last = platforms.PlatformsList[3].BricksList[6];
        Assert.Same(last, UnityEngine.Object.FindObjectOfType<LevelLayout>().LastBrick);
        // The last brick of the top platform is the layout's last brick, and its Next points to
        // itself.
        Assert.Same(last, last.Next);
        // The reused platform is filled with obstacles again.
        Assert.Contains(first.BricksList, b => b.ObstaclesList.Count > 0);
    }

    [Theory]
    [InlineData(0, 34, "Would you like to invite your friends to play Jumpy?")]
    [InlineData(0, 39, "Would you like to like our Facebook page?")]
    [InlineData(19, 0, "Stuck here? Would you like to unlock level 2?")]
    [InlineData(20, 30, null)]
    public void Prompts_OpenAtTheirThresholds(int i_LevelAttempts, int i_SessionAttempts, string i_Prompt)
    {
        Game.Start();
        // A threshold of 101 is above any percentage, so the revive prompt never opens and cannot
        // hide the prompt under test.
        Game.GM.RevivePlayerScoreValueThreshold = 101;
        Game.LevelData(1).TotalAttempts = i_LevelAttempts;
        ScoreManager.Instance.SessionTotalAttempts = i_SessionAttempts;
        Game.LoadLevel(1);

        Game.Lose();

        // Session attempts of 34 bring the invite prompt and 39 the page prompt. Level attempts of
        // 19 bring the unlock offer, while 20 level and 30 session attempts bring none.
        Assert.Equal(i_Prompt != null, Game.Shows("[button] Yes"));
        Assert.True(i_Prompt == null || Game.Shows(i_Prompt));
    }

    [Theory]
    [InlineData(3, 6), InlineData(4, 6), InlineData(5, 6), InlineData(6, 5), InlineData(7, 6)]
    public void Items_ActOnTheBallAsTheirClassesSay(int i_Level, int i_Brick)
    {
        Game.Start();
        Game.BuyLevel(i_Level);
        Game.LoadLevel(i_Level);
        PlayerController player = Game.Player;
        // Only some levels have a HiddenStar, so it may be null. If it exists, it must start
        // hidden.
        Collectible hidden = GameObject.Find("HiddenStar")?.GetComponent<Collectible>();
        Collectible bomb = UnityEngine.Object.FindObjectOfType<Bomb>();
        Assert.True(hidden == null || !hidden.IsVisible);

        Assert.True(Game.PlayUntil(() => player.GetTargetBrick().name == "Brick" + i_Brick));

        // On reaching the brick, each level's item has acted. Level 3 sets jump length 3, level 4
        // turns the climb down, level 5 rotates the camera 180°, level 6 reveals the star and
        // level 7 hides the bomb.
        switch (i_Level)
        {
            case 3:
                Assert.Equal(3, player.JumpLengthManual);
                break;
            case 4:
                Assert.Equal(Enums.ClimbDirectionEnum.Down, player.ClimbDirection);
                break;
            case 5:
                Assert.Equal(180f, Camera.main.transform.eulerAngles.z, 1);
                break;
            case 6:
                Assert.True(hidden.IsVisible);
                break;
            case 7:
                Assert.False(bomb.IsVisible);
                break;
        }
    }

    [Fact]
    public void ChangeDirection_TheCameraFollowsTheBallUpThenDownToTheFinish()
    {
        Game.Start();
        Game.BuyLevel(4);
        Game.LoadLevel(4);
        PlayerController player = Game.Player;
        Transform camera = Camera.main.transform;
        float atPickup = 0f;
        bool isInView = true;

        Assert.True(Game.PlayUntil(() =>
        {
            float y = Camera.main.WorldToViewportPoint(player.transform.position).y;
            isInView &= y >= 0f && y <= 1f;
            // The camera height is recorded on every frame that still climbs Up. The last value is
            // therefore the height at the turn.
            atPickup = player.ClimbDirection == Enums.ClimbDirectionEnum.Up ? camera.position.y : atPickup;
            return Game.IsMenu(Game.GUI.MenuItems.GameWon);
        }));

        Assert.True(isInView);
        // By the finish the camera must have followed the ball more than 0.4 below that height.
        Assert.True(camera.position.y < atPickup - 0.4f, camera.position.y + " after " + atPickup);
    }

    [Fact]
    public void Win_AfterTheLastLevelNextOpensTheLevelSelection()
    {
        Game.Start();
        Game.BuyLevel(10);
        Game.LoadLevel(10);

        Game.Win();
        Host.Click("NextButton");
        Host.Wait(1f);

        Assert.True(Game.IsMenu(Game.GUI.Screens.LevelSelection));
        // Next after level 10 does not move on, so the current level stays 10.
        Assert.Equal(10, Game.GM.CurrentLevelID);
    }

    [Theory]
    [InlineData(0.6f, 23f), InlineData(0.75f, 20.5f), InlineData(1f, 22f)]
    public void ScreenFit_CameraHeightFollowsTheAspect(float i_Aspect, float i_Y)
    {
        Game.Start();
        Game.LoadLevel(1);
        Camera camera = Camera.main;

        camera.aspect = i_Aspect;
        // The camera height is recomputed after the aspect is changed.
        camera.GetComponent<CameraResolutionAutoDetect>().setCameraAspectRatio();

        // An aspect of 0.6 gives 23, 0.75 gives 20.5 and 1 gives 22, so the height does not change
        // steadily with the aspect.
        Assert.Equal(i_Y, camera.transform.position.y, 3);
    }
}
