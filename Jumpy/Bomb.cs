/*
 * Acts as a collectible with no behaviour of its own, using only the base intersection handling.
 */
using DG.Tweening;
using UnityEngine;

public class Bomb : Collectible
{
    public override void OnIntersectionEnter(Collider i_Collider, PlayerController i_PlayerController)
    {
        base.OnIntersectionEnter(i_Collider, i_PlayerController);
    }
}
