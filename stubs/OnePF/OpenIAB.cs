// Stand-in for the OpenIAB billing plug-in (OnePF), with only the members IAPManager calls. Not the plug-in's code.
// It answers unpaid: billing is not supported and every purchase fails. Only a test's own call to AnswerPaid
// switches it to a store that supports billing, sells the SKU asked for and keeps it owned until it is consumed.
using System;
using System.Collections.Generic;

namespace OnePF
{
	public enum OptionsVerifyMode { VERIFY_EVERYTHING, VERIFY_SKIP, VERIFY_ONLY_KNOWN }

	public class Options
	{
		public bool checkInventory;
		public OptionsVerifyMode verifyMode;
	}

	public class Purchase
	{
		public string Sku;
		public override string ToString () { return "Purchase: " + Sku; }
	}

	public class SkuDetails
	{
		public string Title, Description, Price;
	}

	public class Inventory
	{
		internal Dictionary<string, Purchase> purchases = new Dictionary<string, Purchase> ();
		public Purchase GetPurchase (string sku) { Purchase p; return purchases.TryGetValue (sku, out p) ? p : null; }
		public SkuDetails GetSkuDetails (string sku) { return new SkuDetails { Title = sku, Description = sku, Price = string.Empty }; }
	}

	public static class OpenIAB_Android { public const string STORE_GOOGLE = "com.google.play"; }
	public static class OpenIAB_iOS { public const string STORE = "appstore"; }
	public static class OpenIAB_WP8 { public const string STORE = "wp8"; }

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

		internal static void Init (bool paid)
		{
			if (paid) billingSupportedEvent?.Invoke ();
			else billingNotSupportedEvent?.Invoke ("Billing not supported");
		}
		internal static void Query (bool paid, Inventory owned)
		{
			if (paid) queryInventorySucceededEvent?.Invoke (owned);
			else queryInventoryFailedEvent?.Invoke ("Billing not supported");
		}
		internal static void Buy (bool paid, Purchase purchase)
		{
			if (paid) purchaseSucceededEvent?.Invoke (purchase);
			else purchaseFailedEvent?.Invoke (-1, "Billing not supported");
		}
		internal static void Consume (bool paid, Purchase purchase)
		{
			if (paid) consumePurchaseSucceededEvent?.Invoke (purchase);
			else consumePurchaseFailedEvent?.Invoke ("Billing not supported");
		}
	}

	public static class OpenIAB
	{
		static bool paid;
		static Inventory owned = new Inventory ();

		// A store switched either way starts with nothing owned.
		public static void AnswerPaid (bool value) { paid = value; owned = new Inventory (); }
		public static IList<string> Consumed = new List<string> ();

		// Store SKUs matter only to a real store; this one sells the app's own SKU names.
		public static void mapSku (string sku, string storeName, string storeSku) { }
		public static void init (Options options) { OpenIABEventManager.Init (paid); }
		public static void queryInventory (string[] skus) { OpenIABEventManager.Query (paid, owned); }
		public static void purchaseProduct (string sku)
		{
			Purchase purchase = new Purchase { Sku = sku };
			if (paid) owned.purchases [sku] = purchase;
			OpenIABEventManager.Buy (paid, purchase);
		}
		public static void consumeProduct (Purchase purchase)
		{
			if (paid) { owned.purchases.Remove (purchase.Sku); Consumed.Add (purchase.Sku); }
			OpenIABEventManager.Consume (paid, purchase);
		}
		public static void unbindService () { }
	}
}
