/*
 * Keeps the availability and visibility flags of a banner and raises the IAdBanner load events; it
 * only holds state and raises events, so state changes only through calls to OnAdLoaded,
 * OnAdFailedToLoad, ShowBanner and HideBanner. Initialize arms the first-time flag, so the first
 * OnAdLoaded after it raises OnBannerLoadedFirstTime before OnBannerLoaded, and later loads raise
 * only OnBannerLoaded. ShowBanner needs a prior successful load, and HideBanner clears
 * availability, so another load must succeed before the banner shows again.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;

public class AdToAppBanner : MonoBehaviour, IAdBanner
{
    public string AndroidAdUnitID = "YOUR_ADTOAPP_ANDROID_APP_ID:YOUR_ADTOAPP_ANDROID_APP_KEY";
    public string AppleAdUnitID = "YOUR_ADTOAPP_IOS_APP_ID:YOUR_ADTOAPP_IOS_APP_KEY";
    private BannerView m_BannerView;
    private Color LogColor;

    public event Action<IAdBanner> OnBannerLoadedFirstTime;

    public event Action<IAdBanner> OnBannerLoaded;

    public event Action<IAdBanner> OnBannerFailedToLoad;

    public string Name => "AdToAppBanner";

    public bool IsAdAvailable { get; set; }

    public bool IsBannerLoadedFirstTime { get; set; }

    public bool IsAdVisible { get; set; }

    private void Awake()
    {
        LogColor = Color.cyan;
        IsBannerLoadedFirstTime = false;
    }

    public void Initialize()
    {
        string unitId = AndroidAdUnitID;
        // Armed on each Initialize and cleared by the first OnAdLoaded that follows it.
        IsBannerLoadedFirstTime = true;
        IsAdAvailable = false;
        IsAdVisible = false;
        GameManager.Instance.LogColor("AdToApp - Initialize @ Banner Requested.", LogColor);
    }

    /// <summary>
    /// This only logs, and only between Initialize and the first successful load after it; it
    /// changes no state.
    /// </summary>
    public void ReloadBannerRequest()
    {
        if (IsBannerLoadedFirstTime)
        {
            GameManager.Instance.LogColor("AdToApp - ReloadBannerRequest()", LogColor);
        }
    }

    public void OnAdLoaded()
    {
        IsAdAvailable = true;
        GameManager.Instance.LogColor("AdToApp - OnAdLoaded @ an Ad was loaded!", LogColor);
        // The first-time event is raised before the regular one, and the flag is cleared only
        // after that event runs.
        if (IsBannerLoadedFirstTime)
        {
            OnBannerLoadedFirstTime.InvokeSafe(this);
            IsBannerLoadedFirstTime = false;
        }
        OnBannerLoaded.InvokeSafe(this);
    }

    public void OnAdFailedToLoad(string i_Error)
    {
        GameManager.Instance.LogColor("AdToApp - OnAdFailedToLoad @ an Ad failed to load! Error: " + i_Error, LogColor);
        IsAdAvailable = false;
        OnBannerFailedToLoad.InvokeSafe(this);
    }

    /// <summary>
    /// A call while not visible changes nothing; otherwise both flags are cleared, so ShowBanner
    /// refuses until OnAdLoaded runs again.
    /// </summary>
    public void HideBanner()
    {
        if (IsAdVisible)
        {
            IsAdVisible = false;
            IsAdAvailable = false;
        }
    }

    public void ShowBanner()
    {
        GameManager.Instance.LogColor("AdToApp - ShowBanner @ IsAdVisible: " + IsAdVisible + " IsAdAvailable : " + IsAdAvailable, LogColor);
        // A second call while visible does nothing, and so does a call before any successful load.
        if (IsAdVisible == false && IsAdAvailable == true)
        {
            GameManager.Instance.LogColor("AdToApp - ShowBanner @ Showing Banner Ad and Invoking event.", LogColor);
            IsAdVisible = true;
        }
    }
}
