using DG.Tweening;
using UnityEngine;

public class SpeedPowerUp : Collectible
{
    /// <summary>
    /// Inspector devlopers.
    /// </summary>
    public float IncreaseAutoJumpSpeedPrecentage = 35f;
    public float IncreaseManualJumpSpeedPrecentage = 20f;

    /// <summary>
    /// On Player sees collectable collider.
    /// </summary>
    /// <param name="i_Collider">What the player is colliding with.</param>
    /// <param name="i_PlayerController">The player collides.</param>
    public override void OnIntersectionEnter(Collider i_Collider, PlayerController i_PlayerController)
    {
        // Subtracts a percentage of the current value, so pickups compound: with 35, 1.0 becomes
        // 0.65, then 0.4225. Over 100 the value goes below zero.
        i_PlayerController.JumpSpeedAuto -= i_PlayerController.JumpSpeedAuto * (IncreaseAutoJumpSpeedPrecentage / 100);
        i_PlayerController.JumpSpeedManual -= i_PlayerController.JumpSpeedManual * (IncreaseManualJumpSpeedPrecentage / 100);

        JumpyEvents.OnSpeedUpCollected.InvokeSafe();

        base.OnIntersectionEnter(i_Collider, i_PlayerController);
    }
}
