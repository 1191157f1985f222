// Stand-in for the Prime31 Google In-App Billing plug-in: no store; a purchase is paid only when a test says so.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using UnityEngine;

public class GooglePurchase
{
	public string productId;
	public string orderId;
	public string originalJson;
	public string signature;

	public override string ToString()
	{
		return "<GooglePurchase> productId: " + productId + ", orderId: " + orderId;
	}
}

public class GoogleSkuInfo
{
	public string productId;

	public override string ToString() { return "<GoogleSkuInfo> productId: " + productId; }
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	// Each raise calls the subscribers at once, if there are any.
	internal static void raiseBillingSupported() { billingSupportedEvent?.Invoke(); }

	internal static void raiseBillingNotSupported(string error) { billingNotSupportedEvent?.Invoke(error); }

	internal static void raiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		queryInventorySucceededEvent?.Invoke(purchases, skus);
	}

	internal static void raisePurchaseCompleteAwaitingVerification(string purchaseData, string signature)
	{
		purchaseCompleteAwaitingVerificationEvent?.Invoke(purchaseData, signature);
	}

	internal static void raisePurchaseSucceeded(GooglePurchase purchase) { purchaseSucceededEvent?.Invoke(purchase); }

	internal static void raisePurchaseFailed(string error) { purchaseFailedEvent?.Invoke(error); }

	internal static void raiseConsumePurchaseSucceeded(GooglePurchase purchase) { consumePurchaseSucceededEvent?.Invoke(purchase); }

	internal static void raiseConsumePurchaseFailed(string error) { consumePurchaseFailedEvent?.Invoke(error); }

	internal static void clearSubscribers()
	{
		billingSupportedEvent = null;
		billingNotSupportedEvent = null;
		queryInventorySucceededEvent = null;
		purchaseCompleteAwaitingVerificationEvent = null;
		purchaseSucceededEvent = null;
		purchaseFailedEvent = null;
		consumePurchaseSucceededEvent = null;
		consumePurchaseFailedEvent = null;
	}
}

public static class GoogleIAB
{
	static bool initialised;
	static readonly List<string> payments = new List<string>();
	static readonly Dictionary<string, GooglePurchase> owned = new Dictionary<string, GooglePurchase>();
	static int orders;

	public static void init(string publicKey)
	{
		// Any non-empty key counts as valid in this stub, whereas the real plug-in reports support
		// only after it has bound to the Play Store billing service.
		initialised = !string.IsNullOrEmpty(publicKey);
		if (initialised) GoogleIABManager.raiseBillingSupported();
		else GoogleIABManager.raiseBillingNotSupported("No public key given");
	}

	// A test's own call: the next purchase of this sku is paid for (one purchase per call).
	public static void markPaid(string sku) { payments.Add(sku); }

	public static void queryInventory(string[] skus)
	{
		if (!initialised)
		{
			Debug.Log("GoogleIAB.queryInventory: billing is not initialised");
			return;
		}
		List<GooglePurchase> purchases = new List<GooglePurchase>();
		List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
		foreach (string sku in skus ?? new string[0])
		{
			GooglePurchase purchase;
			if (sku != null && owned.TryGetValue(sku, out purchase)) purchases.Add(purchase);
			// Only productId is filled in, so the title, price and description that the real
			// inventory gives are absent in this stub.
			GoogleSkuInfo info = new GoogleSkuInfo();
			info.productId = sku;
			infos.Add(info);
		}
		GoogleIABManager.raiseQueryInventorySucceeded(purchases, infos);
	}

	public static void purchaseProduct(string sku)
	{
		if (!initialised)
		{
			GoogleIABManager.raisePurchaseFailed("Billing is not initialised; cannot purchase " + sku);
			return;
		}
		if (sku != null && owned.ContainsKey(sku))
		{
			GoogleIABManager.raisePurchaseFailed("Unable to buy item (response: 7:Item Already Owned) sku: " + sku);
			return;
		}
		// A store would ask the user, but here a purchase goes through only while an unused
		// markPaid call for this sku remains; List.Remove uses up one such call, so two
		// markPaid("x") calls pay for two purchases of x, with a consume in between.
		if (!payments.Remove(sku))
		{
			GoogleIABManager.raisePurchaseFailed("Payment declined for sku: " + sku);
			return;
		}
		orders++;
		GooglePurchase purchase = new GooglePurchase();
		purchase.productId = sku;
		purchase.orderId = "order." + orders;
		purchase.originalJson = JsonSerializer.Serialize(new { productId = sku, orderId = purchase.orderId, purchaseToken = "token." + orders + "." + sku });
		// The signature is a hex SHA-256 hash of the JSON, not the Base64 RSA signature that
		// Google Play gives, so it cannot be checked against a public key.
		purchase.signature = Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(purchase.originalJson)));
		owned[sku] = purchase;
		GoogleIABManager.raisePurchaseCompleteAwaitingVerification(purchase.originalJson, purchase.signature);
		GoogleIABManager.raisePurchaseSucceeded(purchase);
	}

	public static void consumeProduct(string sku)
	{
		GooglePurchase purchase;
		if (!initialised)
			GoogleIABManager.raiseConsumePurchaseFailed("Billing is not initialised; cannot consume " + sku);
		else if (sku != null && owned.TryGetValue(sku, out purchase))
		{
			owned.Remove(sku);
			GoogleIABManager.raiseConsumePurchaseSucceeded(purchase);
		}
		else
			GoogleIABManager.raiseConsumePurchaseFailed("Item not owned; cannot consume " + sku);
	}

	internal static void reset()
	{
		initialised = false;
		payments.Clear();
		owned.Clear();
		orders = 0;
		GoogleIABManager.clearSubscribers();
	}
}

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			Debug.Log(obj);
			IList list = obj as IList;
			if (list == null) return;
			foreach (object item in list) Debug.Log(item);
		}
	}
}
