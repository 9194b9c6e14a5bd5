using GoogleMobileAds.Api;
using System;
using UnityEngine;

/// <summary>
/// AdMob banner at the bottom of the screen. It is hidden while loading, and ShowBanner only
/// reveals it once OnAdLoaded has marked it available.
/// </summary>
public class AdMobBanner : MonoBehaviour, IAdBanner
{
    public string AndroidAdUnitID = "YOUR_ADMOB_ANDROID_BANNER_UNIT_ID";
    public string AppleAdUnitID = "YOUR_ADMOB_IOS_BANNER_UNIT_ID";
    private BannerView m_BannerView;
    private Color LogColor;

    public event Action<IAdBanner> OnBannerLoadedFirstTime;

    public event Action<IAdBanner> OnBannerLoaded;

    public event Action<IAdBanner> OnBannerFailedToLoad;

    public string Name => "AdMobBanner";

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
#if UNITY_EDITOR
        string unitId = AndroidAdUnitID;
#elif UNITY_ANDROID
        string unitId = AndroidAdUnitID;
#elif UNITY_IPHONE
        string unitId = AppleAdUnitID;
#else
        string unitId = AndroidAdUnitID;
#endif
        // This is set true here rather than in Awake, so the next successful load after each
        // Initialize raises OnBannerLoadedFirstTime again.
        IsBannerLoadedFirstTime = true;
        IsAdAvailable = false;
        IsAdVisible = false;

        m_BannerView = new BannerView(unitId, AdSize.SmartBanner, AdPosition.Bottom);
        m_BannerView.OnAdLoaded += OnAdLoaded;
        m_BannerView.OnAdFailedToLoad += OnAdFailedToLoad;

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Hiding before LoadAd keeps the banner off screen until ShowBanner or ShowBannerForced is
        // called.
        m_BannerView.Hide();
        // Load the banner with the request.
        m_BannerView.LoadAd(request);

        GameManager.Instance.LogColor("AdMobBanner - Initialize @ Banner Requested.", LogColor);
    }

    /// <summary>
    /// The handlers are detached before Destroy so the old view cannot call back into this object.
    /// Initialize then builds a new view and resets all flags.
    /// </summary>
    public void ReloadBannerRequest()
    {
        GameManager.Instance.LogColor("AdMobBanner - ReloadBannerRequest()", LogColor);
        if (m_BannerView != null)
        {
            m_BannerView.OnAdLoaded -= OnAdLoaded;
            m_BannerView.OnAdFailedToLoad -= OnAdFailedToLoad;
            m_BannerView.Destroy();
        }
        Initialize();
    }

    public void OnAdLoaded(object sender, System.EventArgs e) { OnAdLoaded(); }

    public void OnAdLoaded()
    {
        IsAdAvailable = true;
        GameManager.Instance.LogColor("AdMobBanner - OnAdLoaded @ a Banner was loaded!", LogColor);
        if (IsBannerLoadedFirstTime)
        {
            OnBannerLoadedFirstTime.InvokeSafe(this);
            IsBannerLoadedFirstTime = false;
        }
        OnBannerLoaded.InvokeSafe(this);
    }

    public void OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e) { OnAdFailedToLoad(e.Message); }

    public void OnAdFailedToLoad(string i_ErrorMessage)
    {
        GameManager.Instance.LogColor("AdMobBanner - OnAdFailedToLoad @ a Banner failed to load! Error: " + i_ErrorMessage, LogColor);
        IsAdAvailable = false;
        OnBannerFailedToLoad.InvokeSafe(this);
    }

    /// <summary>
    /// Hiding also clears IsAdAvailable, so ShowBanner will not show it again until another load
    /// succeeds. Use ShowBannerForced to bypass that check.
    /// </summary>
    public void HideBanner()
    {
        if (IsAdVisible)
        {
            GameManager.Instance.LogColor("AdMobBanner - Hiding Banner", LogColor);
            IsAdVisible = false;
            IsAdAvailable = false;
            m_BannerView.Hide();
        }        
    }

    /// <summary>
    /// This ignores IsAdAvailable and shows whatever view exists, even one that has not loaded yet.
    /// </summary>
    public void ShowBannerForced()
    {
        if (m_BannerView != null)
        {
            GameManager.Instance.LogColor("AdMobBanner - ShowBannerForced", LogColor);
            IsAdVisible = true;
            m_BannerView.Show();
        }
    }

    public void ShowBanner()
    {
        GameManager.Instance.LogColor("AdMobBanner - ShowBanner @ IsBannerVisible: " + IsAdVisible + " IsBannerAvailable : " + IsAdAvailable, LogColor);
        if (IsAdVisible == false && IsAdAvailable == true)
        {
            GameManager.Instance.LogColor("AdMobBanner - ShowBanner @ Showing Banner Ad and Invoking event.", LogColor);
            IsAdVisible = true;
            m_BannerView.Show();
        }
    }
}
