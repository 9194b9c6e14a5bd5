using System;
using Soomla.Store;
using UnityEngine;

/// <summary>
/// Starts the store and the profile, and buys and gives the store's items by what they are for:
/// removing ads, unlocking a level, a pack of coins.
/// </summary>
public class SoomlaManager : Singleton<SoomlaManager>
{
    public JumpySoomlaStore Store;
    public JumpySoomlaProfile Profile;

    /// <summary>
    /// Private members.
    /// </summary>
    private JumpyiAP m_StoreAssets = new JumpyiAP();
    private Color m_LogColor = Color.yellow;

    /// <summary>
    /// This component is added after GameManager on the same object, so GameManager is awake here.
    /// </summary>
    private void Awake()
    {
        Store = new JumpySoomlaStore();
        Profile = new JumpySoomlaProfile();
    }

    /// <summary>
    /// The balance of the level's unlock good; 0 for a level without one.
    /// </summary>
    public int GetLevelBalance(int i_LevelID)
    {
        VirtualGood levelUnlockGood = getLevelUnlockGood(i_LevelID);
        if (levelUnlockGood == null)
        {
            return 0;
        }

        try
        {
            return StoreInventory.GetItemBalance(levelUnlockGood.ID);
        }
        catch (VirtualItemNotFoundException e)
        {
            GameManager.Instance.LogColor("SoomlaManager @ GetLevelBalance, VirtualItemNotFoundException Message: " + e.Message, Color.red);
            return 0;
        }
    }

    /// <summary>
    /// Gives the level's unlock good, unless there is none or it is owned already.
    /// </summary>
    public void GiveLevelUnlock(int i_LevelID)
    {
        VirtualGood levelUnlockGood = getLevelUnlockGood(i_LevelID);
        if (levelUnlockGood != null && GetLevelBalance(i_LevelID) == 0)
        {
            GameManager.Instance.LogColor("SoomlaManager @ GiveLevelUnlock, Level: " + i_LevelID, m_LogColor);
            try
            {
                StoreInventory.GiveItem(levelUnlockGood.ID, 1);
            }
            catch (VirtualItemNotFoundException e)
            {
                GameManager.Instance.LogColor("SoomlaManager @ GiveLevelUnlock, VirtualItemNotFoundException Message: " + e.Message, Color.red);
            }
        }
    }

    /// <summary>
    /// Ads are allowed until no_ads is owned.
    /// </summary>
    public bool AreADsAllowed()
    {
        return Store.AreAdsAllowed();
    }

    public void BuyRemoveADs()
    {
        buyItem(JumpyiAP.NO_ADS_LTVG.ID);
    }

    public void BuyLevelUnlock(int i_LevelID)
    {
        VirtualGood levelUnlockGood = getLevelUnlockGood(i_LevelID);
        if (levelUnlockGood != null)
        {
            buyItem(levelUnlockGood.ID);
        }
        else
        {
            GameManager.Instance.LogColor("SoomlaManager @ BuyLevelUnlock, No unlock item for level: " + i_LevelID, Color.red);
        }
    }

    /// <summary>
    /// Buys the coin pack that holds exactly i_Coins coins.
    /// </summary>
    public void BuyCoins(int i_Coins)
    {
        VirtualCurrencyPack[] coinPacks = m_StoreAssets.GetCurrencyPacks();
        for (int i = 0; i < coinPacks.Length; i++)
        {
            if (coinPacks[i].CurrencyAmount == i_Coins)
            {
                buyItem(coinPacks[i].ID);
                return;
            }
        }

        GameManager.Instance.LogColor("SoomlaManager @ BuyCoins, No coin pack of: " + i_Coins, Color.red);
    }

    /// <summary>
    /// The unlock good of the level, found by its ID "level_{n}_unlock"; null when there is none.
    /// </summary>
    private VirtualGood getLevelUnlockGood(int i_LevelID)
    {
        string itemID = string.Format("level_{0}_unlock", i_LevelID);
        VirtualGood[] goods = m_StoreAssets.GetGoods();
        for (int i = 0; i < goods.Length; i++)
        {
            if (goods[i].ID == itemID)
            {
                return goods[i];
            }
        }

        return null;
    }

    private void buyItem(string i_ItemID)
    {
        GameManager.Instance.LogColor("SoomlaManager @ BuyItem, ItemID: " + i_ItemID, m_LogColor);
        try
        {
            StoreInventory.BuyItem(i_ItemID);
        }
        catch (Exception e)
        {
            GameManager.Instance.LogColor("SoomlaManager @ BuyItem, ItemID: " + i_ItemID + " Exception Message: " + e.Message, Color.red);
        }
    }
}
