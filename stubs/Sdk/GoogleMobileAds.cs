// Stand-in for the Google Mobile Ads (AdMob) plug-in (GoogleMobileAds.Api), which is not available here: a load
// request loads an ad (answered at the next frame, as the native plug-in does); showing an ad prints it.
using System;
using DG.Tweening;
using Sdk;

namespace GoogleMobileAds.Api
{
    /// <summary>Where a banner sits.</summary>
    public enum AdPosition
    {
        Bottom
    }

    /// <summary>A banner size.</summary>
    public class AdSize
    {
        /// <summary>The full-width banner.</summary>
        public static readonly AdSize SmartBanner = new AdSize();

        private AdSize()
        {
        }
    }

    /// <summary>An ad request.</summary>
    public class AdRequest
    {
        private AdRequest()
        {
        }

        /// <summary>Builds an ad request.</summary>
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    /// <summary>Why an ad failed to load.</summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    /// <summary>A banner view: visible unless hidden, on screen once loaded.</summary>
    public class BannerView
    {
        private bool m_IsLoaded;
        private bool m_IsVisible = true;
        private bool m_IsDestroyed;

        public BannerView(string i_AdUnitId, AdSize i_AdSize, AdPosition i_Position)
        {
        }

        public event EventHandler<EventArgs> OnAdLoaded;

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>Loads a banner; OnAdLoaded is raised at the next frame.</summary>
        public void LoadAd(AdRequest i_Request)
        {
            DOTween.CallLater(() =>
            {
                if (m_IsDestroyed)
                {
                    return;
                }

                bool wasOnScreen = m_IsLoaded && m_IsVisible;
                m_IsLoaded = true;
                if (m_IsVisible && !wasOnScreen)
                {
                    ServiceLine.Say("[AdMob] banner shown");
                }

                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        /// <summary>Shows the banner (on screen once loaded).</summary>
        public void Show()
        {
            if (!m_IsDestroyed && !m_IsVisible)
            {
                m_IsVisible = true;
                if (m_IsLoaded)
                {
                    ServiceLine.Say("[AdMob] banner shown");
                }
            }
        }

        /// <summary>Hides the banner.</summary>
        public void Hide()
        {
            if (!m_IsDestroyed && m_IsVisible)
            {
                m_IsVisible = false;
                if (m_IsLoaded)
                {
                    ServiceLine.Say("[AdMob] banner hidden");
                }
            }
        }

        /// <summary>Removes the banner; it raises nothing more.</summary>
        public void Destroy()
        {
            if (!m_IsDestroyed && m_IsLoaded && m_IsVisible)
            {
                ServiceLine.Say("[AdMob] banner hidden");
            }

            m_IsDestroyed = true;
        }
    }

    /// <summary>A full-screen ad: loaded on request, shown once, then closed by the player.</summary>
    public class InterstitialAd
    {
        private bool m_IsLoaded;
        private bool m_IsDestroyed;

        public InterstitialAd(string i_AdUnitId)
        {
        }

        public event EventHandler<EventArgs> OnAdLoaded;

        public event EventHandler<EventArgs> OnAdClosed;

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>Loads an ad; OnAdLoaded is raised at the next frame.</summary>
        public void LoadAd(AdRequest i_Request)
        {
            DOTween.CallLater(() =>
            {
                if (!m_IsDestroyed)
                {
                    m_IsLoaded = true;
                    OnAdLoaded?.Invoke(this, EventArgs.Empty);
                }
            });
        }

        public bool IsLoaded()
        {
            return m_IsLoaded && !m_IsDestroyed;
        }

        /// <summary>Shows the loaded ad; the player closes it at the next frame (OnAdClosed).</summary>
        public void Show()
        {
            if (!IsLoaded())
            {
                return;
            }

            m_IsLoaded = false;
            ServiceLine.Say("[AdMob] interstitial shown");
            DOTween.CallLater(() =>
            {
                if (!m_IsDestroyed)
                {
                    OnAdClosed?.Invoke(this, EventArgs.Empty);
                }
            });
        }

        /// <summary>Drops the ad; it raises nothing more.</summary>
        public void Destroy()
        {
            m_IsDestroyed = true;
        }
    }
}
