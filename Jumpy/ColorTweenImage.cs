/*
 * Changes an Image's colour through the Colors array at a fixed interval. It uses the same paused,
 * looping sequence as the button version, but starts it at once in Start and sets each colour
 * instantly instead of fading.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ColorTweenImage : MonoBehaviour, IMenuGameObject
{
    public float TweenDuration = 0.4f;
    public Color[] Colors;
    public Ease TweenEase = Ease.Linear;
    public Image Image;
    private Sequence m_Sequence;
    private int m_ColorIndex;

    private void Start()
    {
        this.m_Sequence = DOTween.Sequence().SetUpdate(true).SetId("ExcludeKill").SetRecyclable(true);
        this.m_Sequence.AppendCallback(this.changeColor).AppendInterval(this.TweenDuration).SetLoops(-1).Pause();
        this.OnMenuItemEnable();
    }

    private void changeColor()
    {
        // Colors needs at least one entry, because index 0 is read right after the reset.
        if (this.m_ColorIndex >= this.Colors.Length)
        {
            m_ColorIndex = 0;
        }

        this.Image.color = this.Colors[this.m_ColorIndex];
        this.m_ColorIndex++;
    }

    public void OnMenuItemEnable()
    {
        this.m_Sequence.Play();
    }

    public void OnMenuItemDisable()
    {
        this.m_Sequence.Pause();
    }
}
