// Stand-in for UnityEngine's image assets: Texture, Texture2D, RenderTexture, TextureFormat and Sprite
// (the engine is not available here; nothing is drawn, so every image stays blank).

namespace UnityEngine
{
    /// <summary>Pixel layouts a texture can be made with.</summary>
    public enum TextureFormat
    {
        ARGB32 = 5,
        RGB24 = 3,
        RGBA32 = 4
    }

    /// <summary>Base of the image assets: a size in pixels.</summary>
    public class Texture : Object
    {
        private int m_Width;
        private int m_Height;

        protected Texture(int i_Width, int i_Height)
        {
            m_Width = i_Width;
            m_Height = i_Height;
        }

        public virtual int width { get { return m_Width; } }
        public virtual int height { get { return m_Height; } }
    }

    /// <summary>A texture in memory; blank, since nothing is rendered here.</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int i_Width, int i_Height)
            : this(i_Width, i_Height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int i_Width, int i_Height, TextureFormat i_Format, bool i_MipMap)
            : base(i_Width, i_Height)
        {
        }

        /// <summary>Copies pixels from the active render target; with nothing rendered the texture stays blank.</summary>
        public void ReadPixels(Rect i_Source, int i_DestX, int i_DestY)
        {
        }

        /// <summary>Uploads changed pixels to the graphics card; there is none here.</summary>
        public void Apply()
        {
        }
    }

    /// <summary>An off-screen render target (a camera's targetTexture); nothing is drawn into it.</summary>
    public class RenderTexture : Texture
    {
        private static RenderTexture m_Active;

        static RenderTexture()
        {
            Host.Resetting += () => m_Active = null;
        }

        public RenderTexture(int i_Width, int i_Height, int i_Depth)
            : base(i_Width, i_Height)
        {
        }

        /// <summary>The render target ReadPixels reads from (null: the screen).</summary>
        public static RenderTexture active
        {
            get { return m_Active; }
            set { m_Active = value; }
        }
    }

    /// <summary>A 2D image used by UI Images; a blank placeholder here.</summary>
    public class Sprite : Object
    {
    }
}
