/*
 * Loops a brick's material alpha between opaque and fully transparent, with each leg taking one
 * random duration between 0.5 and 1 second. FadeOut and FadeIn call each other through OnComplete,
 * so one call keeps the cycle going. Visibility callbacks start the loop, or pause it and resume
 * it. IsTransparent reports the current phase so other code can tell when the brick is
 * see-through.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Brick with alpha shader controller class.
/// </summary>
public class FadingBrick : MonoBehaviour
{
    /// <summary>
    /// Private members.
    /// </summary>
    public BrickObject TargetBrick;
    public bool SetAsTransparent;
    private Material m_BrickMaterial;
    private float m_RandomFadingTime;
    private bool m_IsPaused;
    private FadingState SequenceState = FadingState.FadingIn;

    public enum FadingState { FadingOut, FadingIn }

    private void Start()
    {
        m_IsPaused = false;
        m_BrickMaterial = transform.GetComponent<MeshRenderer>().material;
        // One duration is picked per brick, so the in and out legs of that brick always match.
        m_RandomFadingTime = Random.Range(0.5f, 1);

        if (SetAsTransparent)
        {
            gameObject.SetActive(false);
        }
    }

    private void OnBecameVisible()
    {
        // On first sight no tween exists yet, so the loop starts. After the brick has gone off
        // screen, its paused tweens resume instead.
        if (!m_IsPaused)
        {
            FadeOut();
        }
        else
        {
            m_BrickMaterial.DOPlay();
            m_IsPaused = false;
        }
    }

    private void OnBecameInvisible()
    {
        m_IsPaused = true;
        m_BrickMaterial.DOPause();
    }

    /// <summary>
    /// Used in order to not bug when jump on an alphed brick.
    /// </summary>
    /// <returns>True if the brick is transparent.</returns>
    public bool IsTransparent()
    {
        return SequenceState == FadingState.FadingOut;
    }

    /// <summary>
    /// Sequence fading brick.
    /// </summary>
    public void FadeOut()
    {
        m_BrickMaterial.DOFade(0f, m_RandomFadingTime)
            .SetAutoKill(true)
            .SetRecyclable(true)
            .OnUpdate(setFadingState)
            .OnComplete(FadeIn);
    }

    /// <summary>
    /// Sequence fading brick.
    /// </summary>
    public void FadeIn()
    {
        SequenceState = FadingState.FadingIn;

        m_BrickMaterial.DOFade(1f, m_RandomFadingTime)
            .SetAutoKill(true)
            .SetRecyclable(true)
            .OnComplete(FadeOut);
    }

    private void setFadingState()
    {
        // The out phase is marked only once alpha drops below 0.85, so a brick that is still
        // mostly opaque is not yet treated as transparent. FadeIn sets the phase back.
        if (m_BrickMaterial.color.a < 0.85f)
        {
            SequenceState = FadingState.FadingOut;
        }
    }

    public void FadeOutFor(float i_Duration)
    {
        // Pauses the running fade and forces alpha to zero, then resumes the paused tweens after
        // i_Duration seconds.
        m_BrickMaterial.DOPause();
        m_BrickMaterial.SetAlpha(0f);

        DOVirtual.DelayedCall(i_Duration,
            () =>
            {
                m_BrickMaterial.DOPlay();
            });
    }

    public void FadeOutAndPause()
    {
        m_BrickMaterial.DOPause();
        m_BrickMaterial.SetAlpha(0f);
    }

    public void PlayFadeAnimation()
    {
        m_BrickMaterial.DOPlay();
    }
}
