/*
 * Fills each newly added platform with content: it picks the level map whose platform range
 * matches the platform count, recolours the bricks and places obstacles, power-ups and a coin,
 * taken from pooled lists, on random free bricks. Start runs the platforms that already exist
 * through the same path, then new platforms arrive through an event. Collection events set flags
 * that decide which item of a pair (speed up or normal speed, double or normal jump) is offered
 * next. Each placed item goes back to its pool when it becomes invisible, through a callback set
 * when it is placed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

[Serializable]
public class LevelMap
{
    /// <summary>
    /// The x and y values are the platform counts passed to IsBetween in GetCurrentLevelMap.
    /// </summary>
    public Vector2 PlatformsRange;
    public int CoinValue;
    public BrickColor BricksColor;
    [EnumFlag]
    public eObstaclesType ObstacleTypes;
    [EnumFlag]
    public eCollectiblesType CollectibleTypes;
}

public class WorldGenerator : MonoBehaviour
{
    #region public Fields

    public PlatformsManager PlatformsManager;
    public Action<BrickObject> OnObstacleCreated;
    public List<LevelMap> LevelMapList;

    public List<Obstacle> SpikesPool;
    public List<Obstacle> SpikesUpDownPool;


    public List<Coin> CoinsPool;
    public List<SpeedPowerUp> SpeedUpPool;
    public List<NormalSpeedPowerUp> SpeedNormalPool;
    public List<ChangeJumpHeight> X2JumpPool;
    public List<ChangeJumpHeight> NormalJumppPool;
    public List<Camera180> Camera180Pool;
    public List<ChangeDirection> ChangeDirectionPool;

    public TutorialCollectible Tutorial;

    #endregion

    #region private Fields

    private LevelMap m_CurrentLevelMap;
    /// <summary>
    /// Compared by reference with the current map to detect that a new level stretch has begun.
    /// </summary>
    private LevelMap m_PreviousLevelMap;

    private bool m_IsSpeedUpCollected;
    private bool m_IsX2JumpCollected;
    /// <summary>
    /// Once set, no more change-direction items are placed until the level map changes.
    /// </summary>
    private bool m_IsChangedDirectionCollected;
    /// <summary>
    /// These counters count down by one per eligible platform. An item is placed when a counter is
    /// zero or below, and the counter is then reset to 3–6. Example: a reset to 4 becomes 3 after
    /// the same call's decrement, so three platforms pass before the next placement.
    /// </summary>
    private int m_ChangeDirectionCounter;
    private int m_Camera180Counter;

    private List<Platform> m_PlatformsList
    {
        get
        {
            return PlatformsManager.PlatformsList;
        }
    }

    #endregion

    #region Unity methods

    void Awake()
    {
        // Removing the handler before adding it keeps it from being subscribed twice.
        OnObstacleCreated -= OnObstacleCreated_Event;
        OnObstacleCreated += OnObstacleCreated_Event;
    }

    // Use this for initialization
    void Start()
    {
        JumpyEvents.OnNewPlatformAdded += OnNewPlatformAdded;

        // LevelMapList must have at least one entry here.
        PlatformsManager.ChangeBricksColor(LevelMapList[0].BricksColor, false);

        // The integer Range excludes its upper bound, so this gives 0, 1 or 2. The first item can
        // therefore appear on the first eligible platform or up to two platforms later.
        m_ChangeDirectionCounter = UnityEngine.Random.Range(0, 3);
        m_Camera180Counter = UnityEngine.Random.Range(0, 3);

        for (int i = 0; i < m_PlatformsList.Count; i++)
        {
            // The list index serves as the platform count when selecting the level map.
            OnNewPlatformAdded(m_PlatformsList[i], i);
        }

        JumpyEvents.OnSpeedUpCollected -= OnSpeedUpCollected;
        JumpyEvents.OnNormalSpeedUpCollected -= OnNormalSpeedUpCollected;
        JumpyEvents.OnX2JumpCollected -= OnX2JumpCollected;

        JumpyEvents.OnSpeedUpCollected += OnSpeedUpCollected;
        JumpyEvents.OnNormalSpeedUpCollected += OnNormalSpeedUpCollected;
        JumpyEvents.OnX2JumpCollected += OnX2JumpCollected;
    }

    int m_TutorialObstaclesCount;
    #endregion

    #region private methods
    void OnObstacleCreated_Event(BrickObject i_BrickObject)
    {        
        // Runs for every obstacle placed, through OnObstacleCreated.
        if (Tutorial != null)
        {
            // The field counts obstacles seen while Tutorial is set: the first obstacle
            // reuses the scene's Tutorial object, the second gets a clone, and later ones get no
            // hint.
            if (m_TutorialObstaclesCount == 0)
            {
                // The hint goes on the brick before the obstacle.
                i_BrickObject.Prev.AddGameItem(Tutorial);
            }
            else if (m_TutorialObstaclesCount == 1)
            {
                TutorialCollectible tutorialClone = Instantiate<TutorialCollectible>(Tutorial);
                tutorialClone.transform.SetParent(Tutorial.transform.parent);
                i_BrickObject.Prev.AddGameItem(tutorialClone);
            }

            m_TutorialObstaclesCount++;
        }
    }

    void OnSpeedUpCollected()
    {
        m_IsSpeedUpCollected = true;
    }

    void OnNormalSpeedUpCollected()
    {
        m_IsSpeedUpCollected = false;
    }

    void OnX2JumpCollected()
    {
        // Each collection toggles the flag, so double-jump and normal-jump items alternate as each
        // one is collected.
        m_IsX2JumpCollected = !m_IsX2JumpCollected;
    }
    #endregion

    #region Public accessors

    /// <summary>
    /// The first map whose range matches wins, so list order decides overlapping ranges. If nothing
    /// matches, the last map is used, but only when there are two or more maps; otherwise the
    /// result is null and the platform gets no items.
    /// </summary>
    public LevelMap GetCurrentLevelMap(int i_PlatformsCount)
    {
        LevelMap currentLevelMap = null;

        for (int i = 0; i < LevelMapList.Count; i++)
        {
            if (i_PlatformsCount.IsBetween(LevelMapList[i].PlatformsRange.x, LevelMapList[i].PlatformsRange.y))
            {
                currentLevelMap = LevelMapList[i];
                break;
            }
        }

        if (currentLevelMap == null && LevelMapList.Count > 1)
        {
            currentLevelMap = LevelMapList[LevelMapList.Count - 1];
        }

        return currentLevelMap;
    }
    #endregion

    #region Public methods
    public void OnPlatformLevelChanged()
    {
        m_IsChangedDirectionCollected = false;
    }

    public void OnNewPlatformAdded(Platform i_Platform, int i_PlatformsCount)
    {
        m_CurrentLevelMap = GetCurrentLevelMap(i_PlatformsCount);

        // A change from null to null does not count as a level change.
        if (m_CurrentLevelMap != m_PreviousLevelMap)
        {
            OnPlatformLevelChanged();
        }

        if (m_CurrentLevelMap != null)
        {
            PlatformsManager.ChangeBricksColor(m_CurrentLevelMap.BricksColor, true);

            // One spike is always attempted. Range(0, 2) returns 0 or 1, so a second spike with
            // free neighbours is added about half the time.
            if ((m_CurrentLevelMap.ObstacleTypes & eObstaclesType.Spikes) == eObstaclesType.Spikes)
            {
                AddRandomItemToPlatform(i_Platform, SpikesPool);

                if (UnityEngine.Random.Range(0, 2) == 1)
                {
                    AddRandomItemToPlatform(i_Platform, SpikesPool, true);
                }
            }

            if ((m_CurrentLevelMap.ObstacleTypes & eObstaclesType.SpikesUpDown) == eObstaclesType.SpikesUpDown)
            {
                AddRandomItemToPlatform(i_Platform, SpikesUpDownPool, true);
            }

            // SpeedUp and SpeedNormal depend on the same flag with opposite tests, so at most one
            // of the two is offered per platform.
            if ((m_CurrentLevelMap.CollectibleTypes & eCollectiblesType.SpeedUp) == eCollectiblesType.SpeedUp 
                && !m_IsSpeedUpCollected)
            {
                AddRandomItemToPlatform(i_Platform, SpeedUpPool);
            }

            if ((m_CurrentLevelMap.CollectibleTypes & eCollectiblesType.SpeedNormal) == eCollectiblesType.SpeedNormal 
                && m_IsSpeedUpCollected)
            {
                AddRandomItemToPlatform(i_Platform, SpeedNormalPool);
            }

            if ((m_CurrentLevelMap.CollectibleTypes & eCollectiblesType.X2Jump) == eCollectiblesType.X2Jump 
                && !m_IsX2JumpCollected)
            {
                AddRandomItemToPlatform(i_Platform, X2JumpPool);
            }

            if ((m_CurrentLevelMap.CollectibleTypes & eCollectiblesType.NormalJump) == eCollectiblesType.NormalJump 
                && m_IsX2JumpCollected)
            {
                AddRandomItemToPlatform(i_Platform, NormalJumppPool);
            }
            
            if ((m_CurrentLevelMap.CollectibleTypes & eCollectiblesType.ChangeDirection) == eCollectiblesType.ChangeDirection
                && !m_IsChangedDirectionCollected)
            {
                // The counter moves only while no change-direction item has been placed in the
                // current level stretch.
                if(m_ChangeDirectionCounter <= 0)
                {
                    m_IsChangedDirectionCollected = true;
                    AddRandomItemToPlatform(i_Platform, ChangeDirectionPool);
                    m_ChangeDirectionCounter = UnityEngine.Random.Range(3, 7);
                }
                m_ChangeDirectionCounter--;
            }

            // Unlike change direction, this has no per-level flag, so camera items keep appearing
            // at counter intervals.
            if ((m_CurrentLevelMap.CollectibleTypes & eCollectiblesType.Camera180) == eCollectiblesType.Camera180)
            {
                if (m_Camera180Counter <= 0)
                {
                    AddRandomItemToPlatform(i_Platform, Camera180Pool);
                    m_Camera180Counter = UnityEngine.Random.Range(3, 7);
                }
                m_Camera180Counter--;
            }

            // A coin is attempted on every platform that has a level map.
            AddRandomItemToPlatform(i_Platform, CoinsPool);
        }

        m_PreviousLevelMap = m_CurrentLevelMap;
    }

    /// <summary>
    /// Tries three random bricks. If none of them is free (with free neighbours when requested), it
    /// returns null and the caller places nothing.
    /// </summary>
    private BrickObject getFreeRandomBrickObject(Platform i_Platform, bool i_KeepPrevNextFree = false)
    {
        BrickObject brickObject = null;

        int itemsCount = i_Platform.BricksList.Count;

        for (int i = 0; i < 3; i++)
        {
            int randomIndex = UnityEngine.Random.Range(0, itemsCount - 1);
            brickObject = i_Platform.BricksList[randomIndex];

            if (brickObject.IsItemFree())
            {
                if (i_KeepPrevNextFree)//in this case we don't want spikes on both sides of a regular spike.
                {
                    if (brickObject.IsPrevAndNextItemFree())
                    {
                        return brickObject;
                    }
                }
                else
                {
                    return brickObject;
                }
            }
        }

        return null;
    }

    public void AddRandomItemToPlatform<T>(Platform i_Platform, List<T> i_GameItemPool, 
        bool i_KeepPrevNextFree = false) where T : GameItem
    {
        BrickObject brickObject = getFreeRandomBrickObject(i_Platform, i_KeepPrevNextFree);

        // The item is taken from the front of the pool.
        T gameItem = i_GameItemPool.GetItem(0);

        if(brickObject != null && gameItem != null)
        {
            // The lambda captures the pool, item and brick, so the item later returns to the same
            // pool and leaves the same brick.
            gameItem.OnGameItemBecameInvisible = (x => {
                AddBackToPool(i_GameItemPool, gameItem, brickObject);
            });
            // The item is removed from the pool before it is attached, so it cannot be handed out
            // again while it is on a platform.
            i_GameItemPool.Remove(gameItem);
            brickObject.AddGameItem(gameItem);

            if (gameItem is Obstacle)
            {
                // Only obstacles raise the event that drives tutorial hints.
                OnObstacleCreated.InvokeSafe(brickObject);
            }

            // Runs after placement so a coin's value comes from the level map current for this
            // platform.
            setSpecialValue(gameItem);
        }
    }

    void setSpecialValue(GameItem i_GameItem)
    {
        if(i_GameItem is Coin)
        {
            (i_GameItem as Coin).CoinValue = m_CurrentLevelMap.CoinValue;
        }
    }

    public void AddBackToPool<T>(List<T> i_GameItemPool, T i_GameItem, BrickObject i_BrickObject) where T : GameItem
    {
        // Clearing the callback first stops it firing again for an item that is back in the pool.
        i_GameItem.OnGameItemBecameInvisible = null;
        i_BrickObject.RemoveGameObject(i_GameItem);
        i_GameItemPool.Add(i_GameItem);
    }

    #endregion
}
