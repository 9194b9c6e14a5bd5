// Stand-in for the Unity engine's script attributes (engine not available here).
using System;

namespace UnityEngine
{
    /// <summary>Makes a private field serialized (Instantiate copies it); allowed on any declaration, as in Unity.</summary>
    public sealed class SerializeField : Attribute
    {
    }

    /// <summary>Hides a field in the inspector.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    /// <summary>Lets a script run in the editor; no meaning here.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    /// <summary>Base of inspector drawing attributes.</summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public abstract class PropertyAttribute : Attribute
    {
    }

    /// <summary>AddComponent first adds these component types when the object lacks them.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public Type m_Type1;
        public Type m_Type2;

        public RequireComponent(Type i_RequiredComponent)
        {
            m_Type0 = i_RequiredComponent;
        }

        public RequireComponent(Type i_RequiredComponent, Type i_RequiredComponent2)
        {
            m_Type0 = i_RequiredComponent;
            m_Type1 = i_RequiredComponent2;
        }

        public RequireComponent(Type i_RequiredComponent, Type i_RequiredComponent2, Type i_RequiredComponent3)
        {
            m_Type0 = i_RequiredComponent;
            m_Type1 = i_RequiredComponent2;
            m_Type2 = i_RequiredComponent3;
        }
    }
}
