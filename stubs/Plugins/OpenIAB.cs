// Stand-in for the OpenIAB in-app store (OnePF): no network and no payment. It answers unpaid:
// every purchase fails and nothing is owned. Only a test's own call (OpenIAB.testPaidPurchase,
// OpenIAB.testPrices) makes a purchase paid or gives the store its price list. Written for this
// project.
using System;
using System.Collections.Generic;
using System.Linq;

namespace OnePF
{
	public enum SearchStrategy { INSTALLER, BEST_FIT, INSTALLER_THEN_BEST_FIT }

	public enum OptionsVerifyMode { VERIFY_EVERYTHING, VERIFY_SKIP, VERIFY_ONLY_KNOWN }

	public static class OpenIAB_Android
	{
		public const string STORE_GOOGLE = "com.google.play";
	}

	public class Options
	{
		public SearchStrategy storeSearchStrategy;
		public string[] availableStoreNames;
		public string[] prefferedStoreNames;
		public bool checkInventory;
		public OptionsVerifyMode verifyMode;
		public Dictionary<string, string> storeKeys = new Dictionary<string, string>();
	}

	public class SkuDetails
	{
		public string Sku { get; set; }
		public string Price { get; set; }

		public override string ToString() { return Sku + " " + Price; }
	}

	public class Purchase
	{
		public string Sku { get; set; }

		public override string ToString() { return "Purchase " + Sku; }
	}

	public class Inventory
	{
		readonly Dictionary<string, SkuDetails> details;

		public Inventory(Dictionary<string, SkuDetails> details) { this.details = details; }

		public SkuDetails GetSkuDetails(string sku) { return details.TryGetValue(sku, out SkuDetails d) ? d : null; }

		public override string ToString() { return "Inventory: " + string.Join(", ", details.Values); }
	}

	public static class OpenIABEventManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<Inventory> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<Purchase> purchaseSucceededEvent;
		public static event Action<int, string> purchaseFailedEvent;
		public static event Action<Purchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void BillingSupported() { billingSupportedEvent?.Invoke(); }
		internal static void InventoryFound(Inventory i) { queryInventorySucceededEvent?.Invoke(i); }
		internal static void InventoryFailed(string error) { queryInventoryFailedEvent?.Invoke(error); }
		internal static void Purchased(Purchase p) { purchaseSucceededEvent?.Invoke(p); }
		internal static void PurchaseFailed(int code, string error) { purchaseFailedEvent?.Invoke(code, error); }
		internal static void Consumed(Purchase p) { consumePurchaseSucceededEvent?.Invoke(p); }
	}

	public static class OpenIAB
	{
		static readonly Dictionary<string, string> skus = new Dictionary<string, string>();

		/// <summary>For tests only: the price of each sku, listed by the next queryInventory; null lists nothing.</summary>
		public static Dictionary<string, string> testPrices;

		/// <summary>
		/// storeName is ignored, so each sku has one store sku, where OpenIAB keeps a separate
		/// mapping for each store.
		/// </summary>
		public static void mapSku(string sku, string storeName, string storeSku) { skus[sku] = storeSku; }

		/// <summary>
		/// The options are ignored and billingSupportedEvent fires inside this call, where the real
		/// plugin answers later from the native store.
		/// </summary>
		public static void init(Options options) { OpenIABEventManager.BillingSupported(); }

		public static void queryInventory(string[] inAppSkus)
		{
			if (testPrices == null)
			{
				OpenIABEventManager.InventoryFailed("store unavailable");
				return;
			}
			OpenIABEventManager.InventoryFound(new Inventory(inAppSkus.Where(testPrices.ContainsKey)
				.ToDictionary(s => s, s => new SkuDetails { Sku = s, Price = testPrices[s] })));
		}

		public static void purchaseProduct(string sku, string developerPayload = "")
		{
			OpenIABEventManager.PurchaseFailed(-1005, "payment not made for " + sku);
		}

		/// <summary>For tests only: the store reports a paid purchase of the sku.</summary>
		public static void testPaidPurchase(string sku) { OpenIABEventManager.Purchased(new Purchase { Sku = sku }); }

		public static void consumeProduct(Purchase purchase) { OpenIABEventManager.Consumed(purchase); }

		public static void restoreTransactions() { Console.WriteLine("store: restore asked, nothing owned"); }

		/// <summary>
		/// Does nothing, where OpenIAB unbinds from the store service.
		/// </summary>
		public static void unbindService() { }
	}
}
