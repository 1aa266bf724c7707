using UnityEngine;

// The in-app shop screen; SceneSwitcher sets ShopMode before showing it.
public class InAppScene : MonoBehaviour {
	public enum Mode { AllItems, SpecialOffer, RestorePurchase }

	public static int ShopMode = (int)Mode.AllItems;

	public GameObject AllItemsPanel;
	public GameObject SpecialOfferPanel;
	public GameObject RestorePanel;

	void OnEnable() {
		AllItemsPanel.SetActive(ShopMode == (int)Mode.AllItems);
		SpecialOfferPanel.SetActive(ShopMode == (int)Mode.SpecialOffer);
		RestorePanel.SetActive(ShopMode == (int)Mode.RestorePurchase);
	}

	// The product buttons pass InAppManager's ProductId constants.
	public void Buy(string productId) {
		AndroidInAppPurchaseManager.Client.Purchase(productId);
	}

	// Asks billing for the inventory again; InAppManager's check grants Unlock All when it was bought.
	public void Restore() {
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += InAppManager.OnRetrieveProductsFinished;
		AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
	}
}
