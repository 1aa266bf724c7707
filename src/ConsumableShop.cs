/*
 * Builds a horizontal row of shop buttons from a TextAsset item list and routes clicks through a
 * pay-or-use flow. Refresh clears the children, adds a back button and one button per
 * ConsumableItem, then widens its RectTransform to fit. An item button shows no badge when owned
 * or free, the Badge child while locked by game day, and otherwise the LongBadge with the price. A
 * click on an owned or free item goes straight to the subclass's OnClick; otherwise the shared
 * Dialog offers a purchase that takes coins from ShopState and calls onPurchaseComplete before
 * OnClick, or sends the player to the in-app scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public abstract class ConsumableShop : MonoBehaviour
{

	public TextAsset Configuration;
	public GameObject ButtonPrefab;

	public Sprite BackButtonIcon;
	public Color BackButtonColor;

	public CategorySelect CategorySelect;

	public SceneSwitcher SceneSwitcher;

	public Dialog dialog;

	/// <summary>
	/// Rebuilding on every enable keeps badges and prices in step with game time and with purchases
	/// made while the shop was hidden.
	/// </summary>
	void OnEnable() {
		Refresh ();
	}

	public void Refresh() {
		// The search includes inactive children and this object itself, hence the check below;
		// Destroy only takes effect at the end of the frame, so the old buttons linger until then.
		Transform[] transforms = GetComponentsInChildren<Transform>(true);
		foreach(Transform tr in transforms) {
			if (tr.gameObject != this.gameObject) {
				Destroy (tr.gameObject);
			}
		}

		// A null result still leaves the back button but skips the items and the resize.
		ConsumableItems items = ConsumableItems.Load(Configuration);

		GameObject back = Instantiate(ButtonPrefab);
		setupBackButton (back);

		if (items != null) {
			foreach (ConsumableItem item in items.items) {
				GameObject button = Instantiate(ButtonPrefab);
				setupButton (item, button);
			}

			RectTransform rt = GetComponent<RectTransform> ();
			// Each of the n+1 buttons counts 139 units, less 20 for each of the n items: with 3
			// items the width is 139*4 - 20*3 = 496.
			float newWidth = 139 * (items.items.Length + 1) - 20 * items.items.Length;
			rt.sizeDelta = new Vector2(newWidth, rt.sizeDelta.y) ;
		}
	}

	private void setupBackButton(GameObject button) {
		button.transform.SetParent (this.transform, false);

		Image img = button.transform.FindChild ("Icon").GetComponent<Image> ();
		img.sprite = BackButtonIcon;
		img.SetNativeSize ();

		Image fill = button.transform.FindChild ("Fill").GetComponent<Image> ();
		fill.color = BackButtonColor;

		// The back button shows neither badge.
		button.transform.FindChild ("Badge").gameObject.SetActive (false);
		button.transform.FindChild ("LongBadge").gameObject.SetActive (false);

		UnityEngine.UI.Button b = button.GetComponent<UnityEngine.UI.Button> ();
		// ColorBlock is a struct, so it is copied out, changed and assigned back for the pressed
		// tint to take effect.
		ColorBlock cb = b.colors;
		cb.pressedColor = BackButtonColor;
		b.colors = cb;
		b.onClick.AddListener (() => {  CategorySelect.SelectHome (); });
	}

	private void setupButton(ConsumableItem item, GameObject button) {
		button.transform.SetParent (this.transform, false);

		Image img = button.transform.FindChild ("Icon").GetComponent<Image> ();
		img.sprite = Resources.Load<Sprite> ("Icons/" + item.icon);

		// Game time is truncated to whole days before comparing with unlockDay, so 4.9 counts as
		// day 4.
		int gameDaysOld = (int)GameState.instance.GameTime;

		Image badgeImg = button.transform.FindChild ("Badge").GetComponent<Image> ();
		GameObject badgeObj = button.transform.FindChild ("LongBadge").gameObject;
		// Owned or free hides both badges; otherwise a future unlockDay shows Badge unless
		// ShopState unlocks everything; otherwise LongBadge shows the price.
		if (isPurchased (item) || item.price == 0) {
			badgeImg.gameObject.SetActive (false);
			badgeObj.SetActive(false);
		} else if (item.unlockDay > gameDaysOld && !ShopState.instance.UnlockAllItems) {
			badgeImg.gameObject.SetActive (true);
			badgeObj.SetActive(false);
		} else {
			badgeImg.gameObject.SetActive (false);
			badgeObj.SetActive(true);
			badgeObj.transform.FindChild ("Text").GetComponent<Text> ().text = item.price.ToString ();
		}

		UnityEngine.UI.Button b = button.GetComponent<UnityEngine.UI.Button> ();
		// The lambda captures item, so each button keeps its own entry.
		b.onClick.AddListener (() => {  _OnClick(item); });
	}

	/// <summary>
	/// By default nothing counts as owned, so a shop that doesn't override this asks for payment on
	/// every click of a priced item.
	/// </summary>
	public virtual bool isPurchased(ConsumableItem item) {
		return false;
	}

	public virtual void onPurchaseComplete(ConsumableItem item) {
		
	}

	public abstract string ShopText(ConsumableItem item);
	public abstract void OnClick(ConsumableItem item);

	private void _OnClick(ConsumableItem item) {

		if (isPurchased (item) || item.price == 0) {
			OnClick (item);
		} 
		else {
			int gameDaysOld = (int)GameState.instance.GameTime;
			// Same unlock test as the badge choice in setupButton.
			if (gameDaysOld >= item.unlockDay || ShopState.instance.UnlockAllItems) {
				string text = "<b>" + ShopText (item) + "</b>" ;
				int size = 20;
				// Above 200 dpi the price line grows from size 20 to 30.
				if (Screen.dpi > 200.0f) {
					size = (int)(size * 1.5f);
				}

				// Unity UI rich-text tags; with price 50 and effect 10 the second line reads (50
				// coins, +10%).
				text += "\n<size="+size+">("+item.price+" coins, +"+item.effect+"%)</size>";

				UnityAction onClick = () => {
					// Coins are checked only when Buy is pressed; too few coins leaves the dialog
					// open and opens the in-app scene.
					if (ShopState.instance.Coins >= item.price) {
						ShopState.instance.Coins -= item.price;
						// onPurchaseComplete runs before OnClick, so a subclass records the
						// purchase before the item is used.
						onPurchaseComplete(item);
						OnClick (item);
						dialog.Hide();
					} else {
						SceneSwitcher.EnableInAppScene ();
					}
				} ;

				// A null second button gives Dialog's single-button layout.
				dialog.ShowDialog (text, "Buy", onClick, null , null);
			} else {
				dialog.ShowDialog (
					"Item is locked until Boo is " + item.unlockDay + " days old.", 
					"Unlock", 
					() => {
						dialog.Hide();
						SceneSwitcher.EnableInAppScene();
					}, 
					null , 
					null );
			}
		}
	}
}
