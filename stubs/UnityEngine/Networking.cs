// Stand-in for the namespace UnityEngine.Networking, only named in a using directive by the game.
namespace UnityEngine.Networking
{
    /// <summary>Declares the namespace; nothing of it is used.</summary>
    internal static class NetworkingNamespace
    {
    }
}
