using DG.Tweening;
using UnityEngine;

/// <summary>
/// This clsss is responsable of processing the collision accourding to the provided targets.
/// </summary>
public class CollisionHandler : MonoBehaviour
{
    /// <summary>
    /// Inspector Devlopers.
    /// </summary>
    public Collectible[] CollectibleToActivate;
    public GameObject[] GameObjectToHide;

    /// <summary>
    /// Returns whether there is an avaliable collectible target to interact with.
    /// </summary>
    public bool IsActivateTargetAvailable
    {
        get
        {
            // Only the first slot is checked. A null first slot counts as no target even when
            // later slots are set.
            if (CollectibleToActivate.Length > 0 && CollectibleToActivate[0] != null)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Returns whether there is an available game object to hide.
    /// </summary>
    public bool IsHideTargetAvailable
    {
        get
        {
            // Only the first slot is checked. A null first slot counts as nothing to hide.
            if (GameObjectToHide.Length > 0 && GameObjectToHide[0] != null)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Returns the first valid collectible target in array.
    /// </summary>
    public Collectible FirstTarget
    {
        get
        {
            if (IsActivateTargetAvailable)
            {
                return CollectibleToActivate[0];
            }

            return null;
        }
    }

    /// <summary>
    /// Returns whether there is a first targert to interact with.
    /// </summary>
    public bool IsFirstTargetPosition
    {
        get
        {
            // True when either list has a usable first entry. Check this before reading
            // FirstTargetPosition, which otherwise falls back to zero.
            return IsActivateTargetAvailable || IsHideTargetAvailable;
        }
    }

    /// <summary>
    /// Returns the first targert to interact with.
    /// </summary>
    public Vector3 FirstTargetPosition
    {
        get
        {
            // Activate targets take precedence over hide targets. Returns Vector3.zero when
            // neither exists.
            if (IsActivateTargetAvailable)
            {
                return CollectibleToActivate[0].transform.position;
            }
            else if (IsHideTargetAvailable)
            {
                return GameObjectToHide[0].transform.position;
            }

            return Vector3.zero;
        }  
    }

    /// <summary>
    /// Targets start hidden so that they appear only when this item is collided with.
    /// </summary>
    private void Awake()
    {
        // Hide all collectibles.
        for (int index = 0; index < CollectibleToActivate.Length; index++)
        {
            if (CollectibleToActivate[index] != null)
            {
                // Hide also raises each target's invisible event 2 seconds later.
                CollectibleToActivate[index].Hide();
            }
        }
    }

    /// <summary>
    /// This method is responsable of processing the collision,
    /// and act accourding to the provided targets (tag 'Active', 'Hide' on array).
    /// </summary>
    public void ProcessCollision()
    {
        // Each target is shown again: the Collectible layer is restored and its collider enabled.
        // Null slots are skipped.
        if (CollectibleToActivate != null)
        {
            for (int index = 0; index < CollectibleToActivate.Length; index++)
            {
                if (CollectibleToActivate[index] != null)
                {
                    CollectibleToActivate[index].Show();
                }
            }
        }

        if (GameObjectToHide != null)
        {
            for (int index = 0; index < GameObjectToHide.Length; index++)
            {
                if (GameObjectToHide[index] != null)
                {
                    // Hide targets are deactivated outright rather than moved to the Hidden layer.
                    GameObjectToHide[index].SetActive(false);
                }
            }
        }
    }
}
