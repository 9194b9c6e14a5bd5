// Helper of the service stand-ins in this folder (not a stand-in itself): their console lines.
using UnityEngine;

namespace Sdk
{
    /// <summary>Console lines of the service stand-ins.</summary>
    internal static class ServiceLine
    {
        /// <summary>Prints one console line through the host, with line breaks of the text flattened.</summary>
        internal static void Say(string i_Line)
        {
            Host.Say((i_Line ?? string.Empty).Replace("\r", string.Empty).Replace("\n", " "));
        }
    }
}
