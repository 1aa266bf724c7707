/*
 * Turns store purchases into in-game coins and the unlock-all flag in ShopState. On Android, Start
 * wires the static billing callbacks and connects. After a successful connection, product details
 * are fetched and an unlock the player already owns is granted. Coin packs are consumed first and
 * credited only when the consume callback arrives, while the unlock is granted on purchase and
 * never consumed. The iOS handlers credit the same amounts from a StoreKit transaction result, and
 * every grant saves ShopState.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class InAppManager : MonoBehaviour {

	public const string ProductId2000 = "2000";
	public const string ProductId4800 = "4800";
	public const string ProductId15000 = "15000";
	public const string ProductIdUnlockAllItems = "unlock_all_items";
	public const string ProductIdSpecialOffer = "special_offer";

	#region Android
	
	private static Dictionary<string, int> purchaseCounts;
	private static Dictionary<string, int> consumeCounts;
	// Use this for initialization
	void Start () 
	{
		// The handlers are static and outlive a reloaded Main scene; taken off first so they run once.
		AndroidInAppPurchaseManager.ActionProductPurchased -= OnProductPurchased;
		AndroidInAppPurchaseManager.ActionProductConsumed -= OnProductConsumed;
		AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
		AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
		// Not removed beforehand; OnBillingConnected unsubscribes itself on its first call, so it
		// runs once per subscription.
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
		AndroidInAppPurchaseManager.Client.Connect();
	} 
	
	private static void OnBillingConnected(BillingResult result) 
	{
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
		
		if (result.IsSuccess) {
			
			
			Debug.Log("OnBillingConnected");
			
			// Subscribed only after a successful connection and removed in its own handler, so
			// product details are handled once per fetch.
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinished;
			AndroidInAppPurchaseManager.Client.RetrieveProducDetails (); 
						
		} else {
			Debug.Log ("OnBillingConnected failed: " + result.Message);
		}
		
	}
	
	public static void OnRetrieveProductsFinished(BillingResult result) 
	{
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinished;
		
		if (result.IsSuccess) {		
			
			Debug.Log ("Billing init complete inventory contains: " + AndroidInAppPurchaseManager.Client.Inventory.Purchases.Count + " products");
			// Restores an owned unlock from the inventory. The flag check keeps the 24000-coin
			// bonus to one grant across this path, the purchase path and iOS.
			if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(ProductIdUnlockAllItems) && !SerializableSingleton<ShopState>.instance.UnlockAllItems) {
				SerializableSingleton<ShopState>.instance.UnlockAllItems = true;
				SerializableSingleton<ShopState>.instance.Coins += 24000;
				SerializableSingleton<ShopState>.instance.Save();
			}
			
		} else {
			Debug.Log (result.Response.ToString() + " " + result.Message);
		}
	}
	
	
	private static void OnProductPurchased(BillingResult result) 
	{
		
		if (result.IsSuccess) {
			OnProcessingPurchasedProduct(result.Purchase);
		} else {
			
			Debug.Log(result.Response.ToString() + " " + result.Message);
		}
		
		
		Debug.Log (result.Response.ToString() + " " + result.Message);
	}
	
	
	
	private static void OnProductConsumed(BillingResult result) 
	{
		if (result.IsSuccess) {
			OnProcessingConsumeProduct(result.Purchase);
		} else {
			Debug.Log(result.Response.ToString() + " " + result.Message);
		}
		
		Debug.Log (result.Response.ToString() + " " + result.Message);
	}
	
	
	private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
		switch (purchase.SKU) {
		case ProductIdUnlockAllItems:
			if (!SerializableSingleton<ShopState>.instance.UnlockAllItems) {
				SerializableSingleton<ShopState>.instance.UnlockAllItems = true;
				SerializableSingleton<ShopState>.instance.Coins += 24000;
				SerializableSingleton<ShopState>.instance.Save();
			}
			break;

		default:
			// Every other SKU is consumed here, and its coins are added only in
			// OnProcessingConsumeProduct once the store confirms.
			AndroidInAppPurchaseManager.Client.Consume(purchase.SKU);
			break;
		}
	}
	
	/// <summary>
	/// Credits coins by SKU: 2000, 4800 and 15000 for the packs and 10000 for the special offer. An
	/// unknown SKU adds nothing but is still saved and reported to analytics.
	/// </summary>
	private static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {
		switch (purchase.SKU) {
		case ProductId2000:
			SerializableSingleton<ShopState>.instance.Coins += 2000;
			break;
		case ProductId4800:
			SerializableSingleton<ShopState>.instance.Coins += 4800;
			break;
		case ProductId15000:
			SerializableSingleton<ShopState>.instance.Coins += 15000;
			break;
		case ProductIdSpecialOffer:
			SerializableSingleton<ShopState>.instance.Coins += 10000;
			break;
		default:
			break;
		}
		SerializableSingleton<ShopState>.instance.Save();	
		
		// Logged with amount 0 and "Android" in the currency argument, so no price is recorded.
		UnityEngine.Analytics.Analytics.Transaction(purchase.SKU, 0, "Android");
	}

	#endregion
	
	#region IOS
	/// <summary>
	/// Detaches itself after the first StoreKit init result and only logs the outcome.
	/// </summary>
	void OnStoreKitInitComplete (SA.Common.Models.Result result)
	{
		IOSInAppPurchaseManager.OnStoreKitInitComplete -= OnStoreKitInitComplete;
		
		if (result.IsSucceeded)
		{
			Debug.Log("OnStoreKitInitComplete, Available products count: " + IOSInAppPurchaseManager.Instance.Products.Count);
		} else {
			Debug.Log("StoreKit Init Failed.  Error code: " + result.Error.Code + "\n" + "Error description:" + result.Error.Message);
		}
	}
	
	void OnTransactionComplete(IOSStoreKitResult response) {
		
		// Restored transactions take the same branches as fresh purchases; the unlock branch is
		// guarded by the flag, so restoring it again adds no second bonus.
		if (response.State == InAppPurchaseState.Purchased || response.State == InAppPurchaseState.Restored) {
			if (response.ProductIdentifier == ProductId2000) {
				SerializableSingleton<ShopState>.instance.Coins += 2000;
			} else if (response.ProductIdentifier == ProductId4800) {
				SerializableSingleton<ShopState>.instance.Coins += 4800;
			} else if (response.ProductIdentifier == ProductId15000) {
				SerializableSingleton<ShopState>.instance.Coins += 15000;
			} else if (response.ProductIdentifier == ProductIdSpecialOffer) {
				SerializableSingleton<ShopState>.instance.Coins += 10000;
			} else if (response.ProductIdentifier == ProductIdUnlockAllItems && !SerializableSingleton<ShopState>.instance.UnlockAllItems) {
				SerializableSingleton<ShopState>.instance.UnlockAllItems = true;
				SerializableSingleton<ShopState>.instance.Coins += 24000;
			}
			
			SerializableSingleton<ShopState>.instance.Save();
			
			
		}
		
		// Only fresh purchases reach analytics, priced from the product looked up by its
		// identifier.
		if (response.State == InAppPurchaseState.Purchased) {
			IOSProductTemplate product = IOSInAppPurchaseManager.Instance.GetProductById(response.ProductIdentifier);
			UnityEngine.Analytics.Analytics.Transaction(response.ProductIdentifier, (decimal)product.Price, product.CurrencyCode, response.Receipt, null);
		}
	}
	
	#endregion

}
