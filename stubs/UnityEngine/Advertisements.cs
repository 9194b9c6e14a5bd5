// Stand-in for UnityEngine.Advertisements (Unity Ads): an ad stand-in; each ad shown prints one line.
using System;

namespace UnityEngine.Advertisements
{
    /// <summary>How a shown ad ended.</summary>
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    /// <summary>Options of Advertisement.Show: the callback told how the ad ended.</summary>
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    /// <summary>Unity Ads: an ad is always ready, and a shown ad is watched to the end.</summary>
    public static class Advertisement
    {
        public static bool IsReady()
        {
            return true;
        }

        public static void Show()
        {
            Host.Say("[UnityAds] ad shown");
        }

        /// <summary>Shows the ad of i_PlacementId (the default one when null) and reports ShowResult.Finished.</summary>
        public static void Show(string i_PlacementId, ShowOptions i_Options)
        {
            Host.Say("[UnityAds] ad shown" + (i_PlacementId != null ? " " + i_PlacementId : string.Empty));
            i_Options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
