// Stand-in for the Unity engine's Resources and ScriptableObject (engine not available here).
using System;

namespace UnityEngine
{
    /// <summary>Assets by path, from the table the host fills (Host.RegisterResource).</summary>
    public static class Resources
    {
        /// <summary>The asset at i_Path as a T (for a prefab and a component type: that component of it), or null.</summary>
        public static T Load<T>(string i_Path) where T : Object
        {
            return (T)Load(i_Path, typeof(T));
        }

        public static Object Load(string i_Path, Type i_Type)
        {
            Object asset = Engine.LoadResource(i_Path);
            if (asset is GameObject prefab && typeof(Component).IsAssignableFrom(i_Type))
            {
                return prefab.GetComponent(i_Type);
            }

            return i_Type.IsInstanceOfType(asset) ? asset : null;
        }
    }

    /// <summary>A data asset (not on a GameObject), made with CreateInstance.</summary>
    public class ScriptableObject : Object
    {
        protected ScriptableObject()
        {
        }

        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        /// <summary>A new instance of i_Type through its parameterless constructor of any access.</summary>
        public static ScriptableObject CreateInstance(Type i_Type)
        {
            return (ScriptableObject)Activator.CreateInstance(i_Type, true);
        }
    }
}
