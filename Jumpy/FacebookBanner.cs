/*
 * Loads an Audience Network banner of 50-point height and marks it visible once shown. Initialize
 * creates the view, routes its load and failure callbacks to OnAdLoaded and OnAdFailedToLoad, and
 * starts the load. ReloadBannerRequest loads again into that same view, so it has an effect only
 * after Initialize. The first successful load after Initialize raises OnBannerLoadedFirstTime, and
 * every successful load raises OnBannerLoaded. HideBanner clears only IsAdVisible, so availability
 * stays set and ShowBanner can show again without a new load.
 */
using AudienceNetwork;
using System;
using UnityEngine;

public class FacebookBanner : MonoBehaviour, IAdBanner
{
    public string Placement_ID = "YOUR_AUDIENCE_NETWORK_PLACEMENT_ID";
    private AdView m_AdView;
    private Color LogColor;

    public event Action<IAdBanner> OnBannerLoadedFirstTime;

    public event Action<IAdBanner> OnBannerLoaded;

    public event Action<IAdBanner> OnBannerFailedToLoad;

    public string Name => "FacebookBanner";

    public bool IsAdAvailable { get; set; }

    public bool IsBannerLoadedFirstTime { get; set; }

    public bool IsAdVisible { get; set; }

    private void Awake()
    {
        LogColor = Color.cyan;
        IsBannerLoadedFirstTime = false;
        IsAdAvailable = false;
    }

    public void Initialize()
    {
        IsBannerLoadedFirstTime = true;
        IsAdAvailable = false;
        IsAdVisible = false;

        m_AdView = new AdView(Placement_ID, AdSize.BANNER_HEIGHT_50);
        m_AdView.Register(this.gameObject);

        // Both callbacks are assigned before LoadAd, so the load result is routed into OnAdLoaded
        // or OnAdFailedToLoad.
        m_AdView.AdViewDidLoad = delegate ()
        {
            this.OnAdLoaded();
        };

        m_AdView.AdViewDidFailWithError = delegate (string error)
        {
            this.OnAdFailedToLoad(error);
        };
        m_AdView.LoadAd();

        GameManager.Instance.LogColor("FacebookBanner - Initialize @ Banner Requested.", LogColor);
    }

    /// <summary>
    /// Does nothing before Initialize, since m_AdView is still null then. It reuses the existing
    /// view and callbacks and does not re-arm IsBannerLoadedFirstTime, so a successful reload
    /// raises only OnBannerLoaded.
    /// </summary>
    public void ReloadBannerRequest()
    {
        if (m_AdView != null)
        {
            GameManager.Instance.LogColor("FacebookBanner - ReloadBannerRequest()", LogColor);
            m_AdView.LoadAd();
        }
    }

    public void OnAdLoaded()
    {
        IsAdAvailable = true;
        GameManager.Instance.LogColor("FacebookBanner - OnAdLoaded @ a Banner was loaded!", LogColor);
        if (IsBannerLoadedFirstTime)
        {
            OnBannerLoadedFirstTime.InvokeSafe(this);
            IsBannerLoadedFirstTime = false;
        }
        OnBannerLoaded.InvokeSafe(this);
    }

    public void OnAdFailedToLoad(string i_Error)
    {
        GameManager.Instance.LogColor("FacebookBanner - OnAdFailedToLoad @ a Banner failed to load! Error: " + i_Error, LogColor);
        // After a failure ShowBanner refuses until a later load succeeds.
        IsAdAvailable = false;
        OnBannerFailedToLoad.InvokeSafe(this);
    }

    public void HideBanner()
    {
        if (IsAdVisible)
        {
            GameManager.Instance.LogColor("FacebookBanner - Hiding Banner", LogColor);
            IsAdVisible = false;
        }
    }

    public void ShowBanner()
    {
        GameManager.Instance.LogColor("FacebookBanner - ShowBanner @ IsBannerVisible: " + IsAdVisible + " IsBannerAvailable : " + IsAdAvailable, LogColor);
        // Only availability is checked, not visibility, so calling this while already visible
        // calls Show again.
        if (IsAdAvailable == true)
        {
            GameManager.Instance.LogColor("FacebookBanner - ShowBanner @ Showing Banner and Invoking event.", LogColor);
            IsAdVisible = true;
            m_AdView.Show(AudienceNetwork.Utility.AdUtility.height());
        }
    }
}
