// Stand-in for the Android Native plugin's Google Play billing: no billing service, so every purchase answers unpaid unless a test pays it.
using System;
using System.Collections.Generic;

public class GooglePurchaseTemplate {
	public string SKU;
}

public class BillingResult {
	public const int OK = 0, ERROR = 6, ITEM_NOT_OWNED = 8;
	public int Response;
	public string Message;
	public GooglePurchaseTemplate Purchase;
	public BillingResult(int response, string message, GooglePurchaseTemplate purchase = null) { Response = response; Message = message; Purchase = purchase; }
	public bool IsSuccess { get { return Response == OK; } }
}

public class AndroidInventory {
	public List<GooglePurchaseTemplate> Purchases = new List<GooglePurchaseTemplate>();

	public bool IsProductPurchased(string sku) { return Purchases.Exists(p => p.SKU == sku); }

	// Test hook only: puts a product into the inventory as if it had been bought earlier.
	public void AddPurchaseForTest(string sku) { Purchases.Add(new GooglePurchaseTemplate { SKU = sku }); }
}

public class AndroidInAppPurchaseManager {
	public static event Action<BillingResult> ActionProductPurchased, ActionProductConsumed, ActionBillingSetupFinished, ActionRetrieveProducsFinished;
	public static AndroidInAppPurchaseManager Client = new AndroidInAppPurchaseManager();

	public AndroidInventory Inventory = new AndroidInventory();
	bool payNext;

	// Test hook only: clears the events and gives a fresh client with an empty inventory.
	public static void ResetForTest() {
		ActionProductPurchased = ActionProductConsumed = ActionBillingSetupFinished = ActionRetrieveProducsFinished = null;
		Client = new AndroidInAppPurchaseManager();
	}

	// Test hook only: the next Purchase is paid, puts the product into the inventory and answers success.
	public void PayNextPurchaseForTest() { payNext = true; }

	public void Connect() {
		if (ActionBillingSetupFinished != null) ActionBillingSetupFinished(new BillingResult(BillingResult.OK, "Billing set up (stand-in, empty inventory)"));
	}

	public void RetrieveProducDetails() {
		if (ActionRetrieveProducsFinished != null) ActionRetrieveProducsFinished(new BillingResult(BillingResult.OK, "Product details retrieved"));
	}

	public void Purchase(string sku) {
		var purchase = new GooglePurchaseTemplate { SKU = sku };
		BillingResult result;
		if (payNext) {
			payNext = false;
			Inventory.Purchases.Add(purchase);
			result = new BillingResult(BillingResult.OK, "Purchased " + sku, purchase);
		} else {
			result = new BillingResult(BillingResult.ERROR, "No billing service: " + sku + " was not paid", purchase);
		}
		if (ActionProductPurchased != null) ActionProductPurchased(result);
	}

	public void Consume(string sku) {
		var purchase = Inventory.Purchases.Find(p => p.SKU == sku);
		BillingResult result;
		if (purchase != null) {
			Inventory.Purchases.Remove(purchase);
			result = new BillingResult(BillingResult.OK, "Consumed " + sku, purchase);
		} else {
			result = new BillingResult(BillingResult.ITEM_NOT_OWNED, "Not owned: " + sku, new GooglePurchaseTemplate { SKU = sku });
		}
		if (ActionProductConsumed != null) ActionProductConsumed(result);
	}
}
