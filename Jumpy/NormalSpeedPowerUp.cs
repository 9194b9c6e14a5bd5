using DG.Tweening;
using UnityEngine;

public class NormalSpeedPowerUp : Collectible
{
    /// <summary>
    /// On Player sees collectable collider.
    /// </summary>
    /// <param name="i_Collider">What the player is colliding with.</param>
    /// <param name="i_PlayerController">The player collides.</param>
    public override void OnIntersectionEnter(Collider i_Collider, PlayerController i_PlayerController)
    {
        // Restores both jump speeds to their original values, undoing any earlier SpeedPowerUp
        // reductions.
        i_PlayerController.JumpSpeedAuto = i_PlayerController.JumpSpeedAutoOrginal;
        i_PlayerController.JumpSpeedManual = i_PlayerController.JumpSpeedManualOrginal;

        JumpyEvents.OnNormalSpeedUpCollected.InvokeSafe();

        base.OnIntersectionEnter(i_Collider, i_PlayerController);
    }
}
