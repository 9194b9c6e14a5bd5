// Stand-in for UnityEngine's image assets: Texture, Texture2D, RenderTexture, TextureFormat and Sprite
// (the engine is not available here; nothing is drawn, so every image stays blank).

namespace UnityEngine
{
    /// <summary>Pixel layouts a texture can be made with.</summary>
    public enum TextureFormat
    {
        RGB24 = 3
    }

    /// <summary>Base of the image assets.</summary>
    public class Texture : Object
    {
    }

    /// <summary>A texture in memory; blank, since nothing is rendered here.</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int i_Width, int i_Height, TextureFormat i_Format, bool i_MipMap)
        {
        }

        /// <summary>Copies pixels from the active render target; with nothing rendered the texture stays blank.</summary>
        public void ReadPixels(Rect i_Source, int i_DestX, int i_DestY)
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
