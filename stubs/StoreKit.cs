// Stand-in for the app-store billing plug-in (StoreKit): products come back for the SKUs asked for,
// every purchase answers unpaid (purchase failed), a restore finishes with nothing owned. Answers
// come on the next frame, from a hidden StoreKitManager object. Only a test may complete a purchase.
using System;
using System.Collections.Generic;
using UnityEngine;

public class StoreKitProduct {
	public string productIdentifier;
	public string title;
	public string description;
	public string formattedPrice;

	public override string ToString() { return "<StoreKitProduct> ID: " + productIdentifier + ", title: " + title + ", price: " + formattedPrice; }
}

public class StoreKitTransaction {
	public string productIdentifier;
	public string transactionIdentifier;
	public string transactionReceipt;
	public int quantity;

	public override string ToString() { return "<StoreKitTransaction> ID: " + productIdentifier + ", quantity: " + quantity + ", transactionIdentifier: " + transactionIdentifier; }
}

public class StoreKitDownload {}

public class StoreKitManager : MonoBehaviour {
	public static event Action<List<StoreKitProduct>> productListReceivedEvent;
	public static event Action<string> productListRequestFailedEvent;
	public static event Action<StoreKitTransaction> productPurchaseAwaitingConfirmationEvent;
	public static event Action<StoreKitTransaction> purchaseSuccessfulEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<string> purchaseCancelledEvent;
	public static event Action<string> restoreTransactionsFailedEvent;
	public static event Action restoreTransactionsFinishedEvent;

	static StoreKitManager _instance;
	readonly List<Action> _pending = new List<Action>();

	/// <summary>Runs the answer on the next frame.</summary>
	internal static void Later(Action answer) {
		if(_instance == null) {
			GameObject go = new GameObject("StoreKitManager");
			DontDestroyOnLoad(go);
			_instance = go.AddComponent<StoreKitManager>();
		}
		_instance._pending.Add(answer);
	}

	public void Update() {
		Action[] due = _pending.ToArray();
		_pending.Clear();
		foreach(Action answer in due) answer();
	}

	internal static void ProductListReceived(List<StoreKitProduct> products) { if(productListReceivedEvent != null) productListReceivedEvent(products); }
	internal static void PurchaseFailed(string error) { if(purchaseFailedEvent != null) purchaseFailedEvent(error); }
	internal static void PurchaseSuccessful(StoreKitTransaction t) { if(purchaseSuccessfulEvent != null) purchaseSuccessfulEvent(t); }
	internal static void RestoreTransactionsFinished() { if(restoreTransactionsFinishedEvent != null) restoreTransactionsFinishedEvent(); }
}

public static class StoreKitBinding {
	public static bool canMakePayments() { return true; }

	/// <summary>Each SKU comes back as a product with a title and price made from its name.</summary>
	public static void requestProductData(string[] productIdentifiers) {
		Debug.Log("StoreKitBinding - requestProductData: " + string.Join(", ", productIdentifiers));
		List<StoreKitProduct> products = new List<StoreKitProduct>();
		foreach(string sku in productIdentifiers) {
			string title = System.Globalization.CultureInfo.InvariantCulture.TextInfo.ToTitleCase(sku.Replace('_', ' '));
			products.Add(new StoreKitProduct {
				productIdentifier = sku, title = title, description = title,
				formattedPrice = "$0.99"
			});
		}
		StoreKitManager.Later(() => StoreKitManager.ProductListReceived(products));
	}

	/// <summary>Never paid: the answer is always purchase failed.</summary>
	public static void purchaseProduct(string productIdentifier, int quantity) {
		Debug.Log("StoreKitBinding - purchaseProduct: " + productIdentifier + " x" + quantity);
		StoreKitManager.Later(() => StoreKitManager.PurchaseFailed("Payment not made: " + productIdentifier));
	}

	/// <summary>Finishes with nothing owned.</summary>
	public static void restoreCompletedTransactions() {
		Debug.Log("StoreKitBinding - restoreCompletedTransactions");
		StoreKitManager.Later(StoreKitManager.RestoreTransactionsFinished);
	}

	/// <summary>For tests only (the game and the start program never call it): a paid purchase, answered at once.</summary>
	public static void TestOnlyCompletePurchase(string productIdentifier) {
		StoreKitManager.PurchaseSuccessful(new StoreKitTransaction {
			productIdentifier = productIdentifier, quantity = 1,
			transactionIdentifier = "test-" + productIdentifier, transactionReceipt = "test-receipt-" + productIdentifier
		});
	}
}
