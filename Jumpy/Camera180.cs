using DG.Tweening;
using UnityEngine;

public class Camera180 : Collectible
{
    /// <summary>
    /// Private Members
    /// </summary>
    private CameraController m_CameraController;

    private void Awake()
    {
        // Null when no controller is found by the tag. The pickup then skips the rotation.
        m_CameraController = this.GetComponenetByTagSafe<CameraController>("MainCamera");

        // This Awake hides the base one, so the base setup must be called here or no collider or
        // particle gets set.
        base.Awake();
    }

    /// <summary>
    /// On Player sees collectable collider.
    /// </summary>
    /// <param name="i_Collider">What the player is colliding with.</param>
    /// <param name="i_PlayerController">The player collides.</param>
    public override void OnIntersectionEnter(Collider i_Collider, PlayerController i_PlayerController)
    {
        if (m_CameraController != null)
        {
            m_CameraController.Rotate180();
        }
        
        base.OnIntersectionEnter(i_Collider, i_PlayerController);
    }
}
