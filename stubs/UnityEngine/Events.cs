// Stand-in for UnityEngine.Events: UnityAction delegates and UnityEvent listener lists
// (the engine is not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 i_Arg0);
    public delegate void UnityAction<T0, T1>(T0 i_Arg0, T1 i_Arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 i_Arg0, T1 i_Arg1, T2 i_Arg2);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 i_Arg0, T1 i_Arg1, T2 i_Arg2, T3 i_Arg3);

    /// <summary>
    /// Common base of the UnityEvents: a list of listeners called in the order they were added.
    /// A listener that throws is reported through Debug.LogException and the others still run.
    /// (An instantiated clone gets a fresh, empty event of the same type.)
    /// </summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        private readonly List<Delegate> m_Listeners = new List<Delegate>();

        /// <summary>Removes every listener added with AddListener.</summary>
        public void RemoveAllListeners()
        {
            m_Listeners.Clear();
        }

        protected void AddDelegate(Delegate i_Listener)
        {
            if (i_Listener != null)
            {
                m_Listeners.Add(i_Listener);
            }
        }

        protected void RemoveDelegate(Delegate i_Listener)
        {
            // Every registration of an equal delegate goes (same method and target).
            m_Listeners.RemoveAll(i_Registered => i_Registered.Equals(i_Listener));
        }

        /// <summary>Calls i_Call for each listener registered now; listeners added or removed meanwhile wait for the next Invoke.</summary>
        protected void InvokeEach<TDelegate>(Action<TDelegate> i_Call) where TDelegate : Delegate
        {
            Delegate[] listeners = m_Listeners.ToArray();
            foreach (Delegate listener in listeners)
            {
                try
                {
                    i_Call((TDelegate)listener);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }

    /// <summary>An event without arguments (a button's onClick, an inspector-wired callback).</summary>
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction i_Call) { AddDelegate(i_Call); }
        public void RemoveListener(UnityAction i_Call) { RemoveDelegate(i_Call); }
        public void Invoke() { InvokeEach<UnityAction>(i_Listener => i_Listener()); }
    }

    /// <summary>An event with one argument.</summary>
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> i_Call) { AddDelegate(i_Call); }
        public void Invoke(T0 i_Arg0) { InvokeEach<UnityAction<T0>>(i_Listener => i_Listener(i_Arg0)); }
    }

    /// <summary>An event with two arguments.</summary>
    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void Invoke(T0 i_Arg0, T1 i_Arg1) { InvokeEach<UnityAction<T0, T1>>(i_Listener => i_Listener(i_Arg0, i_Arg1)); }
    }

    /// <summary>An event with three arguments.</summary>
    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public void Invoke(T0 i_Arg0, T1 i_Arg1, T2 i_Arg2) { InvokeEach<UnityAction<T0, T1, T2>>(i_Listener => i_Listener(i_Arg0, i_Arg1, i_Arg2)); }
    }

    /// <summary>An event with four arguments.</summary>
    [Serializable]
    public class UnityEvent<T0, T1, T2, T3> : UnityEventBase
    {
        public void Invoke(T0 i_Arg0, T1 i_Arg1, T2 i_Arg2, T3 i_Arg3) { InvokeEach<UnityAction<T0, T1, T2, T3>>(i_Listener => i_Listener(i_Arg0, i_Arg1, i_Arg2, i_Arg3)); }
    }
}
