using DG.Tweening;
using UnityEngine;

public class Coin : Collectible
{
    /// <summary>
    /// Inspector devlopers.
    /// </summary>
    public TextMesh[] TextMeshes;
    public int CoinValue = 1;

    /// <summary>
    /// On Player sees collectable collider.
    /// </summary>
    /// <param name="i_Collider">What the player is colliding with.</param>
    /// <param name="i_PlayerController">The player collides.</param>
    public override void OnIntersectionEnter(Collider i_Collider, PlayerController i_PlayerController)
    {
        // Set coin value to the shder text.
        for (int index = 0; index < TextMeshes.Length; index++)
        {
            // Texts are set before the base hides the coin, e.g. a value of 5 shows "+5". Null
            // entries are skipped.
            if (TextMeshes[index] != null)
            {
                TextMeshes[index].text = "+" + CoinValue;
            }
        }

        // Listeners receive the coin value on every pickup.
        JumpyEvents.OnCoinPickUp.InvokeSafe(CoinValue);

        base.OnIntersectionEnter(i_Collider, i_PlayerController);
    }
}
