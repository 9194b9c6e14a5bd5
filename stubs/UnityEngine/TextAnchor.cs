// Stand-in for UnityEngine's TextAnchor text alignment (the engine is not available here).
namespace UnityEngine
{
    /// <summary>Where text sits in its box.</summary>
    public enum TextAnchor
    {
        UpperLeft
    }
}
