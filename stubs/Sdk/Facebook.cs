// Stand-in for the Facebook SDK for Unity (Facebook.Unity), which is not available here: app activation prints
// what it would send.
using Sdk;

namespace Facebook.Unity
{
    /// <summary>The Facebook SDK's entry point (stand-in).</summary>
    public static class FB
    {
        /// <summary>Reports an app activation to Facebook's analytics.</summary>
        public static void ActivateApp()
        {
            ServiceLine.Say("[Facebook] app activated");
        }
    }
}
