using DG.Tweening;
using UnityEngine;

public class ChangeJumpHeight : Collectible
{
    /// <summary>
    /// Inspector developers
    /// </summary>
    public int JumpLengthManual = 3;
    
    /// <summary>
    /// On Player sees collectable collider.
    /// </summary>
    /// <param name="i_Collider">What the player is colliding with.</param>
    /// <param name="i_PlayerController">The player collides.</param>
    public override void OnIntersectionEnter(Collider i_Collider, PlayerController i_PlayerController)
    {
        // Replaces the jump length with the inspector value (3 by default) rather than adding, so
        // repeated pickups do not stack.
        i_PlayerController.JumpLengthManual = JumpLengthManual;

        JumpyEvents.OnX2JumpCollected.InvokeSafe();

        base.OnIntersectionEnter(i_Collider, i_PlayerController);
    }
}
