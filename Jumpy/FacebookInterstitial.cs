/*
 * Wraps an Audience Network InterstitialAd as an IAdNetwork source. Initialize creates and loads
 * the first ad, and createInterstitial wires the load, failure and close callbacks. A successful
 * load sets IsAdAvailable and raises OnAdLoadedSuccessfully. ShowAd either shows a loaded ad or
 * requests a load. Closing an ad unsubscribes and disposes the old InterstitialAd before a fresh
 * one is created and loaded.
 */
using System;
using UnityEngine;
using AudienceNetwork;

public class FacebookInterstitial : MonoBehaviour, IAdNetwork
{
    #region Members, Delegates and References
    private InterstitialAd m_InterstitialAd;
    private Color LogColor;
    public string Placement_ID = "YOUR_FACEBOOK_PLACEMENT_ID";
    public event Action<IAdNetwork> OnAdLoadedSuccessfully;
    #endregion

    #region Properties
    public string Name { get { return "FacebookInterstitial"; } }
    public bool IsInitiialized { get; set; }
    public bool IsAdAvailable { get; set; }
    public bool IsAdVisible { get; set; }
    #endregion

    #region Unity Event Functions
    private void Awake()
    {
        LogColor = Helper.GetColor("#BBDAFFFF");
        IsInitiialized = false;
    }
    #endregion

    #region Private Methods
    public void Initialize()
    {
        IsInitiialized = true;
        IsAdAvailable = false;
        createInterstitial();
    }

    private void createInterstitial()
    {
        // Each call builds a new ad object; RetryRequest detaches and disposes the previous one
        // before calling here.
        m_InterstitialAd = new InterstitialAd(Placement_ID);

        m_InterstitialAd.Register(this.gameObject);

        // Set delegates to get notified on changes or when the user interact with the ad.
        m_InterstitialAd.InterstitialAdDidLoad += this.InterstitialAd_AdLoaded;
        m_InterstitialAd.InterstitialAdDidFailWithError += this.InterstitialAd_AdFailedToLoad;
        m_InterstitialAd.InterstitialAdDidClose += this.InterstitialAd_AdClosed;

        // Initiate the request to load the ad.
        m_InterstitialAd.LoadAd();
        GameManager.Instance.LogColor("FacebookInterstitial - Initialize @ Interstitial Requested.", LogColor);
    }
    #endregion

    #region Private Methods - Event Handlers
    private void InterstitialAd_AdLoaded()
    {
        IsAdAvailable = true;
        GameManager.Instance.LogColor("FacebookInterstitial - Interstitial Loaded @ an Ad was loaded!", LogColor);
        OnAdLoadedSuccessfully.InvokeSafe(this);
    }

    /// <summary>
    /// A failure is only logged: IsAdAvailable stays false and no new load is requested here, so
    /// the next LoadAd comes from ShowAd.
    /// </summary>
    public void InterstitialAd_AdFailedToLoad(string i_Error)
    {
        GameManager.Instance.LogColor("FacebookInterstitial - Interstitial FailedToLoad @ an Ad failed to load! Error: "+i_Error, LogColor);
    }
    #endregion

    #region Public Methods
    public void ShowAd()
    {
        // Without a loaded ad, this call requests one instead of showing. The ad can appear only
        // on a later ShowAd, after the load callback has run.
        if (IsAdAvailable)
        {
            m_InterstitialAd.Show();
            IsAdAvailable = false;
        }
        else
        {
            m_InterstitialAd.LoadAd();
        }
    }

    private void InterstitialAd_AdClosed()
    {
        RetryRequest();
    }

    public void RetryRequest()
    {
        // Handlers are removed before Dispose so the old object no longer calls into this
        // component.
        if (m_InterstitialAd != null)
        {
            // Clean up the old ad before we load a new one.
            m_InterstitialAd.InterstitialAdDidLoad -= this.InterstitialAd_AdLoaded;
            m_InterstitialAd.InterstitialAdDidFailWithError -= this.InterstitialAd_AdFailedToLoad;
            m_InterstitialAd.InterstitialAdDidClose -= this.InterstitialAd_AdClosed;
            m_InterstitialAd.Dispose();
        }
        createInterstitial();
    }
    #endregion
}
