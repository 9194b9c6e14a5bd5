// Stand-in for UnityEngine.EventSystems: the EventSystem, pointer event data and the pointer and drag
// handler interfaces (the engine is not available here; the host sends the events on Click and Drag).
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Routes pointer input to the UI. While none is enabled the host's clicks reach nothing.
    /// </summary>
    public class EventSystem : MonoBehaviour
    {
        private static readonly List<EventSystem> m_EnabledSystems = new List<EventSystem>();

        static EventSystem()
        {
            Host.Resetting += () => m_EnabledSystems.Clear();
        }

        /// <summary>The event system enabled last of those enabled now; null when none is.</summary>
        public static EventSystem current
        {
            get { return m_EnabledSystems.Count > 0 ? m_EnabledSystems[m_EnabledSystems.Count - 1] : null; }
        }

        protected virtual void OnEnable()
        {
            m_EnabledSystems.Remove(this);
            m_EnabledSystems.Add(this);
        }

        protected virtual void OnDisable()
        {
            m_EnabledSystems.Remove(this);
        }
    }

    /// <summary>Base of the data sent with an event.</summary>
    public class BaseEventData
    {
        /// <summary>Data of an event sent by i_EventSystem.</summary>
        public BaseEventData(EventSystem i_EventSystem)
        {
        }
    }

    /// <summary>Data of a pointer event: where the pointer is, in screen pixels.</summary>
    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem i_EventSystem)
            : base(i_EventSystem)
        {
        }

        /// <summary>The pointer's current screen position.</summary>
        public Vector2 position { get; set; }
    }

    /// <summary>Base of the interfaces the event system sends to.</summary>
    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData i_EventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData i_EventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData i_EventData);
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData i_EventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData i_EventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData i_EventData);
    }
}
