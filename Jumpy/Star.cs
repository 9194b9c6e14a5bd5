/*
 * On pickup, flies the star toward a world point computed once in Start from screen point (0, 1,
 * 0), and hides it when the move ends. If no object named 3-Stars exists, it hides the star at
 * once.
 */
using DG.Tweening;
using UnityEngine;

public class Star : Collectible
{
    private GameObject m_TargetStars;
    private Vector3 targetPos;
    private Vector3 targetLastPos;

    private Tweener tween;

    private void Start()
    {
        m_TargetStars = GameObject.Find("3-Stars");
        targetPos = Camera.main.ScreenToWorldPoint(new Vector3(0f, 1f, 0f));
    }

    /// <summary>
    /// On Player sees collectable collider.
    /// </summary>
    /// <param name="i_Collider">What the player is colliding with.</param>
    /// <param name="i_PlayerController">The player collides.</param>
    public override void OnIntersectionEnter(Collider i_Collider, PlayerController i_PlayerController)
    {
        // These flags are cleared before the base call so that call neither hides the star nor
        // plays its particle; hiding is left to the tween or the else branch.
        HideOnIntersection = false;
        AreParticlesEnabled = false;
        DisableFloaterBroadcast();
        DisableRotatorBroadcast();

        if (m_TargetStars != null)
        {
            // SetAutoKill(false) keeps the tween alive after it completes, so the OnComplete
            // callback kills it explicitly.
            tween = transform.DOMove(targetPos, 0.25f)
                .SetAutoKill(false)
                .OnComplete(() => 
                {
                    Hide();
                    tween.Kill();
                });

            targetLastPos = targetPos;
        }
        else
        {
            Hide();
        }

        base.OnIntersectionEnter(i_Collider, i_PlayerController);
    }
}
