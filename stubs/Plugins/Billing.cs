// Stand-ins for the Google Play and Amazon billing plug-ins and Prime31.Utils, not the SDKs
// themselves: a store that answers unpaid. A purchase ends in the failed event and an inventory
// holds no purchase; only a test's own call (GoogleIAB.payNextPurchaseForTest) pays one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class GoogleIAB {
	public static void init(string publicKey) { GoogleIABManager.Init(); }
	public static void queryInventory(string[] skus) { GoogleIABManager.Inventory(skus); }
	public static void purchaseProduct(string sku) { GoogleIABManager.Purchase(sku); }
	public static void consumeProduct(string sku) { GoogleIABManager.Consume(sku); }

	/// <summary>For tests only: the next purchase is paid.</summary>
	public static void payNextPurchaseForTest() { GoogleIABManager.paid = true; }
}

public static class GoogleIABManager {
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static bool paid;
	static List<string> owned = new List<string>();

	internal static void Init() {
		Debug.Log("Google billing: set up");
		if (billingSupportedEvent != null)
			billingSupportedEvent();
	}

	internal static void Inventory(string[] skus) {
		if (queryInventorySucceededEvent != null)
			queryInventorySucceededEvent(owned.Select(s => new GooglePurchase { productId = s }).ToList(), skus.Select(s => new GoogleSkuInfo { productId = s }).ToList());
	}

	internal static void Purchase(string sku) {
		Debug.Log("Google billing: purchase of " + sku);
		if (!paid) {
			if (purchaseFailedEvent != null)
				purchaseFailedEvent("not paid; response ", 1);
			return;
		}
		paid = false;
		owned.Add(sku);
		if (purchaseSucceededEvent != null)
			purchaseSucceededEvent(new GooglePurchase { productId = sku });
	}

	internal static void Consume(string sku) {
		if (!owned.Remove(sku)) {
			if (consumePurchaseFailedEvent != null)
				consumePurchaseFailedEvent("not owned: " + sku);
		} else if (consumePurchaseSucceededEvent != null)
			consumePurchaseSucceededEvent(new GooglePurchase { productId = sku });
	}
}

public class GooglePurchase {
	public string productId;
	public override string ToString() { return "<GooglePurchase> productId: " + productId; }
}

public class GoogleSkuInfo {
	public string productId;
	public override string ToString() { return "<GoogleSkuInfo> productId: " + productId; }
}

public static class AmazonIAP {
	public static void initiateItemDataRequest(string[] skus) { AmazonIAPManager.ItemData(skus); }
	public static void initiatePurchaseRequest(string sku) { AmazonIAPManager.Purchase(sku); }
	public static void Log(string message) { Debug.Log("AmazonIAP: " + message); }
}

public static class AmazonIAPManager {
	public static event Action itemDataRequestFailedEvent;
	public static event Action<List<string>, List<AmazonItem>> itemDataRequestFinishedEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<AmazonReceipt> purchaseSuccessfulEvent;
	public static event Action purchaseUpdatesRequestFailedEvent;
	public static event Action<List<string>, List<AmazonReceipt>> purchaseUpdatesRequestSuccessfulEvent;
	public static event Action<bool> onSdkAvailableEvent;
	public static event Action<string> onGetUserIdResponseEvent;

	internal static void ItemData(string[] skus) {
		if (itemDataRequestFinishedEvent != null)
			itemDataRequestFinishedEvent(new List<string>(), skus.Select(s => new AmazonItem { sku = s }).ToList());
	}

	internal static void Purchase(string sku) {
		Debug.Log("Amazon billing: purchase of " + sku);
		if (purchaseFailedEvent != null)
			purchaseFailedEvent("FAILED: not paid");
	}
}

public class AmazonItem {
	public string sku;
	public override string ToString() { return "<AmazonItem> sku: " + sku; }
}

public class AmazonReceipt {
	public string sku;
	public override string ToString() { return "<AmazonReceipt> sku: " + sku; }
}

namespace Prime31 {
	public static class Utils {
		public static void logObject(object obj) {
			IEnumerable items = obj as IEnumerable;
			Debug.Log(items != null && !(obj is string) ? "[" + string.Join(", ", items.Cast<object>()) + "]" : obj);
		}
	}
}
