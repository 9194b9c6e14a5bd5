/*
 * Snaps a ScrollRect to whole screens after each drag. The vertical pointer movement between drag
 * start and end steps the current index up or down. The index is then clamped to the content's
 * child count, tweened to, and reported through OnItemCentered. Starting a new drag kills any
 * running tween.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using MyDebug;


[RequireComponent(typeof(ScrollRect))]
public class ScrollRectSnap : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
	private ScrollRect m_ScrollRect;

	public float m_EaseTime = 1;
	public Ease m_Ease = Ease.OutExpo;

	private Tweener m_Tweener = null;

	private float m_PositionBeforeTouch;
	private float m_PositionAfterTouch;
	public event Action<int> OnItemCentered = delegate {};

	private float m_ScrollValue { // represents normalizedPos, but can be used to set either horizontal or vertical
		get { return m_ScrollRect.horizontal ? m_ScrollRect.horizontalNormalizedPosition : m_ScrollRect.verticalNormalizedPosition; }
		set {
			if (m_ScrollRect.horizontal) {
				m_ScrollRect.horizontalNormalizedPosition = value;
			} else {
				m_ScrollRect.verticalNormalizedPosition = value;
			}
		}
	}

	private int m_CurrentIndex = 0;

	private int m_ScreensCount {
		get {
			return m_ScrollRect.content.childCount;
		}
	}

	void Start() {
		m_ScrollRect = GetComponent<ScrollRect>();
		// Disables inertia so only the tween moves content after release.
		m_ScrollRect.inertia = false;
	}

	public void OnBeginDrag(PointerEventData eventData) {
		m_PositionBeforeTouch = eventData.position.y;
		if (m_Tweener != null && m_Tweener.IsActive()) {
			m_Tweener.Kill();
		}
	}

	public void OnEndDrag(PointerEventData eventData) {
		m_PositionAfterTouch = eventData.position.y;
		float y = m_PositionAfterTouch - m_PositionBeforeTouch;
		// The thresholds differ: more than 80 pixels up moves forward and more than 50 down moves
		// back, while smaller drags re-snap to the same screen.
		if (y > 80f) {
			m_CurrentIndex ++;
		} else if (y < -50f){
			m_CurrentIndex --;
		}
		m_CurrentIndex = Mathf.Clamp (m_CurrentIndex, 0, m_ScreensCount - 1);
		GotoScreen (m_CurrentIndex);
		OnItemCentered (m_CurrentIndex);
	}

	public void GotoScreen(int i_ScreenIndex) {
		// Index 0 maps to normalized position 1. For example, with 5 screens, index 1 gives 3 *
		// 0.25 = 0.75.
		int reversedIndex = m_ScreensCount - 1 - i_ScreenIndex;
		float fraction = 1;
		if (m_ScreensCount > 2) {
			fraction = 1f / (m_ScreensCount - 1);
		}
		float normalizedPos = reversedIndex * fraction;
		m_Tweener = DOTween.To (() => {
			return m_ScrollValue;
		}, v => {
			m_ScrollValue = v;
		}, normalizedPos, m_EaseTime).SetEase(m_Ease).SetUpdate (isIndependentUpdate: true);
	}
}
