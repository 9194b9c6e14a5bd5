using System.Collections.Generic;
using Gamestrap;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The playable scenes: levels 1-10 and the endless high score level.
/// </summary>
public static partial class GameScenes
{
    private const float k_FirstBrickX = -5f;
    private const float k_FirstBrickY = 14f;
    private const float k_BrickStepY = 0.5f;
    private const int k_FirstSpikeBrick = 9;
    private const int k_ChangeDirectionBrick = 3;
    private const int k_HighScorePlatforms = 4;
    private const int k_HighScorePlatformBricks = 7;
    private const float k_BallScale = 1f;
    private const float k_EnemyBallScale = 0.8f;

    #region Levels
    /// <summary>
    /// Level n: a zigzag path of 16 + 4n bricks climbing from (-5, 14), a star on brick 2, the
    /// level's special item on bricks 3-5 (level 9: an enemy ball over brick 11), spikes from
    /// brick 9 on and the finish on the last brick (bricks are numbered from 1 in path order).
    /// Level 4's path heads down after its ChangeDirection item, to end at height 14.
    /// </summary>
    private static void buildLevel(int i_LevelId)
    {
        GameObject levelInit = newRoot("LevelInit");
        levelInit.AddComponent<LevelInit>();
        GameObject events = newRoot("JumpyEvents");
        events.AddComponent<JumpyEvents>();
        GameObject cameraRoot = buildLevelCamera(true);

        GameObject layoutRoot = newRoot("LevelLayout");
        layoutRoot.tag = "LevelLayout";
        LevelLayout layout = layoutRoot.AddComponent<LevelLayout>();
        int bricksCount = 16 + 4 * i_LevelId;
        int topBrick = i_LevelId == 4 ? k_ChangeDirectionBrick : bricksCount;
        List<BrickObject> bricks = buildLevelPath(layoutRoot.transform, bricksCount, topBrick);
        fillLayout(layout, bricks);
        for (int i = 0; i < bricks.Count; i++)
        {
            // The same formula the player's progress uses, so a reached percentage finds its brick.
            int precentage = ScoreManager.Instance.CalculateLevelCompletePrecentage(bricks[i]);
            layout.BricksListPrecentageDictionary[precentage.ToString()] = bricks[i];
        }

        layout.BricksDictionaryCount = layout.BricksListPrecentageDictionary.values.Count;

        List<Collider> enemyBalls = new List<Collider>();
        GameObject enemyBall = placeLevelItems(i_LevelId, bricks, enemyBalls);
        GameObject player = buildPlayer(bricks[0], enemyBalls);
        GameObject curtain = buildCurtain(i_LevelId);

        levelInit.SetActive(true);
        events.SetActive(true);
        cameraRoot.SetActive(true);
        layoutRoot.SetActive(true);
        player.SetActive(true);
        if (enemyBall != null)
        {
            enemyBall.SetActive(true);
        }

        curtain.SetActive(true);
    }

    /// <summary>
    /// The level's bricks under Platform children of the layout: platforms of 6-8 bricks, each
    /// brick one unit across and half a unit above the last (below, after brick i_TopBrick),
    /// every platform turning back. The lowest brick is at k_FirstBrickY.
    /// </summary>
    private static List<BrickObject> buildLevelPath(Transform i_Layout, int i_BricksCount, int i_TopBrick)
    {
        List<BrickObject> bricks = new List<BrickObject>();
        int platformsCount = (i_BricksCount + 7) / 8;
        float x = k_FirstBrickX;
        float y = k_FirstBrickY + Mathf.Max(0, i_BricksCount + 1 - 2 * i_TopBrick) * k_BrickStepY;
        int direction = 1;
        for (int p = 0; p < platformsCount; p++)
        {
            // The longer platforms come first, so the path stays within x -6..6.
            int length = i_BricksCount / platformsCount + (p < i_BricksCount % platformsCount ? 1 : 0);
            GameObject platformObject = newObject("Platform" + (p + 1), i_Layout);
            Platform platform = platformObject.AddComponent<Platform>();
            for (int b = 0; b < length; b++)
            {
                // A new platform's first brick is already one step back in its own direction.
                if (bricks.Count > 0)
                {
                    x += direction;
                    y += bricks.Count < i_TopBrick ? k_BrickStepY : -k_BrickStepY;
                }

                BrickObject brick = newBrick("Brick" + (bricks.Count + 1), platformObject.transform, new Vector3(x, y, 0f));
                platform.BricksList.Add(brick);
                bricks.Add(brick);
            }

            direction = -direction;
        }

        linkBricks(bricks);
        return bricks;
    }

    /// <summary>
    /// A brick: BrickObject, Collider and the side's MeshRenderer, with a child "Top"
    /// holding the top's MeshRenderer (PlatformsManager colours them).
    /// </summary>
    private static BrickObject newBrick(string i_Name, Transform i_Parent, Vector3 i_LocalPosition)
    {
        GameObject brickObject = newObject(i_Name, i_Parent);
        brickObject.transform.localPosition = i_LocalPosition;
        BrickObject brick = brickObject.AddComponent<BrickObject>();
        brickObject.AddComponent<Collider>();
        brickObject.AddComponent<MeshRenderer>();
        GameObject top = newObject("Top", brickObject.transform);
        top.transform.localPosition = new Vector3(0f, 0.5f, 0f);
        top.transform.localScale = new Vector3(1f, 0.05f, 1f);
        top.AddComponent<MeshRenderer>();
        return brick;
    }

    /// <summary>
    /// Links the bricks in path order; the first brick's Prev and the last brick's Next are the
    /// brick itself.
    /// </summary>
    private static void linkBricks(List<BrickObject> i_Bricks)
    {
        for (int i = 0; i < i_Bricks.Count; i++)
        {
            i_Bricks[i].Prev = i > 0 ? i_Bricks[i - 1] : i_Bricks[i];
            i_Bricks[i].Next = i < i_Bricks.Count - 1 ? i_Bricks[i + 1] : i_Bricks[i];
        }
    }

    private static void fillLayout(LevelLayout i_Layout, List<BrickObject> i_Bricks)
    {
        i_Layout.FirstBrick = i_Bricks[0];
        i_Layout.LastBrick = i_Bricks[i_Bricks.Count - 1];
        i_Layout.BricksList = new List<BrickObject>(i_Bricks);
        i_Layout.BricksListCount = i_Bricks.Count;
        i_Layout.BricksListPrecentageDictionary = new BrickObjectDictionary();
        i_Layout.BricksListPrecentageDictionary.values = new List<BrickObjectKvp>();
    }

    /// <summary>
    /// Puts the level's items on its bricks (numbered from 1): a star on brick 2, the level's
    /// special item, spikes from brick 9 on and the finish on the last brick. Returns level 9's
    /// enemy ball (added to i_EnemyBalls), or null.
    /// </summary>
    private static GameObject placeLevelItems(int i_LevelId, List<BrickObject> i_Bricks, List<Collider> i_EnemyBalls)
    {
        Transform parent = i_Bricks[0].transform;
        GameObject enemyBall = null;
        addItem(i_Bricks, 2, newCollectible<Star>("Star", parent, new Color(1f, 0.85f, 0.1f)));

        switch (i_LevelId)
        {
            case 2:
                addItem(i_Bricks, 3, newCollectible<SpeedPowerUp>("SpeedPowerUp", parent, Color.red));
                addItem(i_Bricks, 5, newCollectible<NormalSpeedPowerUp>("NormalSpeedPowerUp", parent, Color.green));
                break;
            case 3:
                addItem(i_Bricks, 3, newCollectible<ChangeJumpHeight>("ChangeJumpHeight", parent, Color.cyan));
                break;
            case 4:
                addItem(i_Bricks, k_ChangeDirectionBrick, newCollectible<ChangeDirection>("ChangeDirection", parent, Color.magenta));
                break;
            case 5:
                addItem(i_Bricks, 3, newCollectible<Camera180>("Camera180", parent, Color.blue));
                break;
            case 6:
                // The trigger reveals a star hidden further along.
                Star hiddenStar = newCollectible<Star>("HiddenStar", parent, new Color(1f, 0.85f, 0.1f));
                addItem(i_Bricks, 5, hiddenStar);
                TriggerCollectible trigger = newCollectible<TriggerCollectible>("TriggerCollectible", parent, Color.white);
                trigger.GetComponent<CollisionHandler>().CollectibleToActivate = new Collectible[] { hiddenStar };
                addItem(i_Bricks, 3, trigger);
                break;
            case 7:
                addItem(i_Bricks, 4, newCollectible<Bomb>("Bomb", parent, Color.black));
                break;
            case 8:
                FadingBrick fadingBrick = i_Bricks[3].gameObject.AddComponent<FadingBrick>();
                fadingBrick.TargetBrick = i_Bricks[3];
                break;
            case 9:
                enemyBall = buildEnemyBall(i_Bricks[10]);
                i_EnemyBalls.Add(enemyBall.GetComponent<Collider>());
                break;
        }

        // Spikes: from brick 9 on, at least three free bricks before each, more often in later
        // levels, none on the last three bricks.
        int spikesGap = i_LevelId <= 3 ? 7 : (i_LevelId <= 7 ? 6 : 5);
        for (int brickNumber = k_FirstSpikeBrick; brickNumber <= i_Bricks.Count - 3; brickNumber += spikesGap)
        {
            addItem(i_Bricks, brickNumber, newSpikes(parent, i_LevelId == 10));
        }

        Collectible finish = newCollectible<Collectible>("Finish", parent, Color.white);
        finish.gameObject.AddComponent<LevelComplete>();
        addItem(i_Bricks, i_Bricks.Count, finish);
        return enemyBall;
    }

    private static void addItem(List<BrickObject> i_Bricks, int i_BrickNumber, GameItem i_Item)
    {
        i_Bricks[i_BrickNumber - 1].AddGameItem(i_Item);
    }

    /// <summary>
    /// Level 9's enemy ball: it bounces up and down across the path over the given brick.
    /// </summary>
    private static GameObject buildEnemyBall(BrickObject i_Brick)
    {
        GameObject ball = newRoot("EnemyBall");
        Vector3 top = i_Brick.TopCenter;
        ball.transform.position = new Vector3(top.x, top.y + 4f, top.z);
        ball.transform.localScale = new Vector3(k_EnemyBallScale, k_EnemyBallScale, k_EnemyBallScale);
        ball.layer = LayerMask.NameToLayer("Enemy");
        ball.AddComponent<Collider>();
        ball.AddComponent<MeshRenderer>().material.color = Color.black;
        Bounciness bounciness = ball.AddComponent<Bounciness>();
        bounciness.From = top.y + 4f;
        bounciness.To = top.y + 0.4f;
        bounciness.Duartion = 1f;
        bounciness.Ease = DG.Tweening.Ease.InOutSine;
        return ball;
    }

    /// <summary>
    /// The opening curtain: two panels and the level's name, shown on a level's first load.
    /// </summary>
    private static GameObject buildCurtain(int i_LevelId)
    {
        GameObject curtain = newUiRoot("Curtain");
        curtain.AddComponent<Canvas>().sortingOrder = 500;
        PanelsAnimation panels = curtain.AddComponent<PanelsAnimation>();
        panels.LeftPanel = newImage("LeftPanel", curtain.transform, -270, 0).gameObject;
        panels.RightPanel = newImage("RightPanel", curtain.transform, 270, 0).gameObject;
        Image textContainer = newImage("TextContainer", curtain.transform, 0, 0);
        ShadowEffect shadow = textContainer.gameObject.AddComponent<ShadowEffect>();
        shadow.effectColor = new Color(0f, 0f, 0f, 0.5f);
        shadow.effectDistance = new Vector2(4f, -4f);
        newText("Text", textContainer.transform, 0, 0, "Level " + i_LevelId);
        panels.TextContainer = textContainer.gameObject;

        panels.LeftPanel.SetActive(false);
        panels.RightPanel.SetActive(false);
        panels.TextContainer.SetActive(false);
        return curtain;
    }
    #endregion

    #region High score level
    /// <summary>
    /// The endless level: four platforms of seven bricks stacked in a zigzag (even platforms run
    /// left to right, odd ones right to left, each one step above the last), which
    /// PlatformsManager recycles and WorldGenerator fills from its item pools by stage.
    /// </summary>
    private static void buildHighScore()
    {
        GameObject levelInit = newRoot("LevelInit");
        levelInit.AddComponent<LevelInit>();
        GameObject events = newRoot("JumpyEvents");
        events.AddComponent<JumpyEvents>();
        GameObject cameraRoot = buildLevelCamera(false);

        GameObject managerRoot = newRoot("PlatformsManager");
        PlatformsManager platformsManager = managerRoot.AddComponent<PlatformsManager>();
        platformsManager.PlatformsList = new List<Platform>();
        // The ball starts on a brick of its own, below the first platform, so the generator never
        // puts an item under it.
        List<BrickObject> bricks = new List<BrickObject>();
        bricks.Add(newBrick("StartBrick", managerRoot.transform, new Vector3(-4f, k_FirstBrickY - k_BrickStepY, 0f)));
        float platformHeight = k_HighScorePlatformBricks * k_BrickStepY;
        for (int p = 0; p < k_HighScorePlatforms; p++)
        {
            GameObject platformObject = newObject("Platform" + (p + 1), managerRoot.transform);
            platformObject.transform.localPosition = new Vector3(0f, k_FirstBrickY + p * platformHeight, 0f);
            Platform platform = platformObject.AddComponent<Platform>();
            for (int b = 0; b < k_HighScorePlatformBricks; b++)
            {
                float x = p % 2 == 0 ? -3 + b : 2 - b;
                BrickObject brick = newBrick("Brick" + (b + 1), platformObject.transform, new Vector3(x, b * k_BrickStepY, 0f));
                platform.BricksList.Add(brick);
                bricks.Add(brick);
            }

            platformsManager.PlatformsList.Add(platform);
        }

        linkBricks(bricks);

        WorldGenerator generator = managerRoot.AddComponent<WorldGenerator>();
        generator.PlatformsManager = platformsManager;
        // No stage offers ChangeDirection: heading down needs a path down, and PlatformsManager
        // recycles the platforms only upward.
        generator.LevelMapList = new List<LevelMap>
        {
            newLevelMap(0, 3, 1, eObstaclesType.Spikes, 0, new Color(0.6f, 0.95f, 0.85f), new Color(0.25f, 0.65f, 0.55f)),
            newLevelMap(4, 9, 2, eObstaclesType.Spikes | eObstaclesType.SpikesUpDown,
                eCollectiblesType.SpeedUp | eCollectiblesType.SpeedNormal | eCollectiblesType.X2Jump | eCollectiblesType.NormalJump,
                new Color(0.98f, 0.8f, 0.4f), new Color(0.75f, 0.45f, 0.15f)),
            newLevelMap(10, 1000, 3, eObstaclesType.Spikes | eObstaclesType.SpikesUpDown,
                eCollectiblesType.SpeedUp | eCollectiblesType.SpeedNormal | eCollectiblesType.X2Jump | eCollectiblesType.NormalJump
                | eCollectiblesType.Camera180,
                new Color(0.85f, 0.7f, 0.98f), new Color(0.45f, 0.25f, 0.7f))
        };

        // The pools wait at x = -20 on the Hidden layer until the generator places them.
        GameObject poolsRoot = newRoot("Pools");
        poolsRoot.transform.position = new Vector3(-20f, 0f, 0f);
        poolsRoot.layer = LayerMask.NameToLayer("Hidden");
        Transform pools = poolsRoot.transform;
        generator.CoinsPool = new List<Coin>();
        generator.SpikesPool = new List<Obstacle>();
        generator.SpikesUpDownPool = new List<Obstacle>();
        generator.SpeedUpPool = new List<SpeedPowerUp>();
        generator.SpeedNormalPool = new List<NormalSpeedPowerUp>();
        generator.X2JumpPool = new List<ChangeJumpHeight>();
        generator.NormalJumppPool = new List<ChangeJumpHeight>();
        generator.Camera180Pool = new List<Camera180>();
        for (int i = 0; i < 6; i++)
        {
            generator.CoinsPool.Add(newCoin(pools));
            generator.SpikesPool.Add(newSpikes(pools, false));
        }

        for (int i = 0; i < 3; i++)
        {
            generator.SpikesUpDownPool.Add(newSpikes(pools, true));
        }

        for (int i = 0; i < 2; i++)
        {
            generator.SpeedUpPool.Add(newCollectible<SpeedPowerUp>("SpeedPowerUp", pools, Color.red));
            generator.SpeedNormalPool.Add(newCollectible<NormalSpeedPowerUp>("NormalSpeedPowerUp", pools, Color.green));
            generator.X2JumpPool.Add(newCollectible<ChangeJumpHeight>("X2Jump", pools, Color.cyan));
            ChangeJumpHeight normalJump = newCollectible<ChangeJumpHeight>("NormalJump", pools, Color.gray);
            normalJump.JumpLengthManual = 2;
            generator.NormalJumppPool.Add(normalJump);
            generator.Camera180Pool.Add(newCollectible<Camera180>("Camera180", pools, Color.blue));
        }

        for (int i = 0; i < pools.childCount; i++)
        {
            pools.GetChild(i).gameObject.SetLayerRecursively("Hidden");
        }

        // The tutorial hint starts on the first brick the ball jumps to, so no spike lands there
        // before the player can tap; the generator moves it before the first obstacle.
        generator.Tutorial = newTutorial(pools);
        bricks[1].AddGameItem(generator.Tutorial);

        GameObject layoutRoot = newRoot("LevelLayout");
        layoutRoot.tag = "LevelLayout";
        LevelLayout layout = layoutRoot.AddComponent<LevelLayout>();
        fillLayout(layout, bricks);

        GameObject player = buildPlayer(bricks[0], new List<Collider>());

        levelInit.SetActive(true);
        events.SetActive(true);
        cameraRoot.SetActive(true);
        layoutRoot.SetActive(true);
        poolsRoot.SetActive(true);
        managerRoot.SetActive(true);
        player.SetActive(true);
    }

    private static LevelMap newLevelMap(int i_From, int i_To, int i_CoinValue, eObstaclesType i_Obstacles, eCollectiblesType i_Collectibles, Color i_TopColor, Color i_SideColor)
    {
        LevelMap levelMap = new LevelMap();
        levelMap.PlatformsRange = new Vector2(i_From, i_To);
        levelMap.CoinValue = i_CoinValue;
        levelMap.ObstacleTypes = i_Obstacles;
        levelMap.CollectibleTypes = i_Collectibles;
        levelMap.BricksColor = new BrickColor();
        levelMap.BricksColor.TopColor = i_TopColor;
        levelMap.BricksColor.SideColor = i_SideColor;
        return levelMap;
    }

    /// <summary>
    /// A coin with its value label, which shows "+value" when it is picked up.
    /// </summary>
    private static Coin newCoin(Transform i_Parent)
    {
        Coin coin = newCollectible<Coin>("Coin", i_Parent, new Color(1f, 0.8f, 0.1f));
        GameObject label = newObject("ValueLabel", coin.transform);
        label.transform.localPosition = new Vector3(0f, 1.5f, 0f);
        coin.TextMeshes = new TextMesh[] { label.AddComponent<TextMesh>() };
        coin.TextMeshes[0].text = string.Empty;
        GameObjectExtended labelEntry = new GameObjectExtended();
        labelEntry.GameObject = label;
        coin.GetComponent<LabelsHandler>().GameObjects = new GameObjectExtended[] { labelEntry };
        return coin;
    }

    /// <summary>
    /// The tutorial hint: when the ball reaches it on one of the first two attempts, it shows a
    /// tapping finger and stops time until a tap.
    /// </summary>
    private static TutorialCollectible newTutorial(Transform i_Parent)
    {
        TutorialCollectible tutorial = newCollectible<TutorialCollectible>("Tutorial", i_Parent, Color.white);
        GameObject container = newUi("TutorialContainer", tutorial.transform, 0, 0);
        container.AddComponent<Canvas>().sortingOrder = 600;
        newText("Text", container.transform, 0, 300, "Tap to jump over the spikes!");
        Image finger = newImage("Finger", container.transform, 0, -100);
        TouchFingerTween fingerTween = finger.gameObject.AddComponent<TouchFingerTween>();
        fingerTween.Image = finger;
        fingerTween.TouchImaged = newBlankSprite("TouchImaged");
        fingerTween.TouchedImaged = newBlankSprite("TouchedImaged");
        finger.sprite = fingerTween.TouchImaged;
        fingerTween.ColorToTween = new Color(1f, 1f, 1f, 0.6f);
        container.SetActive(false);
        tutorial.TutorialContainer = container;
        tutorial.TouchFingerTween = fingerTween;
        return tutorial;
    }
    #endregion

    #region Shared parts
    /// <summary>
    /// The level's "Main Camera": orthographic, size 10.4 at (0, 22, -10), fitted to the screen by
    /// CameraResolutionAutoDetect and following the ball with CameraController.
    /// </summary>
    private static GameObject buildLevelCamera(bool i_ClampToLevelTop)
    {
        GameObject cameraRoot = newRoot("Main Camera");
        cameraRoot.tag = "MainCamera";
        cameraRoot.transform.position = new Vector3(0f, 22f, -10f);
        Camera camera = cameraRoot.AddComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = 10.4f;
        cameraRoot.AddComponent<CameraResolutionAutoDetect>();
        CameraController controller = cameraRoot.AddComponent<CameraController>();
        // The endless level has no top to stop at.
        controller.ShouldClampMaxCameraPosition = i_ClampToLevelTop;
        return cameraRoot;
    }

    /// <summary>
    /// The ball, tagged Player, standing on the first brick.
    /// </summary>
    private static GameObject buildPlayer(BrickObject i_FirstBrick, List<Collider> i_EnemyBalls)
    {
        GameObject player = newRoot("Player");
        player.tag = "Player";
        player.transform.position = i_FirstBrick.TopCenter + new Vector3(0f, k_BallScale / 2f, 0f);
        player.transform.localScale = new Vector3(k_BallScale, k_BallScale, k_BallScale);
        player.AddComponent<Collider>();
        player.AddComponent<MeshRenderer>().material.color = Color.red;
        player.AddComponent<PlayerController>();
        player.AddComponent<CollisionManager>().EnemyBalls = i_EnemyBalls.ToArray();
        GameObject explosion = newObject("Explosion", player.transform);
        explosion.SetActive(false);
        player.AddComponent<DestroyByEnemy>().ExplosionParticle = explosion;
        player.AddComponent<RotateOverTime>();
        return player;
    }

    /// <summary>
    /// A collectible item: Collider, CollisionHandler and LabelsHandler (empty), and its visual
    /// child "Model" as its only part.
    /// </summary>
    private static T newCollectible<T>(string i_Name, Transform i_Parent, Color i_Color) where T : Collectible
    {
        GameObject item = newObject(i_Name, i_Parent);
        Collider collider = item.AddComponent<Collider>();
        collider.isTrigger = true;
        collider.center = new Vector3(0f, 0.5f, 0f);
        collider.size = new Vector3(0.8f, 1f, 0.8f);
        CollisionHandler handler = item.AddComponent<CollisionHandler>();
        handler.CollectibleToActivate = new Collectible[0];
        handler.GameObjectToHide = new GameObject[0];
        T collectible = item.AddComponent<T>();
        LabelsHandler labels = item.GetComponent<LabelsHandler>();
        labels.GameObjects = new GameObjectExtended[0];
        collectible.Parts = new GameObject[] { newModel(item.transform, new Vector3(0f, 0.5f, 0f), new Vector3(0.5f, 0.5f, 0.5f), i_Color) };
        item.SetLayerRecursively("Collectible");
        return collectible;
    }

    /// <summary>
    /// Spikes: an Obstacle whose collider covers the lower half unit above the brick; the
    /// up-and-down kind sinks below the top and rises again.
    /// </summary>
    private static Obstacle newSpikes(Transform i_Parent, bool i_IsUpDown)
    {
        GameObject spikes = newObject(i_IsUpDown ? "SpikesUpDown" : "Spikes", i_Parent);
        Collider collider = spikes.AddComponent<Collider>();
        collider.isTrigger = true;
        collider.center = new Vector3(0f, 0.25f, 0f);
        collider.size = new Vector3(0.8f, 0.5f, 0.8f);
        Obstacle obstacle = spikes.AddComponent<Obstacle>();
        newModel(spikes.transform, new Vector3(0f, 0.25f, 0f), new Vector3(0.8f, 0.5f, 0.8f), new Color(0.75f, 0.75f, 0.8f));
        if (i_IsUpDown)
        {
            spikes.AddComponent<SpikesUpDownAnimation>();
        }

        spikes.SetLayerRecursively("Enemy");
        return obstacle;
    }

    private static GameObject newModel(Transform i_Parent, Vector3 i_LocalPosition, Vector3 i_LocalScale, Color i_Color)
    {
        GameObject model = newObject("Model", i_Parent);
        model.transform.localPosition = i_LocalPosition;
        model.transform.localScale = i_LocalScale;
        model.AddComponent<MeshRenderer>().material.color = i_Color;
        return model;
    }
    #endregion
}
