/*
 * Decides which ad networks start, which banner is shown and when interstitials appear in a Unity
 * scene. At start a coroutine fetches a binary string of network bits from a server, then
 * initializes each enabled banner and interstitial network with short delays and subscribes to
 * banner events, the game-over event and the Soomla ads-balance event. Banner load and failure
 * callbacks try to keep one of the AdMob and Facebook banners visible, falling back to the other
 * or to a 60-second reload timer. Game overs are counted, and on set counts an interstitial is
 * taken from a queue of available networks or a Unity Ads video is shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Soomla;

using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;


public class AdsManager : MonoBehaviour {

	/// <summary>
	/// Each network owns its own bit, so one server byte can switch them independently; all eight
	/// values fit in the byte held by m_AdsNetworkBits.
	/// </summary>
	[Flags]
	public enum AdsNetworks {
		None = 0,
		AdmobBannerBit = 1 << 0,
		FacebookBannerBit = 1 << 1,
		StartAppBanner = 1 << 2,
		AdmobInterstitial = 1 << 3,
		FacebookInterstitial = 1 << 4,
		StartAppInterstitial = 1 << 5,
		AppLovinInterstitial = 1 << 6,
		SuperSonicInterstitial = 1 << 7,
	}

	public event Action OnBannerShow;
	public event Action OnBannerHide;

	public AdMobBanner AdMobBanner;
	public FacebookBanner FacebookBanner;
	public AdMobInterstitial AdMobInterstitial;
	public FacebookInterstitial FacebookInterstitial;
	public AppLovinInterstitial AppLovinInterstitial;

	private bool m_IsTryingToReloadBanners = false;

	private static AdsManager m_Instance = null;
	public static AdsManager Instance {
		get {
			// Looks the component up lazily and caches it; if no AdsManager exists in the scene
			// the lookup returns null and is retried on the next access.
			m_Instance = (m_Instance == null) ? FindObjectOfType<AdsManager> () : m_Instance;
			return m_Instance;
		}
	}
  public bool AreAdsEnabled = true;
	/// <summary>
	/// All eight bits set, so every network counts as enabled unless the server returns a string
	/// that parses.
	/// </summary>
	private byte m_AdsNetworkBits = Convert.ToByte("11111111", 2); // Initial Defaults

	/// <summary>
	/// Set by OnAdsBalanceChange and read before any banner or interstitial is shown.
	/// </summary>
	private bool m_AreSoomlaAdsAllowed = true;

	/// <summary>
	/// The ads queue.
	/// </summary>
	private Queue m_AdsQueue = new Queue(30);

	/// <summary>
	/// Counts game overs in a cycle of ten: the value goes 0..9, ads fire at 2, 6 and 9, then it
	/// wraps to 0, so the first ad comes on the third game over.
	/// </summary>
	private int m_TotalAttempts = 0; // Don't show on first Game Over

	private Color LogColor;

	private AdsManager() {
	}

	private void Awake() {
		LogColor = Helper.GetColor("#D200A0FF");
	}


	/// <summary>
	/// Gets the ads network bits - Server
	/// </summary>
	/// <returns>The ads network bits.</returns>
	private IEnumerator getAdsNetworkBits() {
		GameManager.Instance.LogColor("getAdsNetworkBits @ Sending http request", Color.red);
		// Resetting first means a failed or unparsable request falls back to every network enabled
		// instead of keeping an earlier result.
		m_AdsNetworkBits = Convert.ToByte("11111111", 2); // Reset to default on each request

		WWW www = new WWW(Constants.AdsNetworksBitsURL);
		yield return www;

		try {
			if (!String.IsNullOrEmpty(www.error) || String.IsNullOrEmpty(www.text)) {
				GameManager.Instance.LogColor("getNetworkBits @ WWW Error: " + www.error, Color.red);
			} else {
        // Parses the body as base 2, e.g. "00001001" gives 9, enabling the AdMob banner and AdMob
        // interstitial only; non-binary characters or more than eight digits throw and are caught
        // below, leaving the default.
        m_AdsNetworkBits = Convert.ToByte(www.text, 2);
				GameManager.Instance.LogColor("getAdsNetworkBits @ Successfully recieved, AdsNetworkBits: " + Convert.ToString(m_AdsNetworkBits, 2), Color.red);
			}
		} catch (Exception e) {
			GameManager.Instance.LogColor("getAdsNetworkBits @ www.text: " + www.text  + " Error: " + e.Message, Color.red);
		}

		yield return null;
	}


	/// <summary>
	/// Determines whether the i_Bit1 is equals to i_Bit2.
	/// </summary>
	/// <returns><c>true</c> if this instance is bit equal the specified i_Bit1 i_Bit2; otherwise, <c>false</c>.</returns>
	/// <param name="i_Bit1">I bit1.</param>
	/// <param name="i_Bit2">I bit2.</param>
	private bool isBitEqual (int i_Bit1, AdsNetworks i_Bit2) {
		// True only when every bit of i_Bit2 is set in i_Bit1; for example 9 & 8 == 8 passes for
		// AdmobInterstitial, while 9 & 2 == 0 fails for FacebookBannerBit.
		return (i_Bit1 & (int)i_Bit2) == (int)i_Bit2;
	}

	private IEnumerator Start () {
		// Unity runs Start as a coroutine, so the network bits are known before any network is
		// initialized; nothing below runs in the editor or when AreAdsEnabled is false.
		yield return StartCoroutine(getAdsNetworkBits());
		yield return new WaitForSeconds(3f);

    if (AreAdsEnabled && Application.isEditor == false)
		{
			GameManager.Instance.LogColor("ADsManager @ Start()", LogColor);

			GameManager.Instance.OnLevelGameOver_PlayerDestoryedEvent += GameOver_OnPlayerDestroyed;

			// Banner events are hooked even when the bit is off, so the fallback logic can still
			// query both banners.
			AdMobBanner.OnBannerLoaded += OnBannerLoaded;
			AdMobBanner.OnBannerFailedToLoad += OnBannerFailedToLoad;

			if (isBitEqual(m_AdsNetworkBits, AdsNetworks.AdmobBannerBit)) {
				AdMobBanner.Initialize();
			}

			// The half-second and one-second waits spread out network initialization rather than
			// starting every SDK in the same frame.
			yield return new WaitForSeconds(0.5f);

			if (isBitEqual(m_AdsNetworkBits, AdsNetworks.AdmobInterstitial)) {
				AdMobInterstitial.Initialize();
			}

			yield return new WaitForSeconds(0.5f);

			// Facebook Banner starts after Aplovin, because banner burns clicks, increase the bitton priority try app lovin first
			if (isBitEqual(m_AdsNetworkBits, AdsNetworks.AppLovinInterstitial)) {
				AppLovinInterstitial.Initialize();
			}

			yield return new WaitForSeconds(0.5f);

			if (isBitEqual(m_AdsNetworkBits, AdsNetworks.FacebookInterstitial)) {
				FacebookInterstitial.Initialize();
			}

			yield return new WaitForSeconds(1f);

			FacebookBanner.OnBannerLoaded += OnBannerLoaded;
			FacebookBanner.OnBannerFailedToLoad += OnBannerFailedToLoad;

			if (isBitEqual(m_AdsNetworkBits, AdsNetworks.FacebookBannerBit)) {
				FacebookBanner.Initialize();
			}

			// Subscribe to Soomla Ads Balance
			yield return new WaitForSeconds(3f);
			// When the store is null the balance event is never hooked and ads stay allowed for
			// the session.
			if (SoomlaManager.Instance.Store != null)
				SoomlaManager.Instance.Store.OnAdsBalanceChange += OnAdsBalanceChange;
		} else {
			GameManager.Instance.LogColor("ADsManager @ Start() AdsManager is NOT ENABLED !", LogColor);
		}
	}

	public bool IsBannerShown () {
		return AdMobBanner.IsAdVisible || FacebookBanner.IsAdVisible;
	}

	private void OnBannerLoaded(IAdBanner i_AdBanner) {
		// When banner is loaded, check if any of the 2 Networks (Admob, Facebook) is not shown
		GameManager.Instance.LogColor("ADsManager - OnBannerLoaded @ Inside Block with Banner: " + i_AdBanner.Name +
			" IsBannerShown: " + IsBannerShown() +
			" AdMob: " + AdMobBanner.IsAdVisible +
			" Facebook: " + FacebookBanner.IsAdVisible +
			" m_AreSoomlaAdsAllowed: " + m_AreSoomlaAdsAllowed, LogColor);

		// Only the first banner to load is shown; a second one loading while the first is visible
		// is left hidden.
		if (m_AreSoomlaAdsAllowed && !IsBannerShown()) {
			GameManager.Instance.LogColor("ADsManager - OnBannerLoaded @ Showing Banner: " + i_AdBanner.Name, LogColor);
			i_AdBanner.ShowBanner();

			OnBannerShow.InvokeSafe();
		}
	}

	private void OnBannerFailedToLoad(IAdBanner i_AdBanner) {
		GameManager.Instance.LogColor("AdsManager - OnBannerFailedToLoad @ Failed Banner: " + i_AdBanner.Name + " IsBannerShown: " +
			IsBannerShown() + " AdMob: " + AdMobBanner.IsAdVisible + " Facebook: " + FacebookBanner.IsAdVisible, LogColor);

		// Hiding the failed banner first keeps IsBannerShown from counting it in the check below.
		i_AdBanner.HideBanner();

		if (m_AreSoomlaAdsAllowed && !IsBannerShown()) {
			// AdMob is preferred over Facebook when both have an ad; if neither has one, a
			// repeating reload timer starts.
			if (AdMobBanner.IsAdAvailable) {
				GameManager.Instance.LogColor("AdsManager - OnBannerFailedToLoad @ Showing AdMobBanner, visible: " + AdMobBanner.IsAdVisible, LogColor);
				if (!AdMobBanner.IsAdVisible) {
					AdMobBanner.ShowBanner();
				}
			} else if (FacebookBanner.IsAdAvailable) {
				GameManager.Instance.LogColor("AdsManager - OnBannerFailedToLoad @ Showing FacebookBanner: " + FacebookBanner.IsAdVisible, LogColor);
				if (!FacebookBanner.IsAdVisible) {
					FacebookBanner.ShowBanner();
				}
			} else if (!m_IsTryingToReloadBanners) {
				// Invoked by method name, so renaming TryToReloadBanners silently breaks the
				// timer; it first fires after 60 seconds, then every 60 seconds.
				InvokeRepeating("TryToReloadBanners", 60f, 60f);
				GameManager.Instance.LogColor("AdsManager - TryToReloadBanners Timer Started", Color.red);
			}
		}
	}

	private void TryToReloadBanners () {
		m_IsTryingToReloadBanners = true;
		GameManager.Instance.LogColor("AdsManager - TryToReloadBanners", Color.red);

		// The timer keeps reloading both banners until either becomes visible, then cancels itself
		// and clears the flag.
		if (AdMobBanner.IsAdVisible || FacebookBanner.IsAdVisible) {
			GameManager.Instance.LogColor("AdsManager - TryToReloadBanners @ Found a visible Banner - Stop Timer!", Color.red);

			m_IsTryingToReloadBanners = false;
			CancelInvoke("TryToReloadBanners");
		}

		else {
			AdMobBanner.ReloadBannerRequest ();
			FacebookBanner.ReloadBannerRequest ();
		}
	}

	private void OnAdsBalanceChange (bool i_AreAdsAllowed) {
		// Stored first so that later load, failure and interstitial checks follow the new balance.
		m_AreSoomlaAdsAllowed = i_AreAdsAllowed;
		if (i_AreAdsAllowed) {
			GameManager.Instance.LogColor("*** ADsManager-OnAdsBalanceChange() @ Ads are ALLOWED!, turn admob ON ***", LogColor);
			AdMobBanner.ShowBanner ();
			FacebookBanner.ShowBanner ();

			// HideBanner cleared the AdMob banner's availability, so it may stay hidden; the event tells
			// only of a banner that is shown.
			if (IsBannerShown())
				OnBannerShow.InvokeSafe();
		}
		else {
			GameManager.Instance.LogColor("*** ADsManager-OnAdsBalanceChange() @ Ads are NOT ALLOWED!, turn admob OFF ***", LogColor);
			AdMobBanner.HideBanner();
      FacebookBanner.HideBanner();

			// Fired even if no banner was visible before hiding.
			OnBannerHide.InvokeSafe();
		}
	}

	private void GameOver_OnPlayerDestroyed (LevelData i_LevelData) {
		GameManager.Instance.LogColor("ADsManager @ GameOver Menu Loaded, Should show ad? TotalAttempts: " + m_TotalAttempts, LogColor);

		// Traced: counter 2 and 6 show a regular interstitial; counter 9 prefers a Unity Ads video
		// and otherwise falls back to showAd.
		if ((m_TotalAttempts == 2) || (m_TotalAttempts == 6)
		    || (m_TotalAttempts == 9)) {

			if (m_TotalAttempts == 9)
      {
				// The Unity ad needs more than 30 attempts in the session and a ready video;
				// either condition failing falls to the queue.
				if (GameManager.Instance.SessionTotalAttempts > 30 && Advertisement.IsReady ()) {
					GameManager.Instance.LogColor ("ADsManager - OnGameOver @ Showing UnityAd after SessionTotalAttempts: " +
						GameManager.Instance.SessionTotalAttempts, LogColor);

					Advertisement.Show ();
				} else {
					GameManager.Instance.LogColor ("ADsManager - OnGameOver @ UnityAd is not Ready/Not Enough Sessions! after SessionTotalAttempts: " +
						GameManager.Instance.SessionTotalAttempts, LogColor);

					GameManager.Instance.LogColor ("ADsManager - OnGameOver @ Showing Regular Ad after TotalAttempts: " + m_TotalAttempts, LogColor);
					showAd ();
				}
			} else {
				GameManager.Instance.LogColor ("ADsManager - OnGameOver @ Showing Regular Ad after TotalAttempts: " + m_TotalAttempts, LogColor);
				showAd ();
			}
		}
		if (m_TotalAttempts >= 9) {
			// Set to -1 so the increment below brings the cycle back to 0.
			m_TotalAttempts = -1;
		}

		m_TotalAttempts++;
	}

	private void showAd () {
		if (m_AreSoomlaAdsAllowed) {
			GameManager.Instance.LogColor("Ads-Manager-Ads Status:", LogColor);
			GameManager.Instance.LogColor("AdMob Interstitial: " + AdMobInterstitial.IsAdAvailable, LogColor);
			GameManager.Instance.LogColor("Facebook Interstitial: " + FacebookInterstitial.IsAdAvailable , LogColor);
			GameManager.Instance.LogColor("AppLovin: " + AppLovinInterstitial.IsAdAvailable, LogColor);
			GameManager.Instance.LogColor("UnityAds: " + Advertisement.IsReady(), LogColor);

			// The queue is refilled only when empty, in the order AdMob, AppLovin, Facebook, so
			// later calls drain what was queued before availability is checked again.
			if (m_AdsQueue.Count == 0) {
				bool admobInterstitial = AdMobInterstitial.IsAdAvailable;
				bool appLovinInterstitial = AppLovinInterstitial.IsAdAvailable;
				bool facebookInterstitial = FacebookInterstitial.IsAdAvailable;

				if (admobInterstitial) {
					m_AdsQueue.Enqueue(AdMobInterstitial);
				} else {
					// Only AdMob and Facebook get a retry request when they have no ad; AppLovin
					// is simply left out.
					AdMobInterstitial.RetryRequest();
				}

				if (appLovinInterstitial) {
					m_AdsQueue.Enqueue(AppLovinInterstitial);
				}


				if (facebookInterstitial) {
					m_AdsQueue.Enqueue(FacebookInterstitial);
				} else {
					FacebookInterstitial.RetryRequest();
				}
			}

			GameManager.Instance.LogColor("Queue Count: " + m_AdsQueue.Count, LogColor);
			if (m_AdsQueue.Count > 0) {
				// One network is dequeued and shown per call.
				var currentAdsNetwork = m_AdsQueue.Dequeue() as IAdNetwork;
				GameManager.Instance.LogColor("*** AdsManager-ShowAd() @ " + currentAdsNetwork.Name + " Showing Interstitial ***", LogColor);

				currentAdsNetwork.ShowAd();
			} else {
				GameManager.Instance.LogColor("*** AdsManager-ShowAd() @ Admob + Facebook + AppLovin + StartApp DO NOT have Interstitial ***", LogColor);

				// Records in analytics that no queued network had an interstitial, along with
				// whether Unity Ads was ready.
				GameManager.Instance.LogAnalyticsEvent("AdsManager - No Ads @ UnityAd: " + Advertisement.IsReady(),
					"0", "0", 0L, false);
			}
		} else {
			GameManager.Instance.LogColor("*** AdsManager-ShowAd() @ Ads are NOT Allowed! ***", LogColor);
		}
	}


	public void AdmobFailed () {
        GameManager.Instance.LogColor("ADsManager - AdmobFailed", LogColor);
		// Routes the failure into the AdMob banner's own failed-to-load handling under a fixed
		// reason string.
		AdMobBanner.OnAdFailedToLoad("admob-failed");
	}

	public void ShowRewardedVideo (int i_RewardValue, Action i_ShowFinished) {
		var options = new ShowOptions {
			resultCallback = result => {
				// Only a finished video grants the reward and calls i_ShowFinished; on Failed or
				// Skipped the caller's callback is never invoked.
				switch (result) {
				case ShowResult.Finished:
					JumpyEvents.OnRewardedVideoCompleted.InvokeSafe(i_RewardValue);

					i_ShowFinished.InvokeSafe();
					break;

				case ShowResult.Failed:
					break;

				case ShowResult.Skipped:
					break;
				}
			}
		};
		Advertisement.Show (null, options);
	}

}
