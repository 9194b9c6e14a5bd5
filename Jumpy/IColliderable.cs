/*
 * Declares a callback that receives the intersecting collider and the player controller.
 */
using UnityEngine;


public interface IColliderable
{
    void OnIntersectionEnter(Collider i_Collider, PlayerController i_PlayerController);
}
