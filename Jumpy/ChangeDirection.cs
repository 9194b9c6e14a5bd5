using DG.Tweening;
using UnityEngine;

public class ChangeDirection : Collectible
{
    /// <summary>
    /// On Player sees collectable collider.
    /// </summary>
    /// <param name="i_Collider">What the player is colliding with.</param>
    /// <param name="i_PlayerController">The player collides.</param>
    public override void OnIntersectionEnter(Collider i_Collider, PlayerController i_PlayerController)
    {
        // Toggles the climb direction. Heading down raises manual jump height by 1.2 and heading
        // up restores the original, e.g. 3 becomes 4.2 then 3.
        if (i_PlayerController.ClimbDirection == Enums.ClimbDirectionEnum.Up)
        {
            i_PlayerController.ClimbDirection = Enums.ClimbDirectionEnum.Down;
            i_PlayerController.JumpHeightManual += 1.2f;
        }
        else
        {
            i_PlayerController.ClimbDirection = Enums.ClimbDirectionEnum.Up;
            i_PlayerController.JumpHeightManual = i_PlayerController.JumpHeightManualOrginal;
        }

        base.OnIntersectionEnter(i_Collider, i_PlayerController);
    }
}
