/*
 * Cycles a button's normal colour through a fixed list of seven colours. A looping sequence calls
 * changeColor, which starts a fade to the next colour and then waits the same duration before the
 * next call. The sequence is built paused in Start and is then played or paused by the menu enable
 * and disable calls.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ColorTween : MonoBehaviour, IMenuGameObject
{
    public float TweenDuration = 0.4f;
    public Ease TweenEase = Ease.Linear;
    public Button Button;
    private Color[] m_Colors = new Color[7];
    private Sequence m_Sequence;
    private int m_ColorIndex;

    private void Start()
    {
        ColorUtility.TryParseHtmlString("#ff0000", out m_Colors[0]);
        ColorUtility.TryParseHtmlString("#ff6600", out m_Colors[1]);
        ColorUtility.TryParseHtmlString("#ffee00", out m_Colors[2]);
        ColorUtility.TryParseHtmlString("#0099ff", out m_Colors[3]);
        ColorUtility.TryParseHtmlString("#0099ff", out m_Colors[4]);
        ColorUtility.TryParseHtmlString("#4400ff", out m_Colors[5]);
        ColorUtility.TryParseHtmlString("#9900ff", out m_Colors[6]);

        // The sequence and its colour tweens run on unscaled time so they keep cycling while the
        // game is paused. The id "ExcludeKill" sets it apart from other tweens.
        this.m_Sequence = DOTween.Sequence().SetUpdate(true).SetId("ExcludeKill").SetRecyclable(true);
        // The interval equals the fade length, so each fade finishes just as the next callback
        // fires, and SetLoops(-1) repeats the cycle without end.
        this.m_Sequence.AppendCallback(this.changeColor).AppendInterval(this.TweenDuration).SetLoops(-1).Pause();
    }

    private void changeColor()
    {
        // Wraps the index after the last entry, so the order runs 0 to 6 and then starts again at
        // 0.
        if (this.m_ColorIndex >= this.m_Colors.Length)
        {
            m_ColorIndex = 0;
        }

        DOTween.To(() => this.Button.colors.normalColor, setNormalColor, this.m_Colors[this.m_ColorIndex], this.TweenDuration).SetEase(this.TweenEase).SetUpdate(true);
        this.m_ColorIndex++;
    }

    private void setNormalColor(Color i_Color)
    {
        // ColorBlock is a struct, so a copy must be edited and assigned back to Button.colors for
        // the change to take effect.
        var colorBlock = this.Button.colors;
        colorBlock.normalColor = i_Color;
        this.Button.colors = colorBlock;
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
