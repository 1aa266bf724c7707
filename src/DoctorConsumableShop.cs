/*
 * Doctor shop that raises GameState health by a medicine's effect after a curtain animation. A
 * purchase only sends an analytics event, and since isPurchased is not overridden, a priced item
 * is paid for on every use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DoctorConsumableShop : ConsumableShop {
	public DoctorScene doctorScene;

	public override void OnClick(ConsumableItem item) {
		doctorScene.ShowCurtain ();

		// Keyed by name, so another use of the same item overwrites the entry.
		ShopState.instance.DoctorItems [item.name] = item;

		StartCoroutine (WaitForIt(item));
	}

	IEnumerator WaitForIt(ConsumableItem item) {
		yield return new WaitForSeconds (1.5f);

		// effect is a percent: 40 adds 0.4, or 0.2 when a disease is set and differs from the
		// item's.
		double add = item.effect / 100.0;

		if (GameState.instance.Disease != null && !GameState.instance.Disease.Equals(item.disease)) {
			add = add/2.0;
		}

		GameState.instance.Health = GameState.instance.Health + add;

		// Reaching half health cures the current illness.
		if (GameState.instance.Health >= 0.5d) {
			GameState.instance.Disease = null;
			GameState.instance.Treatment = null;
		}

		yield return new WaitForSeconds (1.2f);

		GameObject.FindObjectOfType<FloatingTextManager> ().Spawn(add, GameState.instance.Health);

		AchievementHelper.DoctorUsed ();
	}

	public override string ShopText(ConsumableItem item) {
		return "Heal with " + item.name + "?";
	}

	public override void onPurchaseComplete(ConsumableItem item) {
		var parameters = new Dictionary<string, object> {
			{ "title", item.name },
			{ "category", "doctor" },
			{ "price", item.price }
		};

		UnityEngine.Analytics.Analytics.CustomEvent ("buy", parameters);
	}
}
