/*
 * Animates a RectTransform's height between a collapsed and an expanded value as a fold/unfold
 * toggle, using DOTween with changeHeight as the setter. Tween flips the isFolded flag and starts
 * UnFold or Fold. Unfolding hides one set of objects when it starts and shows another when it
 * ends; folding reverses that and fades the first set back in. UnityEvents fire at the start and
 * end of each direction, and menu disable snaps the height to zero.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[RequireComponent(typeof(RectTransform))]
public class GrowTween : MonoBehaviour, IMenuGameObject
{
    public float WidthDestination;
    public float HeightDestination;
    public float GrowDuration = 0.3f;
    public float ImageHideDuration = 0.2f;
    public Ease TweenEase = Ease.Linear;
    public GameObject[] GameObjectsHideOnStart;
    public GameObject[] GameObjectsShowOnEnd;
    public UnityEvent OnUnFoldStart;
    public UnityEvent OnUnFoldComplete;
    public UnityEvent OnFoldStart;
    public UnityEvent OnFoldComplete;


    private RectTransform m_RectTransform;
    private float m_WidthOrginal;
    private float m_HeightOrginal;
    private Image m_Image;
    /// <summary>
    /// True while collapsed; Tween reads it to pick the direction and flips it before starting the
    /// tween.
    /// </summary>
    private bool isFolded = true;



    private void Start()
    {
        m_RectTransform = GetComponent<RectTransform>();
        m_Image = GetComponent<Image>();
        changeHeight(0);
        // Read after the height is set to zero, so these hold the collapsed size that UnFold
        // starts from and Fold returns to.
        m_WidthOrginal = m_RectTransform.rect.width;
        m_HeightOrginal = m_RectTransform.rect.height;
       
    }

    public void OnMenuItemEnable()
    {
        
    }

    public void OnMenuItemDisable()
    {
        // Collapses instantly and marks the panel folded, so the next Tween call unfolds.
        changeHeight(0);
        isFolded = true;
    }

    public void Tween()
    {
        // Both ids are killed first so a half-finished tween in the other direction stops writing
        // the height. The kill goes by id, so it also stops same-id tweens on any other GrowTween.
        DOTween.Kill("UnFold");
        DOTween.Kill("Fold");

        if (isFolded)
        {
            isFolded = false;
            UnFold();

            if (m_Image != null)
            {
                // The image receives raycasts only while expanded.
                m_Image.raycastTarget = true;
            }
        }
        else
        {
            isFolded = true;
            Fold();

            if (m_Image != null)
            {
                m_Image.raycastTarget = false;
            }
        }
    }

	public void UnFold()
	{
		DOTween.To(changeHeight, m_HeightOrginal, HeightDestination, GrowDuration).SetEase(TweenEase, 0f, 10f).SetId("UnFold").OnStart(delegate
		{
			OnUnFoldStart.Invoke();
			for (int i = 0; i < GameObjectsHideOnStart.Length; i++)
			{
				if (GameObjectsHideOnStart[i] != null)
				{
					GameObjectsHideOnStart[i].SetActive(false);
				}
			}
		}).OnComplete(delegate
		{
			for (int i = 0; i < GameObjectsShowOnEnd.Length; i++)
			{
				if (GameObjectsShowOnEnd[i] != null)
				{
					GameObjectsShowOnEnd[i].SetActive(true);
				}
			}
			OnUnFoldComplete.Invoke();
		});
	}



    public void Fold()
    {
        DOTween.To(changeHeight, HeightDestination, m_HeightOrginal, GrowDuration).SetEase(TweenEase, 0f, 10f).SetId("Fold").OnStart(delegate {
            OnFoldStart.Invoke();
            for (int i = 0; i < GameObjectsShowOnEnd.Length; i++) {
                if (GameObjectsShowOnEnd[i] != null)
                {
                    GameObjectsShowOnEnd[i].SetActive(false);
                }
            }
        }).OnComplete(delegate {
            // Only objects with an Image are reactivated, starting transparent and fading to full
            // alpha over ImageHideDuration; the others stay inactive.
            for (int i = 0; i < GameObjectsHideOnStart.Length; i++) {
                if (GameObjectsHideOnStart[i] != null) {
                    Image img = GameObjectsHideOnStart[i].GetComponent<Image>();
                    if (img != null) {
                        Color c = img.color;
                        c.a = 0;
                        img.color = c;
                        GameObjectsHideOnStart[i].SetActive(true);
                        img.DOFade(1, ImageHideDuration);
                    }
                }
            }
            OnFoldComplete.Invoke();
        });
    }

	/// <summary>
	/// Jumps straight to the state Fold ends in, without the height tween or its events.
	/// </summary>
	public void UnFoldImmediately()
	{
		changeHeight(m_HeightOrginal);
		isFolded = true;
		for (int i = 0; i < GameObjectsShowOnEnd.Length; i++) {
			if (GameObjectsShowOnEnd[i] != null) {
				GameObjectsShowOnEnd[i].SetActive(false);
			}
		}
		for (int j = 0; j < GameObjectsHideOnStart.Length; j++) {
			if (GameObjectsHideOnStart[j] != null) {
				Image image = GameObjectsHideOnStart[j].GetComponent<Image>();
				if (image != null) {
					Color color = image.color;
					color.a = 0f;
					image.color = color;
					GameObjectsHideOnStart[j].SetActive(true);
					image.DOFade(1f, ImageHideDuration);
				}
			}
		}
	}

    private void changeWidth(float i_NewWidth)
    {
        m_RectTransform.sizeDelta = new Vector2(i_NewWidth, m_RectTransform.rect.height);
    }

    private void changeHeight(float i_NewHeight)
    {
        // Keeps the current width. DOTween uses this as the setter, so it runs on every frame of a
        // fold or unfold.
        m_RectTransform.sizeDelta = new Vector2(m_RectTransform.rect.width, i_NewHeight);
    }
}
