// Stand-in for the Unity engine's Object, the base of everything the engine owns (engine not available here).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Base of the engine's objects: a name, Unity's "fake null" (a destroyed object equals null and
    /// tests false), and the static Destroy / Instantiate / Find helpers every script inherits.
    /// </summary>
    public class Object
    {
        private static int m_NextInstanceId;
        private readonly int m_InstanceId = ++m_NextInstanceId;
        private string m_Name = string.Empty;

        /// <summary>Set once the object is gone; from then on it compares equal to null.</summary>
        internal bool m_IsDestroyed;

        /// <summary>The object's name (for components, their GameObject's name).</summary>
        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return m_Name;
        }

        internal virtual void SetName(string i_Name)
        {
            m_Name = i_Name ?? string.Empty;
        }

        /// <summary>A number unique to this object; newer objects have higher numbers.</summary>
        public int GetInstanceID()
        {
            return m_InstanceId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        private static bool isNull(Object i_Object)
        {
            return ReferenceEquals(i_Object, null) || i_Object.m_IsDestroyed;
        }

        public static bool operator ==(Object i_A, Object i_B)
        {
            bool aNull = isNull(i_A), bNull = isNull(i_B);
            return aNull || bNull ? aNull && bNull : ReferenceEquals(i_A, i_B);
        }

        public static bool operator !=(Object i_A, Object i_B)
        {
            return !(i_A == i_B);
        }

        /// <summary>False for null and for a destroyed object.</summary>
        public static implicit operator bool(Object i_Object)
        {
            return !isNull(i_Object);
        }

        /// <summary>Destroys the object at the end of this frame, or i_Delay (scaled) seconds later.</summary>
        public static void Destroy(Object i_Object, float i_Delay = 0f)
        {
            if (!isNull(i_Object))
            {
                Engine.ScheduleDestroy(i_Object, i_Delay);
            }
        }

        /// <summary>Keeps the root GameObject (of a GameObject or component) across scene loads.</summary>
        public static void DontDestroyOnLoad(Object i_Object)
        {
            GameObject gameObject = i_Object as GameObject ?? (i_Object as Component)?.gameObject;
            if (gameObject == null)
            {
                return;
            }

            if (gameObject.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }

            gameObject.m_DontDestroyOnLoad = true;
        }

        /// <summary>A copy of i_Original (a GameObject or component: its whole GameObject hierarchy).</summary>
        public static Object Instantiate(Object i_Original)
        {
            return Cloner.Instantiate(i_Original, null);
        }

        public static T Instantiate<T>(T i_Original) where T : Object
        {
            return (T)Cloner.Instantiate(i_Original, null);
        }

        public static T Instantiate<T>(T i_Original, Vector3 i_Position, Quaternion i_Rotation) where T : Object
        {
            return (T)Cloner.Instantiate(i_Original, new Pose(i_Position, i_Rotation));
        }

        /// <summary>The first component of type T on an active object of the loaded scenes (null if none).</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        /// <summary>The first component (or GameObject) of i_Type among the active objects of the loaded scenes.</summary>
        public static Object FindObjectOfType(Type i_Type)
        {
            return Engine.FindObjectOfType(i_Type);
        }
    }

    /// <summary>A world position and rotation given to Instantiate.</summary>
    internal sealed class Pose
    {
        public readonly Vector3 Position;
        public readonly Quaternion Rotation;

        public Pose(Vector3 i_Position, Quaternion i_Rotation)
        {
            Position = i_Position;
            Rotation = i_Rotation;
        }
    }
}
