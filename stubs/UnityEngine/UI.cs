// Stand-in for UnityEngine.UI, the uGUI components the game uses: Graphic, Text, Image, Selectable,
// Button, Toggle, ScrollRect and GraphicRaycaster (the engine is not available here; nothing is drawn,
// the host reads texts and buttons to print the screen and clicks through the pointer handlers).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>Base of the UI elements that are drawn: a tint colour and whether pointers hit it.</summary>
    public abstract class Graphic : MonoBehaviour
    {
        private Color m_Color = Color.white;
        private bool m_RaycastTarget = true;

        /// <summary>The tint the element is drawn with (its alpha fades it).</summary>
        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        /// <summary>Whether the element catches pointer events.</summary>
        public virtual bool raycastTarget
        {
            get { return m_RaycastTarget; }
            set { m_RaycastTarget = value; }
        }

        /// <summary>Marks layout, vertices and material for a rebuild; nothing is drawn here, so nothing to do.</summary>
        public virtual void SetAllDirty()
        {
        }
    }

    /// <summary>A UI label.</summary>
    public class Text : Graphic
    {
        private string m_Text = string.Empty;

        /// <summary>The string shown (null reads as empty).</summary>
        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }
    }

    /// <summary>A UI picture.</summary>
    public class Image : Graphic
    {
        private Sprite m_Sprite;
        private float m_FillAmount = 1f;

        /// <summary>The picture shown.</summary>
        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        /// <summary>How much of a filled image is shown, 0..1.</summary>
        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }
    }

    /// <summary>The tints a selectable is drawn with in each state.</summary>
    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor;
        public Color highlightedColor;
        public Color pressedColor;
        public Color disabledColor;
        public float colorMultiplier;
        public float fadeDuration;

        /// <summary>Unity's defaults: white, light and darker grey, faded grey; multiplier 1; 0.1 s fade.</summary>
        public static ColorBlock defaultColorBlock
        {
            get
            {
                ColorBlock block;
                block.normalColor = new Color(1f, 1f, 1f, 1f);
                block.highlightedColor = new Color(0.9607843f, 0.9607843f, 0.9607843f, 1f);
                block.pressedColor = new Color(0.7843137f, 0.7843137f, 0.7843137f, 1f);
                block.disabledColor = new Color(0.7843137f, 0.7843137f, 0.7843137f, 0.5019608f);
                block.colorMultiplier = 1f;
                block.fadeDuration = 0.1f;
                return block;
            }
        }
    }

    /// <summary>Base of the UI controls a player can use.</summary>
    public class Selectable : MonoBehaviour
    {
        private bool m_Interactable = true;
        private ColorBlock m_Colors = ColorBlock.defaultColorBlock;

        /// <summary>Whether the control accepts input.</summary>
        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        /// <summary>The tints of the control's states (a struct: change a copy and assign it back).</summary>
        public ColorBlock colors
        {
            get { return m_Colors; }
            set { m_Colors = value; }
        }

        /// <summary>True when the control is interactable and the component enabled.</summary>
        public virtual bool IsInteractable()
        {
            return m_Interactable && enabled;
        }

        /// <summary>Whether a click reaches the control: enabled on an active object, and interactable.</summary>
        protected bool AcceptsClick()
        {
            return isActiveAndEnabled && IsInteractable();
        }
    }

    /// <summary>A push button: a click calls the onClick listeners.</summary>
    public class Button : Selectable, IPointerClickHandler
    {
        /// <summary>The event type of onClick.</summary>
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        /// <summary>Called on each click while the button is active and interactable.</summary>
        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }

        /// <summary>A click: invokes onClick when the button is active and interactable.</summary>
        public virtual void OnPointerClick(PointerEventData i_EventData)
        {
            if (AcceptsClick())
            {
                m_OnClick.Invoke();
            }
        }
    }

    /// <summary>An on/off switch: a click flips isOn.</summary>
    public class Toggle : Selectable, IPointerClickHandler
    {
        /// <summary>The event type of onValueChanged; the argument is the new isOn.</summary>
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        /// <summary>Called with the new value each time isOn changes.</summary>
        public ToggleEvent onValueChanged = new ToggleEvent();

        private bool m_IsOn;

        /// <summary>The switch state; setting a different value calls onValueChanged.</summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                {
                    return;
                }

                m_IsOn = value;
                onValueChanged.Invoke(m_IsOn);
            }
        }

        /// <summary>A click: flips isOn when the toggle is active and interactable.</summary>
        public virtual void OnPointerClick(PointerEventData i_EventData)
        {
            if (AcceptsClick())
            {
                isOn = !isOn;
            }
        }
    }

    /// <summary>A scrolling view of a content rectangle; positions are normalized, 0..1.</summary>
    public class ScrollRect : MonoBehaviour
    {
        private RectTransform m_Content;
        private bool m_Horizontal = true;
        private bool m_Vertical = true;
        private bool m_Inertia = true;
        private float m_HorizontalNormalizedPosition;
        private float m_VerticalNormalizedPosition = 1f;

        /// <summary>The scrolled content (its children are the items).</summary>
        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        /// <summary>Whether the view scrolls sideways.</summary>
        public bool horizontal
        {
            get { return m_Horizontal; }
            set { m_Horizontal = value; }
        }

        /// <summary>Whether the view scrolls up and down.</summary>
        public bool vertical
        {
            get { return m_Vertical; }
            set { m_Vertical = value; }
        }

        /// <summary>Whether the content keeps moving after a drag ends.</summary>
        public bool inertia
        {
            get { return m_Inertia; }
            set { m_Inertia = value; }
        }

        /// <summary>Sideways position: 0 left end, 1 right end.</summary>
        public float horizontalNormalizedPosition
        {
            get { return m_HorizontalNormalizedPosition; }
            set { m_HorizontalNormalizedPosition = value; }
        }

        /// <summary>Vertical position: 1 top (the start), 0 bottom.</summary>
        public float verticalNormalizedPosition
        {
            get { return m_VerticalNormalizedPosition; }
            set { m_VerticalNormalizedPosition = value; }
        }
    }

    /// <summary>Lets pointer events reach the UI of its canvas while enabled (a menu turns it off when it closes).</summary>
    public class GraphicRaycaster : MonoBehaviour
    {
    }
}
