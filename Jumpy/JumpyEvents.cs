/*
 * Static Action fields form a shared event hub that any code can subscribe to or invoke without
 * holding a reference to this component. When the component is destroyed, every field is reset to
 * null.
 */
using System;
using UnityEngine;

public class JumpyEvents : MonoBehaviour
{
    public static Action<BrickObject> LevelLayoutUpdateLastBrick;
    public static Action<Platform, int> OnNewPlatformAdded;
    public static Action<int> UpdateScorePrecentage;
    public static Action<int> OnCoinPickUp;
    public static Action<int> OnRewardedVideoCompleted;
    public static Action OnSpeedUpCollected;
    public static Action OnNormalSpeedUpCollected;
    public static Action OnX2JumpCollected;
    public static Action OnJumpStarted;
    public static Action OnJumpStopped;
    public static Action<Platform, Enums.ClimbDirectionEnum> OnPlatformChanged;
    public static Action<BrickObject> OnLandedOnBrick;
    public static Action OnCharacterChanged;
    public static Action OnRevivePlayer;
    /// <summary>
    /// Static fields outlive this component, so handlers added earlier would still run on later
    /// invocations unless they are cleared here. After this runs, the fields are null, and invoking
    /// them directly would throw.
    /// </summary>
    private void OnDestroy()
    {
        LevelLayoutUpdateLastBrick = null;
        OnNewPlatformAdded = null;
        UpdateScorePrecentage = null;
        OnCoinPickUp = null;
        OnRewardedVideoCompleted = null;
        OnSpeedUpCollected = null;
        OnNormalSpeedUpCollected = null;
        OnX2JumpCollected = null;
        OnJumpStarted = null;
        OnJumpStopped = null;
        OnPlatformChanged = null;
        OnLandedOnBrick = null;
        OnCharacterChanged = null;
        OnRevivePlayer = null;
    }

    private void OnDisable()
    {
    }
}
public class GameEvent
{
}
