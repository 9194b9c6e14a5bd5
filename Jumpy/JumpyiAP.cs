/*
 * Defines the store catalog that Soomla reads through the IStoreAssets interface: one coin
 * currency, four coin packs bought with real money, and eleven lifetime goods (a no-ads item and
 * ten level unlocks), each bought through the market. The string ID constants tie everything
 * together. Every object is built from them, each pack names its currency by ID, and the single
 * category lists its goods by ID. The four Get methods hand back arrays of the static objects, so
 * the same instances are returned on every call.
 */
using System.Collections.Generic;
using Soomla.Store;

public class JumpyiAP : IStoreAssets
{
	/// <summary>
	/// Each coin pack below names this ID as its currency item ID, so changing it here changes
	/// which currency every pack credits.
	/// </summary>
	public const string k_COIN_CURRENCY_ID = "coin_currency";
	// iap
	public const string k_NOADS_ITEM_ID = "no_ads";
	public const string k_LEVEL_1_UNLOCK_ITEM_ID = "level_1_unlock";
	public const string k_LEVEL_2_UNLOCK_ITEM_ID = "level_2_unlock";
	public const string k_LEVEL_3_UNLOCK_ITEM_ID = "level_3_unlock";
	public const string k_LEVEL_4_UNLOCK_ITEM_ID = "level_4_unlock";
	public const string k_LEVEL_5_UNLOCK_ITEM_ID = "level_5_unlock";
	public const string k_LEVEL_6_UNLOCK_ITEM_ID = "level_6_unlock";
	public const string k_LEVEL_7_UNLOCK_ITEM_ID = "level_7_unlock";
	public const string k_LEVEL_8_UNLOCK_ITEM_ID = "level_8_unlock";
	public const string k_LEVEL_9_UNLOCK_ITEM_ID = "level_9_unlock";
	public const string k_LEVEL_10_UNLOCK_ITEM_ID = "level_10_unlock";
	/// <summary>
	/// Each pack ID is used twice, as the Soomla item ID and as the market product ID in
	/// PurchaseWithMarket, so it has to match the product set up in the app store.
	/// </summary>
	public const string k_COIN_PACK_100 = "coins_pack_100";
	public const string k_COIN_PACK_250 = "coins_pack_250";
	public const string k_COIN_PACK_1000 = "coins_pack_1000";
	public const string k_COIN_PACK_2500 = "coins_pack_2500";

	public int GetVersion()
	{ //OPTIONAL. SOOMLA will automatically migrate your data when the version of StoreInfo is changed. Default is 0
		return 503;
	}

	/** Virtual Currencies **/
	public static VirtualCurrency COIN_CURRENCY = new VirtualCurrency(
		"Coin",                               // name
		"Coin currency",                       // description
		k_COIN_CURRENCY_ID           // item id
	);

	/** Currency packs **/
	public static VirtualCurrencyPack COIN_PACK_100 = new VirtualCurrencyPack(
		"100 Coins", // name
		"Pack of 100 Coins", // description
		k_COIN_PACK_100,                         // item id
		100,                                           // currency amount
		k_COIN_CURRENCY_ID,                     // currency item id
		new PurchaseWithMarket(
			k_COIN_PACK_100,
			1.99
		)
	);
		
	/// <summary>
	/// Price per coin drops as packs grow: 100 for 1.99 is about 0.0199 each, 250 for 2.99 about
	/// 0.0120, 1000 for 10.99 about 0.0110, and 2500 for 17.99 about 0.0072.
	/// </summary>
	public static VirtualCurrencyPack COIN_PACK_250 = new VirtualCurrencyPack(
		"250 Coins", // name
		"Pack of 250 Coins", // description
		k_COIN_PACK_250,                         // item id
		250,                                           // currency amount
		k_COIN_CURRENCY_ID,                     // currency item id
		new PurchaseWithMarket(
			k_COIN_PACK_250,
			2.99
		)
	);
		
	/// <summary>
	/// Like the 100 and 250 packs, it credits its amount of coin_currency when the market purchase
	/// at the given price completes.
	/// </summary>
	public static VirtualCurrencyPack COIN_PACK_1000 = new VirtualCurrencyPack(
		"1000 Coins", // name
		"Pack of 1000 Coins", // description
		k_COIN_PACK_1000,                         // item id
		1000,                                           // currency amount
		k_COIN_CURRENCY_ID,                     // currency item id
		new PurchaseWithMarket(
			k_COIN_PACK_1000,
			10.99
		)
	);

	public static VirtualCurrencyPack COIN_PACK_2500 = new VirtualCurrencyPack(
		"2500 Coins", // name
		"Pack of 2500 Coins", // description
		k_COIN_PACK_2500,                         // item id
		2500,                                           // currency amount
		k_COIN_CURRENCY_ID,                     // currency item id
		new PurchaseWithMarket(
			k_COIN_PACK_2500,
			17.99
		)
	);


	/** Virtual Goods **/

	public static VirtualGood NO_ADS_LTVG = new LifetimeVG(
		"No Ads",                         // name
		"No More Ads!",               // description
		k_NOADS_ITEM_ID,              // item id

		new PurchaseWithMarket(k_NOADS_ITEM_ID, 1.99)
	);

	/// <summary>
	/// Each level unlock is a LifetimeVG, which is owned once rather than counted in a balance. All
	/// ten cost 1.99, reuse the name as the description, and use their ID as the market product ID.
	/// </summary>
	public static VirtualGood LEVEL_1_UNLOCK_LTVG = new LifetimeVG(
		"Level 1 Unlock",
		"Level 1 Unlock",
		k_LEVEL_1_UNLOCK_ITEM_ID,
		new PurchaseWithMarket(k_LEVEL_1_UNLOCK_ITEM_ID, 1.99)
	);

	public static VirtualGood LEVEL_2_UNLOCK_LTVG = new LifetimeVG(
		"Level 2 Unlock",
		"Level 2 Unlock",
		k_LEVEL_2_UNLOCK_ITEM_ID,
		new PurchaseWithMarket(k_LEVEL_2_UNLOCK_ITEM_ID, 1.99)
	);

	public static VirtualGood LEVEL_3_UNLOCK_LTVG = new LifetimeVG(
		"Level 3 Unlock",
		"Level 3 Unlock",
		k_LEVEL_3_UNLOCK_ITEM_ID,
		new PurchaseWithMarket(k_LEVEL_3_UNLOCK_ITEM_ID, 1.99)
	);

	public static VirtualGood LEVEL_4_UNLOCK_LTVG = new LifetimeVG(
		"Level 4 Unlock",
		"Level 4 Unlock",
		k_LEVEL_4_UNLOCK_ITEM_ID,
		new PurchaseWithMarket(k_LEVEL_4_UNLOCK_ITEM_ID, 1.99)
	);

	public static VirtualGood LEVEL_5_UNLOCK_LTVG = new LifetimeVG(
		"Level 5 Unlock",
		"Level 5 Unlock",
		k_LEVEL_5_UNLOCK_ITEM_ID,
		new PurchaseWithMarket(k_LEVEL_5_UNLOCK_ITEM_ID, 1.99)
	);

	public static VirtualGood LEVEL_6_UNLOCK_LTVG = new LifetimeVG(
		"Level 6 Unlock",
		"Level 6 Unlock",
		k_LEVEL_6_UNLOCK_ITEM_ID,
		new PurchaseWithMarket(k_LEVEL_6_UNLOCK_ITEM_ID, 1.99)
	);

	public static VirtualGood LEVEL_7_UNLOCK_LTVG = new LifetimeVG(
		"Level 7 Unlock",
		"Level 7 Unlock",
		k_LEVEL_7_UNLOCK_ITEM_ID,
		new PurchaseWithMarket(k_LEVEL_7_UNLOCK_ITEM_ID, 1.99)
	);

	public static VirtualGood LEVEL_8_UNLOCK_LTVG = new LifetimeVG(
		"Level 8 Unlock",
		"Level 8 Unlock",
		k_LEVEL_8_UNLOCK_ITEM_ID,
		new PurchaseWithMarket(k_LEVEL_8_UNLOCK_ITEM_ID, 1.99)
	);

	public static VirtualGood LEVEL_9_UNLOCK_LTVG = new LifetimeVG(
		"Level 9 Unlock",
		"Level 9 Unlock",
		k_LEVEL_9_UNLOCK_ITEM_ID,
		new PurchaseWithMarket(k_LEVEL_9_UNLOCK_ITEM_ID, 1.99)
	);

	public static VirtualGood LEVEL_10_UNLOCK_LTVG = new LifetimeVG(
		"Level 10 Unlock",
		"Level 10 Unlock",
		k_LEVEL_10_UNLOCK_ITEM_ID,
		new PurchaseWithMarket(k_LEVEL_10_UNLOCK_ITEM_ID, 1.99)
	);


	/** Categories **/

	public static VirtualCategory GENERAL_CATEGORY = new VirtualCategory(
		"General", new List<string>{
			k_NOADS_ITEM_ID,
			k_LEVEL_1_UNLOCK_ITEM_ID, 
			k_LEVEL_2_UNLOCK_ITEM_ID, 
			k_LEVEL_3_UNLOCK_ITEM_ID, 
			k_LEVEL_4_UNLOCK_ITEM_ID, 
			k_LEVEL_5_UNLOCK_ITEM_ID, 
			k_LEVEL_6_UNLOCK_ITEM_ID, 
			k_LEVEL_7_UNLOCK_ITEM_ID, 
			k_LEVEL_8_UNLOCK_ITEM_ID, 
			k_LEVEL_9_UNLOCK_ITEM_ID, 
			k_LEVEL_10_UNLOCK_ITEM_ID
		}                      // the IDs of the virual goods that will belong to the category.
	);

	/// <summary>
	/// Returns a new one-element array on each call, wrapping the shared static currency.
	/// </summary>
	public VirtualCurrency[] GetCurrencies() 
	{
		return new VirtualCurrency[] { COIN_CURRENCY };
	}

	/// <summary>
	/// These eleven goods are exactly the eleven IDs listed in GENERAL_CATEGORY, in the same order.
	/// A good added here needs its ID added there too to appear in that category.
	/// </summary>
	public VirtualGood[] GetGoods() 
	{
		return new VirtualGood[] {
			NO_ADS_LTVG,
			LEVEL_1_UNLOCK_LTVG,
			LEVEL_2_UNLOCK_LTVG,
			LEVEL_3_UNLOCK_LTVG,
			LEVEL_4_UNLOCK_LTVG,
			LEVEL_5_UNLOCK_LTVG,
			LEVEL_6_UNLOCK_LTVG,
			LEVEL_7_UNLOCK_LTVG,
			LEVEL_8_UNLOCK_LTVG,
			LEVEL_9_UNLOCK_LTVG,
			LEVEL_10_UNLOCK_LTVG
		};
	}

	/// <summary>
	/// The four packs are listed in ascending size. No category references them, because
	/// GENERAL_CATEGORY holds only the goods' IDs.
	/// </summary>
	public VirtualCurrencyPack[] GetCurrencyPacks() 
	{
		return new VirtualCurrencyPack[] { COIN_PACK_100,COIN_PACK_250, COIN_PACK_1000, COIN_PACK_2500 };
	}

	/// <summary>
	/// Only one category exists, so every good belongs to "General".
	/// </summary>
	public VirtualCategory[] GetCategories() 
	{
		return new VirtualCategory[] { GENERAL_CATEGORY };
	}
}
