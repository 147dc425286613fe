// Stand-in for the store's billing: answers unpaid; only a test's own call records a purchase, for that run.
using System.Collections.Generic;

namespace Billing {
    public static class PurchaseStore {
        static readonly HashSet<string> purchased = new HashSet<string>();

        /// <summary>False unless bought.</summary>
        public static bool IsPurchased(string productId) {
            return purchased.Contains(productId);
        }

        /// <summary>For tests only: nothing in the game or example buys.</summary>
        public static void SetPurchased(string productId, bool bought) {
            if (bought) purchased.Add(productId); else purchased.Remove(productId);
        }
    }
}
