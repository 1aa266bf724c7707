/*
 * Shows a dialog that lists travel destinations read from a TextAsset and handles choosing one.
 * Load clears the list, adds one row per item stacked 62 units apart, and resets scrolling.
 * setupItem sets each row's price text and Image child from ownership, price, unlock day and
 * UnlockAllItems. Clicking a row hides the list and then selects the item directly, offers to buy
 * it, or explains that it is locked. A purchase deducts coins, records the item in ShopState and
 * saves before travelShopManager.Select runs, while too few coins or a lock opens the in-app
 * scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Analytics;

public class TravelShop2 : MonoBehaviour
{

    public GameObject Dialog;
	public GameObject List;
	public GameObject ItemPrefab;
	public GameObject Blur;
	public Dialog dialog;
	public TravelShopManager travelShopManager;
	public SceneSwitcher SceneSwitcher;
	// Use this for initialization
	void Start ()
	{
		Dialog.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
	{		
	}

	public void Load(TextAsset asset)
	{
		Dialog.SetActive(true);
		Blur.SetActive(true);
		
		// The result includes List's own Transform and any inactive children, so List itself is
		// skipped. Destroy takes effect at the end of the frame, so the old rows still exist while
		// the new ones are added.
		var tr = List.GetComponentsInChildren<Transform>(true);
		foreach (var t in tr)
		{
			if(t.gameObject != List.gameObject)
				Destroy(t.gameObject);
		}
		var items = TravelItems.Load(asset);
		for (int i = 0; i < items.items.Length; i++)
		{
			var go = Instantiate(ItemPrefab);
			go.transform.SetParent(List.transform, false);
			var t = go.GetComponent<RectTransform>();
			// Row i sits at y = -62i + 4, so the third row (i = 2) is at -120. The content height
			// is 62 per row so the scroll view covers every row.
			t.anchoredPosition = new Vector2(0, -i*62+4);
			setupItem(go, items.items[i]);
		}
		var listRect = List.GetComponent<RectTransform>();
		listRect.anchoredPosition = new Vector2();
		// Zeroing the position and velocity stops any leftover scroll momentum and shows the top
		// of the new list.
		List.transform.parent.GetComponent<ScrollRect>().velocity = new Vector2();
		listRect.sizeDelta = new Vector2(listRect.sizeDelta.x, items.items.Length * 62);
	}

	public void Hide()
	{
		Blur.SetActive(false);
		Dialog.SetActive(false);
	}
	
	private void setupItem(GameObject gameObject, TravelItem travelItem)
	{
		var image = gameObject.transform.Find("Image").gameObject;
		var text = gameObject.transform.Find("Text").GetComponentInChildren<Text>();
		var pricetext = gameObject.transform.Find("Price").GetComponent<Text>();
		var button = gameObject.GetComponent<Button>();
		int days = (int)SerializableSingleton<GameState>.instance.GameTime;
		// Owned or free items show "--" with the Image hidden. Unowned items past their unlock day
		// show their price with it hidden, and earlier ones show the price with it visible unless
		// UnlockAllItems is set.
		if (isPurchased(travelItem) || travelItem.price == 0)
		{
			image.SetActive(false);
			pricetext.text = "--";
		}
		else if (travelItem.unlockDay > days && !SerializableSingleton<ShopState>.instance.UnlockAllItems)
		{
			image.SetActive(true);
			pricetext.text = travelItem.price + "";
		}
		else
		{
			image.SetActive(false);
			pricetext.text = travelItem.price + "";
		}
		text.text = travelItem.GetShort();
		// Rows are freshly instantiated on each Load, so each row gets this listener once.
		button.onClick.AddListener(() => {Hide();  _OnClick(travelItem); });
	}

    private bool isPurchased(TravelItem item)
    {
        return SerializableSingleton<ShopState>.instance.TravelItems.ContainsKey(item.name);
    }

    private void _OnClick(TravelItem item)
	{
        if (isPurchased(item) || item.price == 0)
        {
            OnClick(item);
        }
		else
		{
			// GameTime is truncated to whole days, so an item with unlockDay 3 becomes available
			// once GameTime reaches 3.0.
			var days = (int)SerializableSingleton<GameState>.instance.GameTime;
			if (days >= item.unlockDay || SerializableSingleton<ShopState>.instance.UnlockAllItems )
			{
				var text = "<b>" + ShopText(item) + "</b>";
				var size = 20;
				// Above 200 dpi the detail line's size rises from 20 to 30.
				if (Screen.dpi > 200) size = (int) (size*1.5f);
				text += "\n<size=" +size+ ">(" + item.price + " coins, +" + item.effect + "%)</size>";

				UnityAction f = () =>
				{
					// The balance is checked when Buy is pressed, not when the dialog opens.
					if (SerializableSingleton<ShopState>.instance.Coins >= item.price)
					{
						SerializableSingleton<ShopState>.instance.Coins -= item.price;
						onPurchaseComplete(item);

						OnClick(item);
						dialog.Hide();
					}
					else
					{
						SceneSwitcher.EnableInAppScene();
					}
				};
				dialog.ShowDialog(text, "Buy", f, null,null);
			}
			else
			{
				dialog.ShowDialog("Item is locked until Boo is " + item.unlockDay + " days old.",
					"Unlock", () =>
					{
						dialog.Hide();
						SceneSwitcher.EnableInAppScene();
					}, null, null);
			}
		}
	}
    
	/// <summary>
	/// Entries are keyed by name, the same key isPurchased checks, so an existing entry with that
	/// name is overwritten.
	/// </summary>
	public void onPurchaseComplete(TravelItem item)
	{
		SerializableSingleton<ShopState>.instance.TravelItems[item.name] = item;
		SerializableSingleton<ShopState>.instance.Save();
        Analytics.CustomEvent("buy", new Dictionary<string, object>
        {
            {"title", item.name},
            {"category", "travel"},
            {"price", item.price},
        });
    }

	public void OnClick(TravelItem item)
	{
		travelShopManager.Select(item);
	}

	public string ShopText(TravelItem item)
	{
		return "Travel to " + item.name + "?";
	}
}
