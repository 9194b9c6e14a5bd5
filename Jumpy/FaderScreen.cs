/*
 * Fades an image's alpha to 0 or 1 on unscaled time, and a duration of zero or less does nothing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FaderScreen : MonoBehaviour
{
    [SerializeField]
    private Image m_ImageToFade;

    public void FadeOut(float i_FadeDuration)
    {
        if (i_FadeDuration > 0f)
        {
            this.m_ImageToFade.DOKill();
            // DOKill stops any fade already running on the image, so two fades never compete for
            // the alpha.
            this.m_ImageToFade.DOFade(0f, i_FadeDuration).SetUpdate(true).OnKill(() => { this.m_ImageToFade.DOFade(0f, 0f); });
        }
    }

    public void FadeIn(float i_FadeDuration)
    {
        if (i_FadeDuration > 0f)
        {
            this.m_ImageToFade.DOKill();
            this.m_ImageToFade.DOFade(1f, i_FadeDuration).SetUpdate(true).OnKill(() => { this.m_ImageToFade.DOFade(1f, 0f); });
        }
    }
}
