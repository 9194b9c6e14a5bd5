// Stand-in for the Unity engine's Camera (engine not available here; nothing is drawn).
namespace UnityEngine
{
    /// <summary>An orthographic view of the world: maps world points to the viewport and back.</summary>
    public sealed class Camera : Behaviour
    {
        private bool m_IsAspectSet;
        private float m_Aspect;

        /// <summary>The first enabled Camera on an active object tagged "MainCamera", or null.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera camera in Engine.Cameras)
                {
                    if (!camera.m_IsDestroyed && camera.isActiveAndEnabled && camera.CompareTag("MainCamera"))
                    {
                        return camera;
                    }
                }

                return null;
            }
        }

        public bool orthographic { get; set; } = true;

        /// <summary>Half the view's height in world units.</summary>
        public float orthographicSize { get; set; } = 5f;

        /// <summary>Width over height; Screen.width / Screen.height unless set.</summary>
        public float aspect
        {
            get { return m_IsAspectSet ? m_Aspect : (float)Screen.width / Screen.height; }
            set
            {
                m_Aspect = value;
                m_IsAspectSet = true;
            }
        }

        /// <summary>Where the camera would draw to; nothing is drawn here.</summary>
        public RenderTexture targetTexture { get; set; }

        /// <summary>Draws the view into targetTexture; nothing is drawn here.</summary>
        public void Render()
        {
        }

        /// <summary>The point in viewport space: (0,0) bottom left, (1,1) top right; z is the distance in front.</summary>
        public Vector3 WorldToViewportPoint(Vector3 i_Position)
        {
            return GetView().ToViewport(i_Position);
        }

        /// <summary>The world point of a screen pixel position; z is the distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 i_Position)
        {
            float x = (i_Position.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect;
            float y = (i_Position.y / Screen.height - 0.5f) * 2f * orthographicSize;
            return transform.position + transform.rotation * new Vector3(x, y, i_Position.z);
        }

        /// <summary>True when i_Position falls inside the viewport (0..1 in x and y).</summary>
        internal bool IsInView(Vector3 i_Position)
        {
            return GetView().Contains(i_Position);
        }

        internal View GetView()
        {
            return new View(Quaternion.Inverse(transform.rotation), transform.position, 2f * orthographicSize * aspect, 2f * orthographicSize);
        }

        /// <summary>The camera's place and extent, taken once to map many points.</summary>
        internal struct View
        {
            private readonly Quaternion m_Inverse;
            private readonly Vector3 m_Origin;
            private readonly float m_Width;
            private readonly float m_Height;

            public View(Quaternion i_Inverse, Vector3 i_Origin, float i_Width, float i_Height)
            {
                m_Inverse = i_Inverse;
                m_Origin = i_Origin;
                m_Width = i_Width;
                m_Height = i_Height;
            }

            /// <summary>local = inverse(rotation) × (point − position); x = local.x / width + 0.5, y = local.y / height + 0.5.</summary>
            public Vector3 ToViewport(Vector3 i_Position)
            {
                Vector3 local = m_Inverse * (i_Position - m_Origin);
                return new Vector3(local.x / m_Width + 0.5f, local.y / m_Height + 0.5f, local.z);
            }

            public bool Contains(Vector3 i_Position)
            {
                Vector3 point = ToViewport(i_Position);
                return point.x >= 0f && point.x <= 1f && point.y >= 0f && point.y <= 1f;
            }
        }
    }
}
