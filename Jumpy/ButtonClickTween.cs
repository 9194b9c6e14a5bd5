/*
 * Gives a button a pressed look: on pointer down the shadow component is turned off and the object
 * shifts by the shadow's offset, and on pointer up both are undone. The resting position is
 * captured on the first press, and nothing happens without a shadow component or while the button
 * is not interactable.
 */
using DG.Tweening;
using Gamestrap;
using Gamestrap.GlassEffect;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonClickTween : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    [HideInInspector]
    public Button Button;
    private Gamestrap.ShadowEffect m_ShadowEffect = null;
    private Vector3 m_OrginalPosition = Vector3.zero;

    private void Start()
    {
        Button = this.GetComponent<Button>();
        this.m_ShadowEffect = this.gameObject.GetComponent<Gamestrap.ShadowEffect>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // A zero vector means the position has not been captured yet, so later presses never
        // overwrite the resting spot with a shifted one.
        if (this.m_OrginalPosition == Vector3.zero)
        {
            this.m_OrginalPosition = this.transform.localPosition;
        }

        if (this.m_ShadowEffect != null)
        {
            if (Button != null && !Button.IsInteractable())
            {
                return;
            }

            this.m_ShadowEffect.enabled = false;
            // Example: an effectDistance of (3, -3) moves the object 3 right and 3 down, onto the
            // place where the shadow was drawn.
            this.transform.localPosition = this.m_OrginalPosition + new Vector3(this.m_ShadowEffect.effectDistance.x, this.m_ShadowEffect.effectDistance.y, 0f);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (this.m_ShadowEffect != null)
        {
            if (Button != null && !Button.IsInteractable())
            {
                return;
            }

            this.m_ShadowEffect.enabled = true;
            this.transform.localPosition = this.m_OrginalPosition;
        }
    }
}
