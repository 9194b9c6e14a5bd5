using GoogleMobileAds.Api;
using System;
using UnityEngine;

public class AdMobInterstitial : MonoBehaviour, IAdNetwork
{
    public string AndroidAdUnitID = "YOUR_ADMOB_ANDROID_INTERSTITIAL_UNIT_ID";
    public string AppleAdUnitID = "YOUR_ADMOB_IOS_INTERSTITIAL_UNIT_ID";
    private InterstitialAd m_InterstitialAd;
    private Color LogColor;

    public event Action<IAdNetwork> OnAdLoadedSuccessfully;

    public string Name => "AdMobInterstitial";

    public bool IsInitiialized { get; set; }

    public bool IsAdAvailable { get; set; }

    public bool IsAdVisible { get; set; }

    private void Awake()
    {
        LogColor = Helper.GetColor("#BBDAFFFF");
        IsInitiialized = false;
    }

    public void Initialize()
    {
        IsInitiialized = true;
        IsAdAvailable = false;
        createInterstitial();
    }

    private void createInterstitial()
    {
#if UNITY_EDITOR
        string adUnitId = AndroidAdUnitID;
#elif UNITY_ANDROID
        string adUnitId = AndroidAdUnitID;
#elif UNITY_IPHONE
        string adUnitId = AppleAdUnitID;
#else
        string adUnitId = AndroidAdUnitID;
#endif
        // Create an interstitial.
        m_InterstitialAd = new InterstitialAd(adUnitId);

        // Register for ad events.
        m_InterstitialAd.OnAdLoaded += InterstitialAd_AdLoaded;
        m_InterstitialAd.OnAdClosed += InterstitialAd_AdClosed;
        m_InterstitialAd.OnAdFailedToLoad += InterstitialAd_AdFailedToLoad;

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();

        // Load the interstitial with the request.
        m_InterstitialAd.LoadAd(request);

        GameManager.Instance.LogColor("AdMob - Initialize @ Interstitial Requested.", LogColor);
    }

    private void InterstitialAd_AdLoaded(object sender, EventArgs e)
    {
        IsAdAvailable = true;
        GameManager.Instance.LogColor("AdMob - Interstitial Loaded @ Ad is Available", LogColor);
        OnAdLoadedSuccessfully.InvokeSafe(this);
    }

    private void InterstitialAd_AdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        GameManager.Instance.LogColor("AdMob - Interstitial Failed To Load", LogColor);
    }

    public void ShowAd()
    {
        if (m_InterstitialAd.IsLoaded())
        {
            m_InterstitialAd.Show();
            IsAdAvailable = false;
        }
    }

    private void InterstitialAd_AdClosed(object sender, EventArgs e)
    {
        RetryRequest();
    }

    public void RetryRequest()
    {
        if (m_InterstitialAd != null)
        {
            m_InterstitialAd.OnAdLoaded -= InterstitialAd_AdLoaded;
            m_InterstitialAd.OnAdClosed -= InterstitialAd_AdClosed;
            m_InterstitialAd.OnAdFailedToLoad -= InterstitialAd_AdFailedToLoad;
            m_InterstitialAd.Destroy();
        }

        createInterstitial();
    }
}
