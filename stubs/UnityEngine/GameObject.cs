// Stand-in for the Unity engine's GameObject (engine not available here).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>How SendMessage and BroadcastMessage treat an object with no method of that name.</summary>
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    /// <summary>
    /// An object of a scene: a Transform (always its first component), more components, a tag, a
    /// layer and an active flag. A new GameObject is a root of the loaded scene; one made while a
    /// resource is created is an asset (a prefab: never woken, never found, kept across loads).
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        private readonly List<Type> m_TypesBeingAdded = new List<Type>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal readonly bool m_IsAsset;
        internal bool m_DontDestroyOnLoad;
        private string m_Tag = "Untagged";
        private int m_MessageMaskVersion = -1;
        private int m_MessageMask;
        private int m_ComponentsVersion;

        public GameObject(string i_Name)
        {
            name = i_Name;
            m_IsAsset = Engine.IsCreatingAsset;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            Engine.AddRoot(this);
        }

        public GameObject(string i_Name, params Type[] i_Components)
            : this(i_Name)
        {
            foreach (Type type in i_Components)
            {
                AddComponent(type);
            }
        }

        /// <summary>The object's Transform (a RectTransform for UI).</summary>
        public Transform transform
        {
            get { return m_Transform; }
        }

        /// <summary>This object's own active flag.</summary>
        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        /// <summary>Active itself and all its parents are active.</summary>
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                {
                    if (!t.m_GameObject.m_ActiveSelf)
                    {
                        return false;
                    }
                }

                return !m_IsDestroyed;
            }
        }

        public string tag
        {
            get { return m_Tag; }
            set { m_Tag = value ?? "Untagged"; }
        }

        public int layer { get; set; }

        public bool isStatic { get; set; }

        /// <summary>Activates or deactivates the object: components wake or sleep as it enters or leaves the active hierarchy.</summary>
        public void SetActive(bool i_Value)
        {
            if (m_ActiveSelf == i_Value || m_IsDestroyed)
            {
                return;
            }

            bool wasActive = activeInHierarchy;
            m_ActiveSelf = i_Value;
            Engine.OnActiveChanged(this, wasActive);
        }

        public bool CompareTag(string i_Tag)
        {
            return m_Tag == i_Tag;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>Adds a component of i_Type (and first the [RequireComponent] types it is missing).</summary>
        public Component AddComponent(Type i_Type)
        {
            if (i_Type == typeof(Transform))
            {
                return m_Transform;
            }

            if (i_Type == typeof(RectTransform))
            {
                return m_Transform as RectTransform ?? Transform.MakeRect(this);
            }

            // Types being added count as present, so requirements that name each other end.
            m_TypesBeingAdded.Add(i_Type);
            try
            {
                foreach (RequireComponent require in i_Type.GetCustomAttributes<RequireComponent>(true))
                {
                    foreach (Type required in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
                    {
                        if (required != null && GetComponent(required) == null && !m_TypesBeingAdded.Exists(i_Adding => required.IsAssignableFrom(i_Adding)))
                        {
                            AddComponent(required);
                        }
                    }
                }
            }
            finally
            {
                m_TypesBeingAdded.Remove(i_Type);
            }

            if (Engine.NeedsRectTransform(i_Type) && !(m_Transform is RectTransform))
            {
                Transform.MakeRect(this);
            }

            Component component = (Component)Activator.CreateInstance(i_Type, true);
            component.m_GameObject = this;
            m_Components.Add(component);
            m_ComponentsVersion++;
            Engine.OnComponentAdded(component);
            return component;
        }

        internal void AddClonedComponent(Component i_Component)
        {
            m_Components.Add(i_Component);
            m_ComponentsVersion++;
        }

        internal void RemoveComponent(Component i_Component)
        {
            m_Components.Remove(i_Component);
            m_ComponentsVersion++;
        }

        /// <summary>The first component that is a T (a class or an interface), or null.</summary>
        public T GetComponent<T>()
        {
            foreach (Component component in m_Components)
            {
                if (component is T found)
                {
                    return found;
                }
            }

            return default(T);
        }

        public Component GetComponent(Type i_Type)
        {
            foreach (Component component in m_Components)
            {
                if (i_Type.IsInstanceOfType(component))
                {
                    return component;
                }
            }

            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            collect(found, false, true);
            return found.ToArray();
        }

        /// <summary>The first T on this object or its descendants (active ones unless i_IncludeInactive).</summary>
        public T GetComponentInChildren<T>(bool i_IncludeInactive = false)
        {
            T[] found = GetComponentsInChildren<T>(i_IncludeInactive);
            return found.Length > 0 ? found[0] : default(T);
        }

        /// <summary>Every T on this object and its descendants, depth first (active ones unless i_IncludeInactive).</summary>
        public T[] GetComponentsInChildren<T>(bool i_IncludeInactive = false)
        {
            List<T> found = new List<T>();
            if (i_IncludeInactive || activeInHierarchy)
            {
                collect(found, i_IncludeInactive, false);
            }

            return found.ToArray();
        }

        /// <summary>The first T on this object or its ancestors that are active.</summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (t.m_GameObject.activeInHierarchy)
                {
                    T found = t.m_GameObject.GetComponent<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
            }

            return default(T);
        }

        private void collect<T>(List<T> i_Found, bool i_IncludeInactive, bool i_SelfOnly)
        {
            foreach (Component component in m_Components)
            {
                if (component is T found)
                {
                    i_Found.Add(found);
                }
            }

            if (i_SelfOnly)
            {
                return;
            }

            foreach (Transform child in m_Transform.m_Children)
            {
                if (i_IncludeInactive || child.m_GameObject.m_ActiveSelf)
                {
                    child.m_GameObject.collect(i_Found, i_IncludeInactive, false);
                }
            }
        }

        /// <summary>The active object of that name (or "Parent/Child" path) in the loaded scenes, or null.</summary>
        public static GameObject Find(string i_Name)
        {
            return Engine.FindGameObject(i_GameObject => i_GameObject.IsNamed(i_Name));
        }

        /// <summary>The first active object with that tag, or null.</summary>
        public static GameObject FindGameObjectWithTag(string i_Tag)
        {
            return Engine.FindGameObject(i_GameObject => i_GameObject.m_Tag == i_Tag);
        }

        /// <summary>True when the object is called i_Name, or i_Name is a path "A/B" ending at it.</summary>
        internal bool IsNamed(string i_Name)
        {
            string[] parts = i_Name.Split('/');
            Transform t = m_Transform;
            for (int i = parts.Length - 1; i >= 0; i--)
            {
                if (t == null || t.name != parts[i])
                {
                    return false;
                }

                t = t.m_Parent;
            }

            return true;
        }

        /// <summary>Calls the method of that name (any access) on every behaviour of this object, if it is active.</summary>
        public void SendMessage(string i_MethodName, object i_Value = null, SendMessageOptions i_Options = SendMessageOptions.RequireReceiver)
        {
            bool received = activeInHierarchy && Engine.SendMessage(this, i_MethodName, i_Value);
            checkReceiver(received, i_MethodName, i_Options);
        }

        /// <summary>SendMessage to this object and each active descendant.</summary>
        public void BroadcastMessage(string i_MethodName, object i_Value = null, SendMessageOptions i_Options = SendMessageOptions.RequireReceiver)
        {
            bool received = activeInHierarchy && broadcast(i_MethodName, i_Value);
            checkReceiver(received, i_MethodName, i_Options);
        }

        private bool broadcast(string i_MethodName, object i_Value)
        {
            bool received = Engine.SendMessage(this, i_MethodName, i_Value);
            foreach (Transform child in m_Transform.m_Children.ToArray())
            {
                if (child.m_GameObject.m_ActiveSelf && !child.m_IsDestroyed)
                {
                    received |= child.m_GameObject.broadcast(i_MethodName, i_Value);
                }
            }

            return received;
        }

        private void checkReceiver(bool i_Received, string i_MethodName, SendMessageOptions i_Options)
        {
            if (!i_Received && i_Options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + i_MethodName + " has no receiver!");
            }
        }

        /// <summary>Bits of Messages that some behaviour here answers (cached until the components change).</summary>
        internal int MessageMask
        {
            get
            {
                if (m_MessageMaskVersion != m_ComponentsVersion)
                {
                    m_MessageMask = 0;
                    foreach (Component component in m_Components)
                    {
                        if (component is MonoBehaviour)
                        {
                            m_MessageMask |= Messages.For(component.GetType()).Mask;
                        }
                    }

                    m_MessageMaskVersion = m_ComponentsVersion;
                }

                return m_MessageMask;
            }
        }
    }
}
