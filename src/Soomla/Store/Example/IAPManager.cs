/*
 * Runs in-app purchases through the Soomla store as one instance that persists across scenes.
 * Start subscribes the handlers to the static StoreEvents first and only then initializes the
 * store with the SoomlaTestStore item list, so that initialization's events reach these handlers.
 * Buttons call buyNoAds or buyCoinAndGem to start a purchase by item id. The result arrives later
 * in OnMarketPurchase, which adds the bought amount to the totals in Constants, saves them in
 * PlayerPrefs and refreshes GemManager or CoinManager. Three handlers also read the remove_ads
 * balance and, when it is exactly 1, store 0 under showAds.
 */
using System.Collections.Generic;
using UnityEngine;
using Soomla.Store;

namespace Soomla.Store.Example
{
    public class IAPManager : MonoBehaviour
    {
        /// <summary>
        /// Holds the first IAPManager to run Awake; any later copy removes itself.
        /// </summary>
        public static IAPManager instance = null;

        void Awake()
        {
            if (instance == null)
            {
                instance = this;
                // Keeps the first manager's GameObject alive across scene loads.
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                // Destroy(this) removes only this duplicate component; its GameObject stays in the
                // scene.
                Destroy(this);
            }
        }
        // Use this for initialization
        void Start()
        {
            StoreEvents.OnSoomlaStoreInitialized += OnSoomlaStoreInitialized;
            StoreEvents.OnItemPurchased += OnItemPurchased;
            StoreEvents.OnItemPurchaseStarted += OnItemPurchaseStarted;
            StoreEvents.OnMarketPurchase += OnMarketPurchase;
            StoreEvents.OnMarketPurchaseCancelled += OnMarketPurchaseCancelled;
            StoreEvents.OnMarketPurchaseStarted += OnMarketPurchaseStarted;
            StoreEvents.OnRestoreTransactionsStarted += OnRestoreTransactionsStarted;
            StoreEvents.OnRestoreTransactionsFinished += OnRestoreTransactionsFinished;
            StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
            // Must come after the subscriptions above, or events raised during initialization
            // would have no handler here.
            SoomlaStore.Initialize(new SoomlaTestStore());
        }

        public void buyNoAds()
        {
            // Only starts the purchase; ads are turned off in OnMarketPurchase once the market
            // reports it.
            StoreInventory.BuyItem(SoomlaTestStore.NO_ADS_LTVG.ItemId);
        }

        public void buyCoinAndGem(int charNum)
        {
            // charNum 1 to 4 buys 10, 25, 50 or 100 gems, 5 to 8 buys 50, 100, 500 or 1000 coins,
            // and 9 buys one character; for example, 6 buys BUY_100_COINS.
            Debug.Log("Buy Coin&Gem: " + charNum);

            if (charNum == 1)
            {
                StoreInventory.BuyItem(SoomlaTestStore.BUY_10_GEM.ItemId);
            }
            else if (charNum == 2)
            {
                StoreInventory.BuyItem(SoomlaTestStore.BUY_25_GEM.ItemId);
            }
            else if (charNum == 3)
            {
                StoreInventory.BuyItem(SoomlaTestStore.BUY_50_GEM.ItemId);
            }
            else if (charNum == 4)
            {
                StoreInventory.BuyItem(SoomlaTestStore.BUY_100_GEM.ItemId);
            }
            else if (charNum == 5)
            {
                StoreInventory.BuyItem(SoomlaTestStore.BUY_50_COINS.ItemId);
            }
            else if (charNum == 6)
            {
                StoreInventory.BuyItem(SoomlaTestStore.BUY_100_COINS.ItemId);
            }
            else if (charNum == 7)
            {
                StoreInventory.BuyItem(SoomlaTestStore.BUY_500_COINS.ItemId);
            }
            else if (charNum == 8)
            {
                StoreInventory.BuyItem(SoomlaTestStore.BUY_1000_COINS.ItemId);
            }
            else if (charNum == 9)
            {
                StoreInventory.BuyItem(SoomlaTestStore.BUY_1_CHARACTER.ItemId);
            }
            else
            {
                // Any other number, including 0 or a negative value, buys nothing.
                Debug.Log("Invalid Number");
            }

            // Logged even for an invalid number; crediting happens later in OnMarketPurchase, not
            // here.
            Debug.Log("After Soomla Buy Item");
        }

        public void OnSoomlaStoreInitialized()
        {

            Debug.Log("OnSoomlaStoreInitialized IAP Manager Event");

            // Restoring finishes in OnRestoreTransactionsFinished, which repeats the remove_ads
            // check below.
            SoomlaStore.RestoreTransactions();

            // "remove_ads" is the item id of NO_ADS_LTVG; a lifetime good owned once gives balance
            // 1, and any other value leaves showAds untouched.
            int removeAdsBalance = StoreInventory.GetItemBalance("remove_ads");

            if (removeAdsBalance == 1)
            {
                PlayerPrefs.SetInt("showAds", 0);
                Debug.Log("Ads has been removed using OnSoomlaStoreInitialized");
            }
        }

        private void OnItemPurchased(PurchasableVirtualItem item, string payload)
        {
            Debug.Log("OnItemPurchased IAP Manager Event");
        }

        private void OnItemPurchaseStarted(PurchasableVirtualItem item)
        {
            Debug.Log("OnItemPurchaseStarted IAP Manager Event");
        }

        private void OnMarketPurchaseStarted(PurchasableVirtualItem item)
        {
            Debug.Log("OnMarketPurchaseStarted IAP Manager Event");

            // Runs when any market purchase starts, so it reads the balance from before that
            // purchase completes.
            int removeAdsBalance = StoreInventory.GetItemBalance("remove_ads");

            if (removeAdsBalance == 1)
            {
                PlayerPrefs.SetInt("showAds", 0);
                Debug.Log("Ads has been removed using OnMarketPurchaseStarted");
            }
           
        }

        private void OnMarketPurchaseCancelled(PurchasableVirtualItem item)
        {
            Debug.Log("OnMarketPurchaseCancelled IAP Manager Event");
        }

        private void OnMarketPurchase(PurchasableVirtualItem item, string payload, Dictionary<string, string> extra)
        {
            Debug.Log("OnMarketPurchase: " + item.ItemId);

            // Each branch matches one item id; an id with no branch, such as SHIELD_GOOD's,
            // changes nothing.
            if (item.ItemId.Equals(SoomlaTestStore.NO_ADS_LTVG.ItemId))
            {
                PlayerPrefs.SetInt("showAds", 0); // remove ads
                Debug.Log("Ads has been removed");
            }
            else if (item.ItemId.Equals(SoomlaTestStore.BUY_10_GEM.ItemId))
            {
                // The new total is written to PlayerPrefs and read back into Constants, so both
                // hold the same value before the UI is updated; for example, with _gems at 40,
                // BUY_25_GEM stores 65, sets _gems to 65 and calls UpdateGems(65).
                PlayerPrefs.SetInt("gems", Constants._gems + 10);
                Constants._gems = PlayerPrefs.GetInt("gems");
                GemManager.Instance.UpdateGems(Constants._gems);
            }
            else if (item.ItemId.Equals(SoomlaTestStore.BUY_25_GEM.ItemId))
            {
                PlayerPrefs.SetInt("gems", Constants._gems + 25);
                Constants._gems = PlayerPrefs.GetInt("gems");
                GemManager.Instance.UpdateGems(Constants._gems);
            }
            else if (item.ItemId.Equals(SoomlaTestStore.BUY_50_GEM.ItemId))
            {
                PlayerPrefs.SetInt("gems", Constants._gems + 50);
                Constants._gems = PlayerPrefs.GetInt("gems");
                GemManager.Instance.UpdateGems(Constants._gems);
            }
            else if (item.ItemId.Equals(SoomlaTestStore.BUY_100_GEM.ItemId))
            {
                PlayerPrefs.SetInt("gems", Constants._gems + 100);
                Constants._gems = PlayerPrefs.GetInt("gems");
                GemManager.Instance.UpdateGems(Constants._gems);
            }
            else if (item.ItemId.Equals(SoomlaTestStore.BUY_50_COINS.ItemId))
            {
                // Coins follow the same save, read-back and update order as gems, using the coins
                // key and CoinManager.
                PlayerPrefs.SetInt("coins", Constants._coinCount + 50);
                Constants._coinCount = PlayerPrefs.GetInt("coins");
                CoinManager.Instance.UpdateCoinsINAPP(Constants._coinCount);
            }
            else if (item.ItemId.Equals(SoomlaTestStore.BUY_100_COINS.ItemId))
            {
                PlayerPrefs.SetInt("coins", Constants._coinCount + 100);
                Constants._coinCount = PlayerPrefs.GetInt("coins");
                CoinManager.Instance.UpdateCoinsINAPP(Constants._coinCount);
            }
            else if (item.ItemId.Equals(SoomlaTestStore.BUY_500_COINS.ItemId))
            {
                PlayerPrefs.SetInt("coins", Constants._coinCount + 500);
                Constants._coinCount = PlayerPrefs.GetInt("coins");
                CoinManager.Instance.UpdateCoinsINAPP(Constants._coinCount);
            }
            else if (item.ItemId.Equals(SoomlaTestStore.BUY_1000_COINS.ItemId))
            {
                PlayerPrefs.SetInt("coins", Constants._coinCount + 1000);
                Constants._coinCount = PlayerPrefs.GetInt("coins");
                CoinManager.Instance.UpdateCoinsINAPP(Constants._coinCount);
            }
            else if (item.ItemId.Equals(SoomlaTestStore.BUY_1_CHARACTER.ItemId))
            {
                // A character purchase changes neither Constants nor PlayerPrefs here; the count
                // is updated through PrizesList.
                PrizesList.Instance.UpdatePrizeCountViaINAPP();
            }
        }

        private void OnRestoreTransactionsStarted()
        {
            Debug.Log("Restore Transactions Started");
        }

        private void OnRestoreTransactionsFinished(bool success)
        {
            // Runs whether or not the restore succeeded, and the ads check below follows it either
            // way.
            SoomlaStore.RefreshMarketItemsDetails();

            int removeAdsBalance = StoreInventory.GetItemBalance("remove_ads");

            if (removeAdsBalance == 1)
            {
                PlayerPrefs.SetInt("showAds", 0);
                Debug.Log("Ads has been removed using OnRestoreTransactionsFinished");
            }

        }

        public void onGoodBalanceChanged(VirtualGood good, int balance, int amountAdded)
        {
        }

        public void OnUnexpectedErrorInStore(string message)
        {
            Debug.Log("OnUnexpectedErrorInStore: " + message);
        }

    }
}
