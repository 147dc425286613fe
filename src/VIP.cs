/// <summary>
/// A player who bought the VIP product continues without ads.
/// </summary>
public static class VIP {

    public const string PRODUCT_ID = "vip_account";

    public static bool IsVIPAccount { get { return Billing.PurchaseStore.IsPurchased(PRODUCT_ID); } }
}
