// Stand-in for the Soomla Store billing plug-in (Soomla, Soomla.Store), which is not available here: it keeps the
// catalogue and the balances for real (in a file in the save folder); the market it asks answers unpaid unless a
// test sets MarketAnswersPaid.
using System;
using System.Collections.Generic;
using System.IO;
using DG.Tweening;
using Sdk;
using UnityEngine;

namespace Soomla
{
    /// <summary>A reward a service may give with an action; the stand-in services give none.</summary>
    public abstract class Reward
    {
    }
}

namespace Soomla.Store
{
    /// <summary>Something the store knows by its ID.</summary>
    public abstract class VirtualItem
    {
        protected VirtualItem(string i_Name, string i_Description, string i_ItemId)
        {
            Name = i_Name;
            ID = i_ItemId;
        }

        public string Name { get; private set; }

        public string ID { get; private set; }
    }

    /// <summary>An item that is bought, here always through the market.</summary>
    public abstract class PurchasableVirtualItem : VirtualItem
    {
        protected PurchasableVirtualItem(string i_Name, string i_Description, string i_ItemId, PurchaseType i_PurchaseType)
            : base(i_Name, i_Description, i_ItemId)
        {
            PurchaseType = i_PurchaseType;
        }

        public PurchaseType PurchaseType { get; private set; }
    }

    /// <summary>The in-game currency (its balance is kept by StoreInventory).</summary>
    public class VirtualCurrency : VirtualItem
    {
        public VirtualCurrency(string i_Name, string i_Description, string i_ItemId)
            : base(i_Name, i_Description, i_ItemId)
        {
        }
    }

    /// <summary>A pack that adds CurrencyAmount of the currency CurrencyItemId when bought.</summary>
    public class VirtualCurrencyPack : PurchasableVirtualItem
    {
        public VirtualCurrencyPack(string i_Name, string i_Description, string i_ItemId, int i_CurrencyAmount, string i_CurrencyItemId, PurchaseType i_PurchaseType)
            : base(i_Name, i_Description, i_ItemId, i_PurchaseType)
        {
            CurrencyAmount = i_CurrencyAmount;
            CurrencyItemId = i_CurrencyItemId;
        }

        public int CurrencyAmount { get; private set; }

        public string CurrencyItemId { get; private set; }
    }

    /// <summary>A good whose balance the store keeps.</summary>
    public abstract class VirtualGood : PurchasableVirtualItem
    {
        protected VirtualGood(string i_Name, string i_Description, string i_ItemId, PurchaseType i_PurchaseType)
            : base(i_Name, i_Description, i_ItemId, i_PurchaseType)
        {
        }
    }

    /// <summary>A good bought once and kept.</summary>
    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string i_Name, string i_Description, string i_ItemId, PurchaseType i_PurchaseType)
            : base(i_Name, i_Description, i_ItemId, i_PurchaseType)
        {
        }
    }

    /// <summary>How an item is paid.</summary>
    public abstract class PurchaseType
    {
    }

    /// <summary>Paid with real money through the market, as the market product MarketItem (the price is the market's).</summary>
    public class PurchaseWithMarket : PurchaseType
    {
        public PurchaseWithMarket(string i_ProductId, double i_Price)
        {
            MarketItem = new MarketItem(i_ProductId);
        }

        public MarketItem MarketItem { get; private set; }
    }

    /// <summary>A product of the market.</summary>
    public class MarketItem
    {
        internal MarketItem(string i_ProductId)
        {
            ProductId = i_ProductId;
        }

        public string ProductId { get; private set; }
    }

    /// <summary>A named group of goods (the stand-in store does not group its goods).</summary>
    public class VirtualCategory
    {
        public VirtualCategory(string i_Name, List<string> i_GoodItemIds)
        {
        }
    }

    /// <summary>The catalogue the game hands to SoomlaStore.Initialize.</summary>
    public interface IStoreAssets
    {
        VirtualCurrency[] GetCurrencies();

        VirtualGood[] GetGoods();

        VirtualCurrencyPack[] GetCurrencyPacks();
    }

    /// <summary>Thrown for an item ID the catalogue does not hold.</summary>
    public class VirtualItemNotFoundException : Exception
    {
        public VirtualItemNotFoundException(string i_ItemId)
            : base("No virtual item with the ID '" + i_ItemId + "' in the store's catalogue.")
        {
        }
    }

    /// <summary>The store's events, with the signatures the game subscribes with.</summary>
    public static class StoreEvents
    {
        public static event Action OnSoomlaStoreInitialized;
        public static event Action<PurchasableVirtualItem> OnMarketPurchaseStarted;
        public static event Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
        public static event Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
        public static event Action<PurchasableVirtualItem, string> OnItemPurchased;
        public static event Action<VirtualGood, int, int> OnGoodBalanceChanged;
        public static event Action<List<MarketItem>> OnMarketItemsRefreshFinished;
        public static event Action<bool> OnRestoreTransactionsFinished;
        public static event Action<int> OnUnexpectedStoreError;
        public static event Action OnBillingNotSupported;

        static StoreEvents()
        {
            Host.Resetting += () =>
            {
                OnSoomlaStoreInitialized = null;
                OnMarketPurchaseStarted = null;
                OnMarketPurchaseCancelled = null;
                OnMarketPurchase = null;
                OnItemPurchased = null;
                OnGoodBalanceChanged = null;
                OnMarketItemsRefreshFinished = null;
                OnRestoreTransactionsFinished = null;
                OnUnexpectedStoreError = null;
                OnBillingNotSupported = null;
            };
        }

        internal static void RaiseSoomlaStoreInitialized() => OnSoomlaStoreInitialized?.Invoke();

        internal static void RaiseMarketPurchaseStarted(PurchasableVirtualItem i_Item) => OnMarketPurchaseStarted?.Invoke(i_Item);

        internal static void RaiseMarketPurchaseCancelled(PurchasableVirtualItem i_Item) => OnMarketPurchaseCancelled?.Invoke(i_Item);

        internal static void RaiseMarketPurchase(PurchasableVirtualItem i_Item, string i_Payload, Dictionary<string, string> i_Extra) => OnMarketPurchase?.Invoke(i_Item, i_Payload, i_Extra);

        internal static void RaiseItemPurchased(PurchasableVirtualItem i_Item, string i_Payload) => OnItemPurchased?.Invoke(i_Item, i_Payload);

        internal static void RaiseGoodBalanceChanged(VirtualGood i_Good, int i_Balance, int i_AmountAdded) => OnGoodBalanceChanged?.Invoke(i_Good, i_Balance, i_AmountAdded);

        internal static void RaiseMarketItemsRefreshFinished(List<MarketItem> i_Items) => OnMarketItemsRefreshFinished?.Invoke(i_Items);
    }

    /// <summary>The store: takes the catalogue and talks to the market (a stand-in that answers unpaid by default).</summary>
    public static class SoomlaStore
    {
        /// <summary>When true the stand-in market answers a purchase as paid. Only tests set it; reset to false.</summary>
        public static bool MarketAnswersPaid;

        internal static readonly Dictionary<string, VirtualItem> m_Items = new Dictionary<string, VirtualItem>();

        static SoomlaStore()
        {
            Host.Resetting += () =>
            {
                MarketAnswersPaid = false;
                m_Items.Clear();
            };
        }

        /// <summary>
        /// Takes the catalogue (currencies, packs, goods) and the balances kept on the device; raises
        /// OnSoomlaStoreInitialized at the next frame, then OnMarketItemsRefreshFinished with the market's items.
        /// </summary>
        public static void Initialize(IStoreAssets i_StoreAssets)
        {
            StoreInventory.Load();
            foreach (VirtualCurrency currency in i_StoreAssets.GetCurrencies())
            {
                add(currency);
            }

            foreach (VirtualCurrencyPack pack in i_StoreAssets.GetCurrencyPacks())
            {
                add(pack);
            }

            foreach (VirtualGood good in i_StoreAssets.GetGoods())
            {
                add(good);
            }

            DOTween.CallLater(() =>
            {
                StoreEvents.RaiseSoomlaStoreInitialized();
                DOTween.CallLater(() => StoreEvents.RaiseMarketItemsRefreshFinished(marketItems()));
            });
        }

        /// <summary>Keeps the billing service connected in the background; nothing to do for the stand-in.</summary>
        public static void StartIabServiceInBg()
        {
        }

        private static void add(VirtualItem i_Item)
        {
            m_Items[i_Item.ID] = i_Item;
            StoreInventory.EnsureBalance(i_Item);
        }

        /// <summary>The market products of the catalogue's items bought through the market.</summary>
        private static List<MarketItem> marketItems()
        {
            var items = new List<MarketItem>();
            foreach (VirtualItem item in m_Items.Values)
            {
                if (item is PurchasableVirtualItem purchasable && purchasable.PurchaseType is PurchaseWithMarket market)
                {
                    items.Add(market.MarketItem);
                }
            }

            return items;
        }
    }

    /// <summary>
    /// Balances of the catalogue's goods and currencies, kept in the save folder one "ID balance" a line, and
    /// purchases through the market.
    /// </summary>
    public static class StoreInventory
    {
        private const string k_FileName = "SoomlaStore.txt";
        private static readonly Dictionary<string, int> m_Balances = new Dictionary<string, int>();

        static StoreInventory()
        {
            Host.Resetting += () => m_Balances.Clear();
        }

        /// <summary>The balance of a good or currency (0 for a pack); throws VirtualItemNotFoundException for an unknown ID.</summary>
        public static int GetItemBalance(string i_ItemId)
        {
            VirtualItem item = find(i_ItemId);
            return item is VirtualCurrencyPack ? 0 : balanceOf(item.ID);
        }

        /// <summary>Gives an amount of a good or currency (a pack gives its currency amount that many times).</summary>
        public static void GiveItem(string i_ItemId, int i_Amount)
        {
            give(find(i_ItemId), i_Amount);
        }

        /// <summary>
        /// Buys an item through the market: OnMarketPurchaseStarted, then the market's answer: unpaid gives
        /// OnMarketPurchaseCancelled and nothing; paid gives OnMarketPurchase, the item, then OnItemPurchased.
        /// </summary>
        public static void BuyItem(string i_ItemId)
        {
            if (!(find(i_ItemId) is PurchasableVirtualItem item) || !(item.PurchaseType is PurchaseWithMarket))
            {
                throw new VirtualItemNotFoundException(i_ItemId);
            }

            ServiceLine.Say("[Store] purchase asked: " + item.ID);
            StoreEvents.RaiseMarketPurchaseStarted(item);
            if (!SoomlaStore.MarketAnswersPaid)
            {
                ServiceLine.Say("[Store] market answered: not paid, purchase cancelled: " + item.ID);
                StoreEvents.RaiseMarketPurchaseCancelled(item);
                return;
            }

            ServiceLine.Say("[Store] market answered: paid: " + item.ID);
            StoreEvents.RaiseMarketPurchase(item, string.Empty, new Dictionary<string, string>());
            give(item, 1);
            StoreEvents.RaiseItemPurchased(item, string.Empty);
        }

        /// <summary>Reads back the balances kept in the save folder.</summary>
        internal static void Load()
        {
            string path = Path.Combine(Application.persistentDataPath, k_FileName);
            if (!File.Exists(path))
            {
                return;
            }

            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split(' ');
                m_Balances[parts[0]] = int.Parse(parts[1]);
            }
        }

        internal static void EnsureBalance(VirtualItem i_Item)
        {
            if (!(i_Item is VirtualCurrencyPack) && !m_Balances.ContainsKey(i_Item.ID))
            {
                m_Balances[i_Item.ID] = 0;
            }
        }

        private static VirtualItem find(string i_ItemId)
        {
            if (i_ItemId == null || !SoomlaStore.m_Items.TryGetValue(i_ItemId, out VirtualItem item))
            {
                throw new VirtualItemNotFoundException(i_ItemId);
            }

            return item;
        }

        private static int balanceOf(string i_ItemId)
        {
            m_Balances.TryGetValue(i_ItemId, out int balance);
            return balance;
        }

        private static void give(VirtualItem i_Item, int i_Amount)
        {
            if (i_Item is VirtualCurrencyPack pack)
            {
                give(find(pack.CurrencyItemId), pack.CurrencyAmount * i_Amount);
                return;
            }

            int balance = balanceOf(i_Item.ID) + i_Amount;
            m_Balances[i_Item.ID] = balance;
            save();
            if (i_Item is VirtualGood good)
            {
                StoreEvents.RaiseGoodBalanceChanged(good, balance, i_Amount);
            }
        }

        private static void save()
        {
            var lines = new List<string>();
            foreach (KeyValuePair<string, int> balance in m_Balances)
            {
                lines.Add(balance.Key + " " + balance.Value);
            }

            File.WriteAllLines(Path.Combine(Application.persistentDataPath, k_FileName), lines);
        }
    }
}
