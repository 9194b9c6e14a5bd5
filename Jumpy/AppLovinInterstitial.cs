/*
 * Wraps the AppLovin SDK as an IAdNetwork interstitial source. Initialize sets the SDK key,
 * requests the first interstitial and registers this GameObject's name as the listener target.
 * onAppLovinEventReceived turns SDK event strings into IsAdAvailable changes and the
 * OnAdLoadedSuccessfully notification. ShowAd uses up the loaded ad, and closing it starts the
 * next preload.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

public class AppLovinInterstitial : MonoBehaviour, IAdNetwork
{
    #region Members, Delegates and References
    private Color LogColor;
    public string AdUnitID = "YOUR_APPLOVIN_SDK_KEY";
    /// <summary>
    /// Raised with this instance only from the load branch of onAppLovinEventReceived.
    /// </summary>
    public event Action<IAdNetwork> OnAdLoadedSuccessfully;
    #endregion

    #region Properties
    public string Name { get { return "AppLovin"; } }
    public bool IsAdAvailable { get; set; }
    #endregion

    #region Unity Event Functions
    private void Awake()
    {
        LogColor = Helper.GetColor("#BBDAFFFF");
    }
    #endregion

    #region Private Methods
    public void Initialize()
    {
        IsAdAvailable = false;

        AppLovin.SetSdkKey(AdUnitID);
        AppLovin.InitializeSdk();
        AppLovin.PreloadInterstitial();
        AppLovin.SetUnityAdListener(gameObject.name);
    }

    /// <summary>
    /// Branches are tested in order by substring, so the first matching tag wins. Only the failure
    /// tag needs an exact match, and a failure leaves IsAdAvailable unchanged.
    /// </summary>
    private void onAppLovinEventReceived(string ev)
    {
        if (ev.Contains("DISPLAYEDINTER"))
        {
            GameManager.Instance.LogColor("AppLovin - onAppLovinEventReceived @ Ad was shown", LogColor);
        }
        else if (ev.Contains("HIDDENINTER"))
        {
            GameManager.Instance.LogColor("AppLovin - onAppLovinEventReceived @ Ad was closed", LogColor);
            // Preloading after a close puts the next interstitial on the way before ShowAd is
            // called again.
            AppLovin.PreloadInterstitial();
        }
        else if (ev.Contains("LOADEDINTER"))
        {
            GameManager.Instance.LogColor("AppLovin - onAppLovinEventReceived @ Ad is Available", LogColor);
            IsAdAvailable = true;
            OnAdLoadedSuccessfully.InvokeSafe(this);
        }
        else if (String.Equals(ev, "LOADINTERFAILED"))
        {
            GameManager.Instance.LogColor("AppLovin - onAppLovinEventReceived @ Ad failed to loaded", LogColor);
        }
    }
    #endregion

    #region Public Methods
    public void ShowAd()
    {
        AppLovin.ShowInterstitial();
        // Cleared right after showing; it becomes true again only when a later load event arrives.
        IsAdAvailable = false;
    }
    #endregion
}
