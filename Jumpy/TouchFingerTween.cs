/*
 * Loops a tap hint: the image tints and the object moves by (-20, 30) over TweenDuration, then the
 * pressed sprite shows for PauseBetweenLoops and the normal sprite returns at the end of each
 * loop. Play builds the sequence only once, until Stop kills it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class TouchFingerTween : MonoBehaviour 
{
	public float TweenDuration = 0.8f;
	public float PauseBetweenLoops = 1.0f;
	public Image Image;
	public Sprite TouchImaged;
	public Sprite TouchedImaged;
	public Color ColorToTween;
	private Sequence m_Sequence;
	private bool m_IsPlaying = false;

	void Start () 
	{
		Play();
	}

	public void Play()
	{
		if (!m_IsPlaying)
		{
			m_IsPlaying = true;
			// With the defaults each loop takes 0.8 + 1.0 = 1.8 s, running on unscaled time.
			Vector3 axisToMove = new Vector3(-20f, 30f, 0f);
			m_Sequence = DOTween.Sequence().SetUpdate(true).SetLoops(-1, LoopType.Restart)
				.SetDelay(0.2f).Pause(); 

			m_Sequence.Append(Image.DOColor(ColorToTween, TweenDuration).SetUpdate(true))
				.Join(transform.DOLocalMove(axisToMove, TweenDuration).SetRelative().SetUpdate(true)).
				AppendCallback(delegate(){ 
					Image.color = ColorToTween;
					Image.sprite = TouchedImaged;
				}).AppendInterval(PauseBetweenLoops).OnStepComplete(delegate(){
					Image.sprite = TouchImaged;
				});

			m_Sequence.Play();
		}
	}

	public void Stop()
	{
		if (m_IsPlaying)
		{
			m_Sequence.Kill();
			m_IsPlaying = false;
		}
	}
}
