using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store.Example
{
    public class SoomlaTestStore : IStoreAssets
    {

        /** Static Final Members **/
        public static VirtualCurrency COIN_CURRENCY = new VirtualCurrency(
                "Coin",
                "Coin currency",
                "coin_currency_ID"
        );

        /// <summary>
        /// Grants 100 units of the currency whose id matches COIN_CURRENCY, bought through the
        /// market for 1.99.
        /// </summary>
        public static VirtualCurrencyPack HUND_COIN_PACK = new VirtualCurrencyPack(
                "100 Coins",                                   // name
                "100 coin currency units",                     // description
                "coins_100_ID",                                // item id
                100,                                           // number of currencies in the pack
                "coin_currency_ID",                            // the currency associated with this pack
                new PurchaseWithMarket("coins_100_PROD_ID", 1.99) // purchase type
            );

        /// <summary>
        /// Paid with 225 units of COIN_CURRENCY rather than a market purchase.
        /// </summary>
        public static VirtualGood SHIELD_GOOD = new SingleUseVG(
            "Shield",                                      // name
            "Protect yourself from enemies",               // description
            "shield_ID",                                    // item id
                new PurchaseWithVirtualItem("coin_currency_ID", 225)  // the way this virtual good is purchased
        );

        /// <summary>
        /// A lifetime good is owned at most once, which is why IAPManager treats a balance of 1 as
        /// ads removed. IAPManager also looks this id up by its literal string, so a rename must
        /// change both places.
        /// </summary>
        public static VirtualGood NO_ADS_LTVG = new LifetimeVG(
            "No Ads",                                      // name
            "No More Ads!",                                // description
            "remove_ads",                                  // item id
                new PurchaseWithMarket("buy_no_ads", 0.99) // the way this virtual good is purchased
        );

        /// <summary>
        /// Single-use goods can be bought repeatedly; each purchase is turned into coins, gems or a
        /// character by IAPManager.OnMarketPurchase. The first string is the item id IAPManager
        /// compares, and the string in PurchaseWithMarket is the product id sent to the market.
        /// </summary>
        public static VirtualGood BUY_50_COINS = new SingleUseVG(
           "Buy Coins",                                      // name
           "Buy 50 Coins",                                // description
           "50_coins",                                  // item id
               new PurchaseWithMarket("buy_50_coins", 1.00) // the way this virtual good is purchased
       );

        public static VirtualGood BUY_100_COINS = new SingleUseVG(
           "Buy Coins",                                      // name
           "Buy 100 Coins",                                // description
           "100_coins",                                  // item id
               new PurchaseWithMarket("buy_100_coins", 2.01) // the way this virtual good is purchased
       );

        public static VirtualGood BUY_500_COINS = new SingleUseVG(
           "Buy Coins",                                      // name
           "Buy 500 Coins",                                // description
           "500_coins",                                  // item id
               new PurchaseWithMarket("buy_500_coins", 4.03) // the way this virtual good is purchased
       );

        public static VirtualGood BUY_1000_COINS = new SingleUseVG(
            "Buy Coins",                                      // name
            "BUY 1000 Coins",                                // description
            "1000_coins",                                  // item id
                new PurchaseWithMarket("buy_1000_coins", 9.06) // the way this virtual good is purchased
        );

        public static VirtualGood BUY_10_GEM = new SingleUseVG(
            "Buy Gems",                                      // name
            "Buy 10 Gems",                                // description
            "10_gems",                                  // item id
                new PurchaseWithMarket("buy_10_gems", 4.99) // the way this virtual good is purchased
        );

        public static VirtualGood BUY_25_GEM = new SingleUseVG(
            "Buy Gems",                                      // name
            "Buy 25 Gems",                                // description
            "25_gems",                                  // item id
                new PurchaseWithMarket("buy_25_gems", 9.99) // the way this virtual good is purchased
        );

        public static VirtualGood BUY_50_GEM = new SingleUseVG(
            "Buy Gems",                                      // name
            "Buy 50 Gems",                                // description
            "50_gems",                                  // item id
                new PurchaseWithMarket("buy_50_gems", 14.99) // the way this virtual good is purchased
        );


        public static VirtualGood BUY_100_GEM = new SingleUseVG(
            "Buy Gems",                                      // name
            "Buy 100 Gems",                                // description
            "100_gems",                                  // item id
                new PurchaseWithMarket("buy_100_gems", 14.99) // the way this virtual good is purchased
        );

        public static VirtualGood BUY_1_CHARACTER = new SingleUseVG(
            "Buy Character",                                      // name
            "Buy 1 Character",                                // description
            "1_Character",                                  // item id
                new PurchaseWithMarket("buy_1_character", 1.00) // the way this virtual good is purchased
        );
        /** Virtual Categories **/
        // Everything is put under a general category.
        public static VirtualCategory GENERAL_CATEGORY = new VirtualCategory(
                "General", new List<string>(new string[] { SHIELD_GOOD.ToString(), NO_ADS_LTVG.ToString(), BUY_10_GEM.ToString(), BUY_25_GEM.ToString(), BUY_50_GEM.ToString(), BUY_100_GEM.ToString(), BUY_50_COINS.ToString(), BUY_100_COINS.ToString(), BUY_500_COINS.ToString(), BUY_1000_COINS.ToString(), BUY_1_CHARACTER.ToString() })
        );

        public int GetVersion()
        {
            return 1;
        }

        public VirtualCurrency[] GetCurrencies()
        {
            return new VirtualCurrency[] { COIN_CURRENCY };
        }

        /// <summary>
        /// Every good listed here should also appear in GENERAL_CATEGORY, and the two lists should
        /// change together.
        /// </summary>
        public VirtualGood[] GetGoods()
        {
            return new VirtualGood[] {  SHIELD_GOOD,
                                        NO_ADS_LTVG,
                                        BUY_10_GEM,
                                        BUY_25_GEM,
                                        BUY_50_GEM,
                                        BUY_100_GEM,
                                        BUY_50_COINS,
                                        BUY_100_COINS,
                                        BUY_500_COINS,
                                        BUY_1000_COINS,
                                        BUY_1_CHARACTER,};
        }

        public VirtualCurrencyPack[] GetCurrencyPacks()
        {
            return new VirtualCurrencyPack[] {
                HUND_COIN_PACK
            };
        }

        public VirtualCategory[] GetCategories()
        {
            return new VirtualCategory[] { GENERAL_CATEGORY };
        }

    } // End Of Class
} // End Of Namespace
