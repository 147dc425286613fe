// Stand-in for the store's billing: what this player has bought, kept in PlayerPrefs as the store would restore it.
using UnityEngine;

namespace Billing {
    public static class PurchaseStore {
        /// <summary>False unless bought.</summary>
        public static bool IsPurchased(string productId) {
            return PlayerPrefs.GetInt("BILLING_PURCHASED_" + productId, 0) == 1;
        }

        /// <summary>For tests only: nothing in the game or example buys.</summary>
        public static void SetPurchased(string productId, bool purchased) {
            PlayerPrefs.SetInt("BILLING_PURCHASED_" + productId, purchased ? 1 : 0);
        }
    }
}
