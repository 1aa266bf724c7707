/*
 * Drives a draggable food icon. Serve shows it with an item's sprite, and the player drags it by
 * the pointer. A release within 60 units of Target feeds the item: GameState.Food rises by the
 * item's effect and the item leaves the shop stock. Any other release, or a refused repeat of the
 * last food, sets a flag that Update uses to slide the icon back to where it sat at Awake.
 */
using UnityEngine;

[RequireComponent(typeof(UnityEngine.UI.Image))]
public class FoodDrag : MonoBehaviour, UnityEngine.EventSystems.IBeginDragHandler, UnityEngine.EventSystems.IDragHandler, UnityEngine.EventSystems.IEndDragHandler {

	private Vector3 mStartPosition;
	private bool mShouldReturn;
	public Transform Target;
	private ConsumableItem mItem;
	private FoodConsumableShop mShop;
	public Animator Animator;

	void Awake() {
		// Captured once, so every slide back and every reset return here.
		mStartPosition = transform.position;
	}

	void Update() {
		if (mShouldReturn) {
			Vector3 d = mStartPosition - transform.position;

			if (d.sqrMagnitude > .1f) {
                Vector3 n = d.normalized;

                // Moves 1000 units per second of unscaled time, so it still animates when
                // timeScale is zero.
                Vector3 p = transform.position + n * Time.unscaledDeltaTime * 1000; 

				// Snaps home when a step would overshoot. At 5 units away with a 16.7-unit step
				// (60 fps), the new point is 11.7 away, not closer, so ResetPosition runs.
				if ((mStartPosition - p).sqrMagnitude >= d.sqrMagnitude) {
					ResetPosition();
				} else {
					transform.position = p;
				}

			} else {
				ResetPosition();
			}
		}
	}

    public void OnBeginDrag(UnityEngine.EventSystems.PointerEventData eventData) {
		setPositionFromPointer();
		mShouldReturn = false;
	}

	public void OnDrag(UnityEngine.EventSystems.PointerEventData eventData) {
		setPositionFromPointer();
	}

    public void OnEndDrag(UnityEngine.EventSystems.PointerEventData eventData) {
		// Set before the target check so that a miss or a refusal slides back; eating clears it
		// through Reset.
		mShouldReturn = true;

		if ( (Target.position - transform.position).magnitude <= 60) {

			// The same food name as last time is refused, and the icon returns.
			if (mItem.name == SerializableSingleton<ShopState>.instance.LastFood) {
                Animator.SetTrigger("wont eat trigger");
                return;
			}

			SerializableSingleton<ShopState>.instance.LastFood = mItem.name;

			Animator.SetTrigger("eat trigger");

			// effect is a percentage, so 15 adds 0.15, and the Food setter clamps the total to
			// [0,1].
			double eff = mItem.effect / 100d;
			SerializableSingleton<GameState>.instance.Food += eff;

			
			
			FindObjectOfType<FloatingTextManager>().Spawn(eff, SerializableSingleton<GameState>.instance.Food);

			SerializableSingleton<ShopState>.instance.FoodItems.Remove(mItem.name);

			AchievementHelper.FoodEaten(mItem);

			Reset();


			if (mShop != null && mShop.isActiveAndEnabled) mShop.Refresh();
		}
	}

	void ResetPosition() {
		mShouldReturn = false;
		transform.position = mStartPosition;
	}

	void Reset() {
		gameObject.SetActive(false);
		ResetPosition();
	}

	/// <summary>
	/// Must run before any drop, since OnEndDrag reads mItem.
	/// </summary>
	public void Serve(ConsumableItem item, FoodConsumableShop shop) {
		mItem = item;
		mShop = shop;
		GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("Icons/"+item.icon);
		gameObject.SetActive(true);
		ResetPosition();
	}

	void setPositionFromPointer() {
        transform.position = Input.mousePosition + Vector3.up * 50; 
	}
}
