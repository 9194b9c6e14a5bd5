/*
 * Blinks a Text by looping a sequence that clears it at time zero and restores, after Duration,
 * the text captured in Start. It runs on unscaled time, and menu enable and disable resume and
 * pause it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class LabelFlicker : MonoBehaviour, IMenuGameObject
{
    public Text TextToAnimate;
    public float Duration = 0.4f;

    private Sequence m_Sequence;

	void Start ()
    {
        m_Sequence = DOTween.Sequence().SetUpdate(true).SetId("ExcludeKill").SetRecyclable(true);
        playSequence();
      
	}

    private void playSequence()
    {
        string textToPlace = TextToAnimate.text;
        m_Sequence.Insert(0, TextToAnimate.DOText("", 0f)).
            Insert(Duration, TextToAnimate.DOText(textToPlace, 0f)).SetLoops(-1, LoopType.Yoyo);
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
