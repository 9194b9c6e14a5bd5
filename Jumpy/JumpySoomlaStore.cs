/*
 * Wraps Soomla Store for the game's purchases. The constructor attaches handlers to the store
 * events and then initializes the store with a JumpyiAP asset. Once initialized, it sets
 * IsInitialized, fires OnSoomlaStoreInitializedFinished and starts the IAB service in the
 * background. Completed market purchases grant coins through ScoreManager by product ID. Ad state
 * comes from AreAdsAllowed, which reads the no-ads balance, and is pushed through
 * OnAdsBalanceChange after a no_ads purchase, a no_ads balance change or a market refresh.
 */
using System;
using System.Collections.Generic;
using Soomla.Store;
using UnityEngine;

public class JumpySoomlaStore
{			
	/// <summary>
	/// Set by the initialized event and cleared again by onUnexpectedStoreError.
	/// </summary>
	public bool IsInitialized;
	/// <summary>
	/// Must be assigned before initialization completes to be notified.
	/// </summary>
	public Action OnSoomlaStoreInitializedFinished;
	/// <summary>
	/// Receives true when ads are allowed, meaning the no-ads balance is zero or could not be read.
	/// </summary>
	public Action<bool> OnAdsBalanceChange;

	#region Constructor

	public JumpySoomlaStore()
	{	
		// Handlers are attached before Initialize, so events raised during initialization are not
		// missed.
		StoreEvents.OnMarketPurchaseCancelled 					+= onMarketPurchaseCancelled;
		StoreEvents.OnMarketPurchaseStarted 					+= onMarketPurchaseStarted;
		StoreEvents.OnMarketPurchase 							+= onMarketPurchase;
		StoreEvents.OnMarketItemsRefreshFinished 				+= onMarketItemsRefreshFinished;
		StoreEvents.OnRestoreTransactionsFinished 				+= onRestoreTransactionsFinished;
		StoreEvents.OnGoodBalanceChanged 						+= onGoodBalanceChanged;
		StoreEvents.OnItemPurchased 							+= onItemPurchased;
		StoreEvents.OnUnexpectedStoreError						+= onUnexpectedStoreError;
		StoreEvents.OnBillingNotSupported 						+= onBillingNotSupported;
		StoreEvents.OnSoomlaStoreInitialized 					+= onSoomlaStoreInitialized;

		SoomlaStore.Initialize(new JumpyiAP());
	}

	#endregion
	#region Events

	public void onSoomlaStoreInitialized()
	{
		GameManager.Instance.LogColor("JumpySoomlaStore @ onSoomlaStoreInitialized, Store Initialized", Color.green);
		IsInitialized = true;
		OnSoomlaStoreInitializedFinished.InvokeSafe();
		SoomlaStore.StartIabServiceInBg();
	}

	public void onMarketPurchaseStarted(PurchasableVirtualItem pvi)
	{
	    GameManager.Instance.Log("JumpySoomlaStore @ onMarketPurchaseStarted, Market purhcase started, pvi: " + pvi.ID);
		// Start, cancel and end of a transaction are logged under the item ID with a zero value.
		GameManager.Instance.LogAnalyticsEvent("Transaction Start", pvi.ID, "0", 0, true);
	}

	public void onMarketPurchase (PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
	{
	    GameManager.Instance.Log("JumpySoomlaStore @ onMarketPurchase, Market purhcase completed");
        
        // A no_ads purchase re-reads the balance and notifies OnAdsBalanceChange listeners.
        if (pvi.ID == "no_ads")
        {
            GameManager.Instance.Log("JumpySoomlaStore @ onMarketPurchase, Need to set NoAds = true @@");
            checkAdsBalance();
        }

        // Purchases whose name contains "unlock" are only logged here.
        if (pvi.Name.Contains("unlock"))
            GameManager.Instance.Log ("JumpySoomlaStore @ onMarketPurchase, Level Unlocked - pvi.ID: " + pvi.ID + " pvi.name:  " + pvi.Name + " @@");
	    // Each coin pack grants the CurrencyAmount defined on its JumpyiAP pack. The checks are
	    // separate ifs, but the IDs are distinct, so at most one branch runs.
	    if (pvi.ID == "coins_pack_100") {
            GameManager.Instance.Log ("JumpySoomlaStore @ onMarketPurchase, " + JumpyiAP.COIN_PACK_100.CurrencyAmount + " Coin Pack was purchased successfully @@");
            ScoreManager.Instance.UpdateCoinHighScoreLevel (JumpyiAP.COIN_PACK_100.CurrencyAmount);
        }
        if (pvi.ID == "coins_pack_250")
        {
            GameManager.Instance.Log ("JumpySoomlaStore @ onMarketPurchase, " + JumpyiAP.COIN_PACK_250.CurrencyAmount + " Coin Pack was purchased successfully @@");
            ScoreManager.Instance.UpdateCoinHighScoreLevel (JumpyiAP.COIN_PACK_250.CurrencyAmount);
        }
           
        if (pvi.ID == "coins_pack_1000")
        {
            GameManager.Instance.Log ("JumpySoomlaStore @ onMarketPurchase, " + JumpyiAP.COIN_PACK_1000.CurrencyAmount + " Coin Pack was purchased successfully @@");
            ScoreManager.Instance.UpdateCoinHighScoreLevel (JumpyiAP.COIN_PACK_1000.CurrencyAmount);
        }
             
        if (pvi.ID == "coins_pack_2500")
        {
            GameManager.Instance.Log ("JumpySoomlaStore @ onMarketPurchase, " + JumpyiAP.COIN_PACK_2500.CurrencyAmount + " Coin Pack was purchased successfully @@");
            ScoreManager.Instance.UpdateCoinHighScoreLevel (JumpyiAP.COIN_PACK_2500.CurrencyAmount);
        }

		GameManager.Instance.LogAnalyticsEvent("Transaction End", pvi.ID, "0", 0, true);
	}

    public void onGoodBalanceChanged(VirtualGood good, int balance, int amountAdded)
    {
        GameManager.Instance.Log("JumpySoomlaStore @ OnGoodBalanceChanged, Good: " + good.Name + " Blanace: " + balance + " AmountAdded: " + amountAdded);
        if (good.ID == "no_ads")
        {
            checkAdsBalance();
        }
    }

	public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi)
	{
	    GameManager.Instance.Log ("JumpySoomlaStore @ onMarketPurchaseCancelled, Market purhcase cancelled");
		GameManager.Instance.LogAnalyticsEvent("Transaction Cancel", pvi.ID, "0", 0, true);
	}

	public void onMarketItemsRefreshFinished(List<MarketItem> items)
	{
		// Items are listed only when debug logging is on; checkAdsBalance runs either way.
		if (GameConfiguration.Instance.IsDebugLogEnabled)
		{
			string debugLog = ("JumpySoomlaStore @ onMarketItemsRefreshFinished, Successfully restored purchases\n" +
			                   "Items Count: " + items.Count + "\n");

			int index = 1;
			foreach (var item in items) 
			{
				debugLog += index + ". ProductID: " + item.ProductId +
					"Balance: " + StoreInventory.GetItemBalance(item.ProductId) + "\n";
				index++;
			}

			debugLog += "JumpySoomlaStore @ onMarketItemsRefreshFinished, No Ads Balance: " + (StoreInventory.GetItemBalance(JumpyiAP.NO_ADS_LTVG.ID)) + "\n";
			GameManager.Instance.LogColor(debugLog, Color.yellow);
		}
        checkAdsBalance();
	}

    /// <summary>
    /// Pushes the current AreAdsAllowed result, whether or not it has changed.
    /// </summary>
    private void checkAdsBalance()
    {
        OnAdsBalanceChange.InvokeSafe(AreAdsAllowed());
    }

    /// <summary>
    /// Defaults to true, so if the balance lookup throws, ads stay allowed. A balance of 0 allows
    /// ads; any other value blocks them.
    /// </summary>
    public bool AreAdsAllowed()
    {
        var result = true;
        try
        {
            result = StoreInventory.GetItemBalance(JumpyiAP.NO_ADS_LTVG.ID) == 0;
        }
        catch (VirtualItemNotFoundException e)
        {
            GameManager.Instance.LogColor("JumpySoomlaStore @ AreAdsAllowed, VirtualItemNotFoundException Message: " + e.Message, Color.red);
        }
        catch (System.Exception e)
        {
            GameManager.Instance.LogColor("JumpySoomlaStore @ AreAdsAllowed, Exception Message: " + e.Message, Color.red);
        }

        return result;
    }

	public void onRestoreTransactionsFinished(bool success)
	{
	    GameManager.Instance.Log ("JumpySoomlaStore @ onRestoreTransactionsFinished, Status: " + success);
	}

	public void onItemPurchased (PurchasableVirtualItem pvi, string payload)
	{
	    GameManager.Instance.Log ("JumpySoomlaStore @ onItemPurchased, pvi.ID: " + pvi.ID + " pvi.name:  " + pvi.Name);
	}

	public void onUnexpectedStoreError(int errorCode)
	{
	    // The title joins the literal "Error + " with the code, for example "Error + 5".
	    MessageBox.Instance.ShowMessageBox("Error + " + errorCode, "onUnexpectedStoreError");
	    GameManager.Instance.LogColor("JumpySoomlaStore @ onUnexpectedStoreError, ErrorCode : " + errorCode + " Setting IsInitialized to false", Color.red);
	    // Stays false after any unexpected error until another store-initialized event sets it
	    // again.
	    IsInitialized = false;
        GameManager.Instance.LogAnalyticsEvent("onUnexpectedStoreError", errorCode.ToString(), "0", 0, true);
	}

	public void onBillingNotSupported()
	{
	    GameManager.Instance.LogColor("JumpySoomlaStore @ onBillingNotSupported", Color.red);
        GameManager.Instance.LogAnalyticsEvent("Transaction Failed - onBillingNotSupported", "0", "0", 0, true);
	}

	#endregion
}
