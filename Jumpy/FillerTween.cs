/*
 * Pulses an Image's fill back and forth between empty and full while its menu item is enabled, and
 * stops the tween when disabled.
 */
using frame8.ScrollRectItemsAdapter.Util;
using MyDebug;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class FillerTween : MonoBehaviour, IMenuGameObject {

	private Image ImageToTween;

	public float FillDuration = 1;

	// Use this for initialization
	void Start () {
		ImageToTween = GetComponent<Image>();
	}

	public void OnMenuItemEnable() {
		if (ImageToTween) {
			ImageToTween.fillAmount = 0;
			// Loops endlessly back and forth, unaffected by Time.timeScale.
			ImageToTween.DOFillAmount(1, FillDuration).SetUpdate(true).SetLoops(-1, LoopType.Yoyo);
		}
	}

	public void OnMenuItemDisable() {
		if (ImageToTween) {
			ImageToTween.DOKill();
		}
	}
}
