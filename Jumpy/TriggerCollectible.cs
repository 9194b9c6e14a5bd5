using DG.Tweening;
using UnityEngine;

public class TriggerCollectible : Collectible
{
    /// <summary>
    /// On Player sees collectable collider.
    /// </summary>
    /// <param name="i_Collider">What the player is colliding with.</param>
    /// <param name="i_PlayerController">The player collides.</param>
    public override void OnIntersectionEnter(Collider i_Collider, PlayerController i_PlayerController)
    {
        // Skips the base pickup, so there are no particles, sound or hiding. It sinks 0.2 units
        // over 0.2s, then triggers targets and labels.
        transform.DOMoveY(-0.2f, 0.2f).SetRelative(true)
            .OnComplete(() =>
            {
                ActivateOnCollision.ProcessCollision();
                ShowLabelOnCollision.ProcessCollision();
            });
    }
}
