// Stand-in for Facebook's Audience Network ad plug-in (AudienceNetwork), which is not available here: a load
// request loads an ad (answered at the next frame, as the native plug-in does); showing an ad prints it, and the
// player closes a shown interstitial at the next frame.
using System;
using DG.Tweening;
using Sdk;
using UnityEngine;

namespace AudienceNetwork
{
    /// <summary>Banner sizes.</summary>
    public enum AdSize
    {
        BANNER_HEIGHT_50
    }

    /// <summary>A banner view; its callbacks are delegate fields.</summary>
    public class AdView : IDisposable
    {
        private bool m_IsLoaded;
        private bool m_IsOnScreen;
        private bool m_IsDisposed;

        public Action AdViewDidLoad;
        public Action<string> AdViewDidFailWithError;

        public AdView(string i_PlacementId, AdSize i_Size)
        {
        }

        /// <summary>Ties the view to the object that owns it.</summary>
        public void Register(GameObject i_GameObject)
        {
        }

        /// <summary>Loads a banner; AdViewDidLoad is called at the next frame.</summary>
        public void LoadAd()
        {
            DOTween.CallLater(() =>
            {
                if (!m_IsDisposed)
                {
                    m_IsLoaded = true;
                    AdViewDidLoad?.Invoke();
                }
            });
        }

        /// <summary>Shows the loaded banner at height i_Y; false when nothing is loaded.</summary>
        public bool Show(double i_Y)
        {
            if (m_IsDisposed || !m_IsLoaded)
            {
                return false;
            }

            if (!m_IsOnScreen)
            {
                m_IsOnScreen = true;
                ServiceLine.Say("[AudienceNetwork] banner shown");
            }

            return true;
        }

        public void Dispose()
        {
            m_IsDisposed = true;
        }
    }

    /// <summary>A full-screen ad; its callbacks are delegate fields.</summary>
    public class InterstitialAd : IDisposable
    {
        private bool m_IsLoaded;
        private bool m_IsDisposed;

        public Action InterstitialAdDidLoad;
        public Action<string> InterstitialAdDidFailWithError;
        public Action InterstitialAdDidClose;

        public InterstitialAd(string i_PlacementId)
        {
        }

        /// <summary>Ties the ad to the object that owns it.</summary>
        public void Register(GameObject i_GameObject)
        {
        }

        /// <summary>Loads an ad; InterstitialAdDidLoad is called at the next frame.</summary>
        public void LoadAd()
        {
            DOTween.CallLater(() =>
            {
                if (!m_IsDisposed)
                {
                    m_IsLoaded = true;
                    InterstitialAdDidLoad?.Invoke();
                }
            });
        }

        /// <summary>
        /// Shows the loaded ad, which the player closes (without a click) at the next frame (InterstitialAdDidClose);
        /// false when nothing is loaded.
        /// </summary>
        public bool Show()
        {
            if (m_IsDisposed || !m_IsLoaded)
            {
                return false;
            }

            m_IsLoaded = false;
            ServiceLine.Say("[AudienceNetwork] interstitial shown");
            DOTween.CallLater(() =>
            {
                if (!m_IsDisposed)
                {
                    InterstitialAdDidClose?.Invoke();
                }
            });
            return true;
        }

        public void Dispose()
        {
            m_IsDisposed = true;
        }
    }
}

namespace AudienceNetwork.Utility
{
    /// <summary>Device measures for placing ads.</summary>
    public static class AdUtility
    {
        /// <summary>The screen height, where a bottom banner is placed from.</summary>
        public static double height()
        {
            return Screen.height;
        }
    }
}
