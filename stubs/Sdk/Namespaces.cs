// Stand-ins for namespaces of plug-ins the game only names in using directives (Kyub.AdMob, MELVANOR,
// frame8.ScrollRectItemsAdapter.Util): declared so the usings resolve, nothing more.

namespace Kyub.AdMob
{
    /// <summary>Placeholder so the namespace exists.</summary>
    internal static class NamespacePlaceholder
    {
    }
}

namespace MELVANOR
{
    /// <summary>Placeholder so the namespace exists.</summary>
    internal static class NamespacePlaceholder
    {
    }
}

namespace frame8.ScrollRectItemsAdapter.Util
{
    /// <summary>Placeholder so the namespace exists.</summary>
    internal static class NamespacePlaceholder
    {
    }
}
