/*
 * Keeps a button's interactivity, shadow and tint in step with whether ads are allowed. Start
 * caches the three components, subscribes to the store's ads-balance event if the store exists,
 * and starts a delayed one-time check. Both the event and the check end in updateNoAdsButton.
 * OnDestroy removes the subscription so the event no longer reaches a destroyed component.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Gamestrap;

/// <summary>
/// This behavior sets its bound Button to interactable=false when ads are no longer allowed
/// </summary>
[RequireComponent(typeof(Button), typeof(ShadowEffect), typeof(Image))]
public class NoADsButton : MonoBehaviour
{
    /// <summary>
    /// Filled in Start. RequireComponent adds all three components, but the shadow effect is still
    /// null-checked before use.
    /// </summary>
    Button   m_NoADsButton;
    ShadowEffect m_NoADsButtonShadowEffect;
    Image    m_NoADsButtonImage;

    void Start()
    {
        m_NoADsButton = GetComponent<Button>();
        m_NoADsButtonShadowEffect = GetComponent<ShadowEffect>();
        m_NoADsButtonImage = GetComponent<Image>();

        // If the manager or store is missing, no subscription is made. The delayed check then
        // becomes the only way the button gets updated.
        if (SoomlaManager.Instance != null && SoomlaManager.Instance.Store != null)
        {
            SoomlaManager.Instance.Store.OnAdsBalanceChange += OnAdsBalanceChange;
        }

        StartCoroutine (manualCheck ());
    }

    void OnDestroy()
    {
        // Uses the same guard as Start, so it removes only a handler that could have been added.
        if (SoomlaManager.Instance != null && SoomlaManager.Instance.Store != null)
        {
            SoomlaManager.Instance.Store.OnAdsBalanceChange -= OnAdsBalanceChange;
        }
    }

    IEnumerator manualCheck ()
    {
        // This check runs once, three seconds after Start, when the store exists; any later change
        // depends on the event.
        yield return new WaitForSeconds (3.0f);

        GameManager.Instance.LogColor ("NoADsButton @ manualCheck()", Helper.GetColor ("#858585FF"));

        if (SoomlaManager.Instance != null && SoomlaManager.Instance.Store != null)
        {
            updateNoAdsButton (SoomlaManager.Instance.AreADsAllowed ());
        }
    }

    void OnAdsBalanceChange (bool i_AreAdsAllowed)
    {
        GameManager.Instance.LogColor ("NoADsButton @ OnAdsBalanceChange, Are Ads Allowed: " + i_AreAdsAllowed, Helper.GetColor ("#858585FF"));
        updateNoAdsButton (i_AreAdsAllowed);
    }

    void updateNoAdsButton (bool i_AreAdsAllowed)
    {
        // Allowed ads leave the button clickable with its shadow and a red tint. Otherwise the
        // button is greyed out and cannot be clicked.
        m_NoADsButton.interactable        = i_AreAdsAllowed;

        if ( m_NoADsButtonShadowEffect )
            m_NoADsButtonShadowEffect.enabled = i_AreAdsAllowed;

        if (!i_AreAdsAllowed)
        {
            GameManager.Instance.LogColor ("NoADsButton @ updateNoAdsButton, Turn off AD button", Helper.GetColor ("#858585FF"));
            m_NoADsButtonImage.color = Helper.GetColor ("#858585FF");
        }
        else
        {
            GameManager.Instance.LogColor ("NoADsButton @ updateNoAdsButton, Turn on AD button", Helper.GetColor ("#858585FF"));
            m_NoADsButtonImage.color = Helper.GetColor ("#A62E2EFF");
        }
    }
}
