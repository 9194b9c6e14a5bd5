// Stand-in for the Unity engine's Transform and RectTransform (engine not available here).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Position, rotation and scale of a GameObject relative to its parent, and the hierarchy itself.
    /// World values compose the chain of parents (translation, rotation, scale).
    /// </summary>
    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        private Vector3 m_LocalPosition;
        private Quaternion m_LocalRotation = Quaternion.identity;
        private Vector3 m_LocalScale = Vector3.one;

        internal Transform()
        {
        }

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        /// <summary>The world scale: the local scales of the chain multiplied.</summary>
        public Vector3 lossyScale
        {
            get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
        }

        /// <summary>The point i_Point of this transform's space in world space.</summary>
        internal Vector3 TransformPoint(Vector3 i_Point)
        {
            Vector3 local = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, i_Point);
            return m_Parent == null ? local : m_Parent.TransformPoint(local);
        }

        /// <summary>The world point i_Point in this transform's space.</summary>
        internal Vector3 InverseTransformPoint(Vector3 i_Point)
        {
            Vector3 inParent = m_Parent == null ? i_Point : m_Parent.InverseTransformPoint(i_Point);
            Vector3 p = Quaternion.Inverse(m_LocalRotation) * (inParent - m_LocalPosition);
            return new Vector3(divide(p.x, m_LocalScale.x), divide(p.y, m_LocalScale.y), divide(p.z, m_LocalScale.z));
        }

        private static float divide(float i_Value, float i_By)
        {
            return i_By == 0f ? 0f : i_Value / i_By;
        }

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        /// <summary>The topmost ancestor (itself for a root).</summary>
        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.m_Parent != null)
                {
                    t = t.m_Parent;
                }

                return t;
            }
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        public Transform GetChild(int i_Index)
        {
            return m_Children[i_Index];
        }

        /// <summary>The child of that name, or the descendant at a path "A/B", or null.</summary>
        public Transform Find(string i_Name)
        {
            Transform current = this;
            foreach (string part in i_Name.Split('/'))
            {
                current = current.m_Children.Find(i_Child => i_Child.name == part);
                if (current == null)
                {
                    return null;
                }
            }

            return current;
        }

        public void SetParent(Transform i_Parent)
        {
            SetParent(i_Parent, true);
        }

        /// <summary>Moves under i_Parent (null: a root); keeps the world position, rotation and scale when i_WorldPositionStays.</summary>
        public void SetParent(Transform i_Parent, bool i_WorldPositionStays)
        {
            if (i_Parent == m_Parent || m_IsDestroyed)
            {
                return;
            }

            for (Transform t = i_Parent; t != null; t = t.m_Parent)
            {
                if (t == this)
                {
                    return;
                }
            }

            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            bool wasActive = m_GameObject.activeInHierarchy;
            bool wasKept = root.m_GameObject.m_DontDestroyOnLoad;

            if (m_Parent == null)
            {
                Engine.RemoveRoot(m_GameObject);
            }
            else
            {
                m_Parent.m_Children.Remove(this);
            }

            m_Parent = i_Parent;
            if (i_Parent == null)
            {
                m_GameObject.m_DontDestroyOnLoad = wasKept;
                Engine.AddRoot(m_GameObject);
            }
            else
            {
                i_Parent.m_Children.Add(this);
            }

            if (i_WorldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = i_Parent == null ? Vector3.one : i_Parent.lossyScale;
                m_LocalScale = new Vector3(divide(worldScale.x, parentScale.x), divide(worldScale.y, parentScale.y), divide(worldScale.z, parentScale.z));
            }

            Engine.OnActiveChanged(m_GameObject, wasActive);
        }

        /// <summary>Turns i_Angle degrees about i_Axis (in local space).</summary>
        public void Rotate(Vector3 i_Axis, float i_Angle)
        {
            m_LocalRotation = m_LocalRotation * Quaternion.AngleAxis(i_Angle, i_Axis);
        }

        /// <summary>Turns by the Euler angles i_EulerAngles (in local space).</summary>
        public void Rotate(Vector3 i_EulerAngles)
        {
            m_LocalRotation = m_LocalRotation * Quaternion.Euler(i_EulerAngles);
        }

        /// <summary>Replaces the plain Transform of i_GameObject by a RectTransform with the same place in the hierarchy.</summary>
        internal static RectTransform MakeRect(GameObject i_GameObject)
        {
            Transform old = i_GameObject.m_Transform;
            RectTransform rect = new RectTransform();
            rect.m_GameObject = i_GameObject;
            rect.m_LocalPosition = old.m_LocalPosition;
            rect.m_LocalRotation = old.m_LocalRotation;
            rect.m_LocalScale = old.m_LocalScale;
            rect.m_Parent = old.m_Parent;
            rect.m_Children.AddRange(old.m_Children);
            foreach (Transform child in rect.m_Children)
            {
                child.m_Parent = rect;
            }

            if (old.m_Parent != null)
            {
                old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rect;
            }

            old.m_IsDestroyed = true;
            i_GameObject.m_Transform = rect;
            i_GameObject.m_Components[0] = rect;
            return rect;
        }
    }

    /// <summary>The Transform of a UI object: a size, and a position measured from its parent's centre.</summary>
    public sealed class RectTransform : Transform
    {
        private Vector2 m_SizeDelta = new Vector2(100f, 100f);

        internal RectTransform()
        {
        }

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }

        /// <summary>The x and y of localPosition (anchors at the parent's centre).</summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        /// <summary>The rectangle around the centre pivot, sizeDelta big.</summary>
        public Rect rect
        {
            get { return new Rect(-m_SizeDelta.x / 2f, -m_SizeDelta.y / 2f, m_SizeDelta.x, m_SizeDelta.y); }
        }
    }
}
