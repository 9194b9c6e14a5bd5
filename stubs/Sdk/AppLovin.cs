// Stand-in for the AppLovin ad plug-in (global AppLovin class), which is not available here: it answers its
// listener object by SendMessage("onAppLovinEventReceived", event) at the next frame, as the native plug-in does.
using DG.Tweening;
using Sdk;
using UnityEngine;

/// <summary>AppLovin interstitials (stand-in).</summary>
public static class AppLovin
{
    private static string m_ListenerName;
    private static bool m_IsInterstitialLoaded;

    static AppLovin()
    {
        Host.Resetting += () =>
        {
            m_ListenerName = null;
            m_IsInterstitialLoaded = false;
        };
    }

    /// <summary>Sets the SDK key; nothing to check for the stand-in.</summary>
    public static void SetSdkKey(string i_SdkKey)
    {
    }

    /// <summary>Starts the SDK; nothing to do for the stand-in.</summary>
    public static void InitializeSdk()
    {
    }

    /// <summary>Names the GameObject that receives the plug-in's events.</summary>
    public static void SetUnityAdListener(string i_GameObjectName)
    {
        m_ListenerName = i_GameObjectName;
    }

    /// <summary>Loads an interstitial; the listener hears "LOADEDINTER" at the next frame.</summary>
    public static void PreloadInterstitial()
    {
        DOTween.CallLater(() =>
        {
            m_IsInterstitialLoaded = true;
            send("LOADEDINTER");
        });
    }

    /// <summary>
    /// Shows the loaded interstitial: the listener hears "DISPLAYEDINTER" at once and "HIDDENINTER" at the next
    /// frame, when the player closes it. Nothing is shown when no interstitial is loaded.
    /// </summary>
    public static void ShowInterstitial()
    {
        if (!m_IsInterstitialLoaded)
        {
            return;
        }

        m_IsInterstitialLoaded = false;
        ServiceLine.Say("[AppLovin] interstitial shown");
        send("DISPLAYEDINTER");
        DOTween.CallLater(() => send("HIDDENINTER"));
    }

    private static void send(string i_Event)
    {
        if (m_ListenerName == null)
        {
            return;
        }

        GameObject listener = GameObject.Find(m_ListenerName);
        if (listener != null)
        {
            listener.SendMessage("onAppLovinEventReceived", i_Event);
        }
    }
}
