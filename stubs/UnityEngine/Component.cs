// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour (engine not available here).
using System;
using System.Collections;

namespace UnityEngine
{
    /// <summary>A part of a GameObject; the lookups forward to it.</summary>
    public class Component : Object
    {
        internal GameObject m_GameObject;

        /// <summary>Set when the component has been woken (Awake sent, or registered for engine components).</summary>
        internal bool m_IsAwake;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return m_GameObject.m_Transform; }
        }

        internal override string GetName()
        {
            return m_GameObject != null ? m_GameObject.name : base.GetName();
        }

        internal override void SetName(string i_Name)
        {
            if (m_GameObject != null)
            {
                m_GameObject.name = i_Name;
            }
        }

        public bool CompareTag(string i_Tag)
        {
            return m_GameObject.CompareTag(i_Tag);
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return m_GameObject.GetComponents<T>();
        }

        public T[] GetComponentsInChildren<T>(bool i_IncludeInactive = false)
        {
            return m_GameObject.GetComponentsInChildren<T>(i_IncludeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return m_GameObject.GetComponentInParent<T>();
        }

        public void BroadcastMessage(string i_MethodName, SendMessageOptions i_Options)
        {
            m_GameObject.BroadcastMessage(i_MethodName, null, i_Options);
        }
    }

    /// <summary>A component that can be switched off: OnEnable / OnDisable follow enabled while its object is active.</summary>
    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        /// <summary>Set while OnEnable has been sent and OnDisable not yet.</summary>
        internal bool m_IsEnabledSent;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled != value)
                {
                    m_Enabled = value;
                    Engine.OnEnabledChanged(this);
                }
            }
        }

        /// <summary>Enabled and on an object active in the hierarchy.</summary>
        public bool isActiveAndEnabled
        {
            get { return m_Enabled && !m_IsDestroyed && m_GameObject.activeInHierarchy; }
        }
    }

    /// <summary>
    /// Base of the game's scripts. The engine sends Awake, OnEnable, Start, Update, LateUpdate, OnDisable,
    /// OnDestroy and the other messages to methods of those names of any access; runs coroutines and invokes.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool m_IsStarted;
        internal bool m_IsStartQueued;
        internal Action m_Update;
        internal Action m_LateUpdate;

        /// <summary>Runs i_Routine as a coroutine: at once up to its first yield, then as it asks.</summary>
        public Coroutine StartCoroutine(IEnumerator i_Routine)
        {
            if (i_Routine == null)
            {
                return null;
            }

            if (!m_GameObject.activeInHierarchy || m_IsDestroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }

            return Engine.StartCoroutine(this, i_Routine);
        }

        /// <summary>Stops every coroutine of this behaviour.</summary>
        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this);
        }

        /// <summary>Calls the method of that name in i_Time seconds, then every i_RepeatRate seconds.</summary>
        public void InvokeRepeating(string i_MethodName, float i_Time, float i_RepeatRate)
        {
            Engine.AddInvoke(this, i_MethodName, i_Time, i_RepeatRate);
        }

        /// <summary>Cancels every pending invoke of this behaviour.</summary>
        public void CancelInvoke()
        {
            Engine.CancelInvoke(this, null);
        }

        public void CancelInvoke(string i_MethodName)
        {
            Engine.CancelInvoke(this, i_MethodName);
        }
    }
}
