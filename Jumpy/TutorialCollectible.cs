using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialCollectible : Collectible
{
    /// <summary>
    /// Inspector Deveopers
    /// </summary>
    public GameObject TutorialContainer;
    public TouchFingerTween TouchFingerTween;

    private bool m_IsEnabled;

    private void Start()
    {
        // Enabled only while total attempts are under 2. The value is read once at start.
        m_IsEnabled = GameManager.Instance.CurrentLevelData.TotalAttempts < 2;
        IsSoundEnabled = false;
    }

    /// <summary>
    /// On Player sees collectable collider.
    /// </summary>
    /// <param name="i_Collider">What the player is colliding with.</param>
    /// <param name="i_PlayerController">The player collides.</param>
    public override void OnIntersectionEnter(Collider i_Collider, PlayerController i_PlayerController)
    {
        // On later attempts the pickup does nothing at all: no sound, particles, hiding or
        // targets.
        if (m_IsEnabled)
        {
            // Show tutorial.
            if (TutorialContainer != null)
            {
                TutorialContainer.SetActive(true);
                // Time is frozen while the tutorial shows. Tweens with unscaled update keep
                // running.
                Time.timeScale = 0;
            }

            if (TouchFingerTween != null)
            {
                TouchFingerTween.Play();
            }

            base.OnIntersectionEnter(i_Collider, i_PlayerController);
        }
    }

    private void Update()
    {
        // While enabled, any jump or click closes an open tutorial and sets time scale back to 1;
        // time stopped by anything else is left as it is.
        if (Input.GetButtonDown("Jump") || Input.GetMouseButtonDown(0))
        {
            if (m_IsEnabled)
            {
                //Close tutorial.
                if (TutorialContainer != null && TutorialContainer.activeSelf)
                {
                    TutorialContainer.SetActive(false);

                    Time.timeScale = 1;
                }

                if (TouchFingerTween != null)
                {
                    TouchFingerTween.Stop();
                }
            }
        }
    }
}
