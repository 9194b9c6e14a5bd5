/*
 * Each Tween call cancels any running tween on the image, empties it, and after DelayDuration
 * refills it to full over TweenDuration, on unscaled time.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class StarsTween : MonoBehaviour 
{
	public float DelayDuration = 0.15f;
	public Image ImageToTween;
	public float TweenDuration = 0.25f;

	public void Tween ()
    {
        ImageToTween.DOKill();
        ImageToTween.fillAmount = 0;
		ImageToTween.DOFillAmount(1, TweenDuration).SetUpdate(true).SetAutoKill(true).SetDelay(DelayDuration);
	}
}
