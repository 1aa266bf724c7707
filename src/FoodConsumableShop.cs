/*
 * Food shop where each item is bought once, remembered by name in ShopState.FoodItems, and handed
 * to FoodDrag on use.
 */
using UnityEngine;
using System.Collections.Generic;

public class FoodConsumableShop : ConsumableShop {
	public FoodDrag FoodDrag;

	public override void OnClick(ConsumableItem item) {
		FoodDrag.Serve (item, this);
	}

	public override string ShopText(ConsumableItem item) {
		return "Feed with " + item.name + "?";
	}

	public override bool isPurchased(ConsumableItem item) {
		return ShopState.instance.FoodItems.ContainsKey (item.name);
	}

	public override void onPurchaseComplete(ConsumableItem item) {
		AchievementHelper.FoodBought (item);

		// Owned items skip the buy path through isPurchased, so each name is added once; Refresh
		// then rebuilds the buttons so this item's price badge disappears.
		ShopState.instance.FoodItems.Add (item.name, item);
		Refresh ();

		var parameters = new Dictionary<string, object> {
			{ "title", item.name },
			{ "category", "food" },
			{ "price", item.price }
		};

		UnityEngine.Analytics.Analytics.CustomEvent ("buy", parameters);
	}
}
