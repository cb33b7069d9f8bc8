// Stand-in for the Soomla store plugin (billing: not rebuilt). It keeps the store's items and
// answers every market purchase unpaid: the purchase is cancelled and nothing is counted. Only a
// test's own call to AnswerPaid makes it answer paid; then a purchase is counted in a balance kept
// with PlayerPrefs, and restoring transactions finds the balances again.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Soomla.Store
{
    public abstract class PurchaseType
    {
    }

    public class PurchaseWithMarket : PurchaseType
    {
        public PurchaseWithMarket(string productId, double price)
        {
        }
    }

    public class PurchaseWithVirtualItem : PurchaseType
    {
        public PurchaseWithVirtualItem(string targetItemId, int amount)
        {
        }
    }

    public class VirtualItem
    {
        public string ItemId { get; }

        public VirtualItem(string name, string description, string itemId)
        {
            ItemId = itemId;
        }
    }

    public class VirtualCurrency : VirtualItem
    {
        public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId)
        {
        }
    }

    public class PurchasableVirtualItem : VirtualItem
    {
        public PurchaseType PurchaseType { get; }

        public PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId)
        {
            PurchaseType = purchaseType;
        }
    }

    public class VirtualCurrencyPack : PurchasableVirtualItem
    {
        /// <summary>
        /// currencyAmount and currencyItemId are dropped here, so buying a pack adds nothing to any
        /// currency balance. In Soomla, a pack's purchase gives its amount of that currency.
        /// </summary>
        public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType)
        {
        }
    }

    public class VirtualGood : PurchasableVirtualItem
    {
        public VirtualGood(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType)
        {
        }
    }

    public class SingleUseVG : VirtualGood
    {
        public SingleUseVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType)
        {
        }
    }

    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType)
        {
        }
    }

    public class VirtualCategory
    {
        public VirtualCategory(string name, List<string> goodsItemIds)
        {
        }
    }

    public interface IStoreAssets
    {
        int GetVersion();
        VirtualCurrency[] GetCurrencies();
        VirtualGood[] GetGoods();
        VirtualCurrencyPack[] GetCurrencyPacks();
        VirtualCategory[] GetCategories();
    }

    public static class StoreEvents
    {
        public static Action OnSoomlaStoreInitialized;
        public static Action<PurchasableVirtualItem, string> OnItemPurchased;
        public static Action<PurchasableVirtualItem> OnItemPurchaseStarted;
        public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
        public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
        public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted;
        public static Action OnRestoreTransactionsStarted;
        public static Action<bool> OnRestoreTransactionsFinished;
        public static Action<VirtualGood, int, int> OnGoodBalanceChanged;
    }

    public static class SoomlaStore
    {
        internal static List<PurchasableVirtualItem> items = new List<PurchasableVirtualItem>();
        internal static bool paid;

        /// <summary>For tests only: the market answers the next purchases paid.</summary>
        public static void AnswerPaid()
        {
            paid = true;
        }

        public static void Initialize(IStoreAssets storeAssets)
        {
            items = storeAssets.GetGoods().Concat<PurchasableVirtualItem>(storeAssets.GetCurrencyPacks()).ToList();
            Debug.Log("[store] initialized with " + items.Count + " items");
            StoreEvents.OnSoomlaStoreInitialized?.Invoke();
        }

        public static void RestoreTransactions()
        {
            StoreEvents.OnRestoreTransactionsStarted?.Invoke();
            StoreEvents.OnRestoreTransactionsFinished?.Invoke(true);
        }

        /// <summary>
        /// Empty in this stub. In Soomla, this asks the market for current prices and details.
        /// </summary>
        public static void RefreshMarketItemsDetails()
        {
        }
    }

    public static class StoreInventory
    {
        public static void BuyItem(string itemId)
        {
            // In this stub, every item goes through the market path whatever its PurchaseType. In
            // Soomla, an item bought with PurchaseWithVirtualItem is paid from a currency balance,
            // with no market involved.
            var item = SoomlaStore.items.First(i => i.ItemId == itemId);
            StoreEvents.OnItemPurchaseStarted?.Invoke(item);
            StoreEvents.OnMarketPurchaseStarted?.Invoke(item);
            if (!SoomlaStore.paid)
            {
                Debug.Log("[store] " + itemId + ": not paid");
                StoreEvents.OnMarketPurchaseCancelled?.Invoke(item);
                return;
            }
            int balance = item is LifetimeVG ? 1 : GetItemBalance(itemId) + 1;
            PlayerPrefs.SetInt("store balance " + itemId, balance);
            StoreEvents.OnMarketPurchase?.Invoke(item, "", new Dictionary<string, string>());
            StoreEvents.OnItemPurchased?.Invoke(item, "");
            if (item is VirtualGood good)
            {
                StoreEvents.OnGoodBalanceChanged?.Invoke(good, balance, 1);
            }
        }

        public static int GetItemBalance(string itemId)
        {
            return PlayerPrefs.GetInt("store balance " + itemId);
        }
    }
}
