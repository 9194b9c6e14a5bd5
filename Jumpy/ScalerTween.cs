/*
 * Pulses GameObjectToAnimate's scale by shrinking every axis by ScaleValue and growing it back,
 * repeating forever on unscaled time. It starts paused unless PlayOnAwake is set, and menu enable
 * and disable play and pause it.
 */
using UnityEngine;
using DG.Tweening;
public class ScalerTween : MonoBehaviour, IMenuGameObject
{
    public float ScaleValue = 0.15f;
    public float Duration = 0.4f;
    public Ease EaseMethod = Ease.InOutSine;
    public bool PlayOnAwake = false;
    public MonoBehaviour GameObjectToAnimate;
    private Sequence m_Sequence;

    void Start()
    {
		m_Sequence = DOTween.Sequence().SetUpdate(true).SetId("ExcludeKill").SetEase(EaseMethod);
        // The steps are relative: with the defaults, scale 1 goes to 0.85 over 0.4 s and then back
        // to 1.
        m_Sequence.
           Append(GameObjectToAnimate.transform.DOScale(-ScaleValue, Duration).SetRelative()).
           Append(GameObjectToAnimate.transform.DOScale(ScaleValue, Duration).SetRelative()).SetLoops(-1).SetRecyclable(true).Pause();

        if (PlayOnAwake)
        {
            m_Sequence.Play();
        }
    }

    public void OnMenuItemEnable()
    {
        m_Sequence.Play();
    }

    public void OnMenuItemDisable()
    {
        m_Sequence.Pause();
    }
}
