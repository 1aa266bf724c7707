/*
 * Builds a row of clothing buttons from WearAsset each time the object is enabled, led by a back
 * button to the home category. Each button's badges come from the item's price, ownership and
 * unlock day in ShopState, and its toggle starts on when the item is already worn. Clicking a worn
 * item takes it off, a free or owned item is worn and may raise Fashion, and any other item opens
 * a buy dialog that spends coins, records and saves the purchase, then rebuilds the row.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using System;
using UnityEngine.Analytics;

public class WearShopItems : MonoBehaviour
{
    public TextAsset WearAsset;

    public GameObject ButtonPrefab;

    public GameObject BackButtonPrefab;

    public Sprite BackButtonIcon;

    public Color BackButtonColor;

    public CategorySelect CategorySelect;

    public FashionManager FashionManager;
    public SceneSwitcher SceneSwitcher;
    public Dialog dialog;

    public BooFirebaseManager FirebaseManager;

    /// <summary>
    /// The toggle of the worn item, or null; OnClick compares against it to tell a take-off click
    /// from a wear click.
    /// </summary>
    private Toggle selectedToggle;

    void OnEnable()
    {
        Refresh();
    }

    public void Refresh ()
    {
        // The search includes this object itself, which is skipped so only the old buttons are
        // destroyed.
        Transform[] children = transform.GetComponentsInChildren<Transform>(true);
        foreach (Transform child in children)
        {
            if (child.gameObject != this.gameObject)
            {
                Destroy(child.gameObject);
            }
        }

        WearItems wearItems = null;
        if (WearAsset != null)
        {
            wearItems = WearItems.Load(WearAsset);
        }

        GameObject backButton = GameObject.Instantiate<GameObject>(BackButtonPrefab);
        setupBackButton(backButton);

        if (wearItems != null)
        {
            foreach (WearItem wearItem in wearItems.items)
            {
                GameObject button = GameObject.Instantiate<GameObject>(ButtonPrefab);
                setupButton(wearItem, button);
            }

            RectTransform rt = GetComponent<RectTransform>();

            // Allows 139 per button, back button included, minus 20 per item: 5 items give 139 * 6
            // - 20 * 5 = 734. The width stays unchanged when WearAsset is missing.
            float width = 139 * (wearItems.items.Length + 1) - 20 * (wearItems.items.Length);
            rt.sizeDelta = new Vector2(width, rt.sizeDelta.y);
        }
    }

    private void setupBackButton(GameObject button)
    {
        button.transform.SetParent(transform, false);
        Image icon = button.transform.FindChild("Icon").GetComponent<Image>();
        icon.sprite = BackButtonIcon;
        icon.SetNativeSize();

        Image fill = button.transform.FindChild("Fill").GetComponent<Image>();
        fill.color = BackButtonColor;

        Button b = button.GetComponent<Button>();
        var colorBlock = b.colors;
        colorBlock.pressedColor = BackButtonColor;
        b.colors = colorBlock;

        b.onClick.AddListener(() => CategorySelect.SelectHome());
    }

    private void setupButton(WearItem wearItem, GameObject button)
    {
        button.transform.SetParent(transform, false);
        Image icon = button.transform.FindChild("Icon").GetComponent<Image>();
        icon.sprite = Resources.Load<Sprite>("Icons/" + wearItem.icon);
        // Items without a matching icon fall back to the testHat sprite.
        if (icon.sprite == null)
        {
            icon.sprite = Resources.Load<Sprite>("Icons/testHat");
        }

        OnClick onClick = button.GetComponent<OnClick>();

        Toggle toggle = button.GetComponent<Toggle>();
        // The button starts on when any worn slot holds an item of the same name, and then becomes
        // selectedToggle.
        foreach (WearItem slot in SerializableSingleton<GameState>.instance.CurrentWear.Values)
        {
            if (slot.name == wearItem.name)
            {
                toggle.isOn = true;
                selectedToggle = toggle;
                break;
            }
        }

        int gameTimeInDays = (int)SerializableSingleton<GameState>.instance.GameTime;
        Image badge = button.transform.FindChild("Badge").GetComponent<Image>();
        GameObject longBadge = button.transform.FindChild("LongBadge").gameObject;
        GameObject notSeen = button.transform.FindChild("NotSeen").gameObject;

        // Free or owned items show no badge, items locked by Boo's age in whole game days show the
        // short badge, and the rest show their price, plus NotSeen the first time they are listed.
        if (wearItem.price == 0 || SerializableSingleton<ShopState>.instance.WearItems.ContainsKey(wearItem.name))
        {
            badge.gameObject.SetActive(false);
            longBadge.SetActive(false);
        } else if (wearItem.unlockDay > gameTimeInDays  && !SerializableSingleton<ShopState>.instance.UnlockAllItems)
        {
            badge.gameObject.SetActive(true);
            longBadge.SetActive(false);
        } else {
            badge.gameObject.SetActive(false);
            longBadge.SetActive(true);
            longBadge.transform.FindChild("Text").GetComponent<Text>().text = wearItem.price.ToString();
            if (!SerializableSingleton<ShopState>.instance.SeenWearItems.Contains(wearItem.name))
            {
                notSeen.SetActive(true);
            }
        }

        onClick.onClick.AddListener(() => OnClick(toggle, wearItem));
        // Marking the item seen after that check means NotSeen appears only on the first build
        // listing it.
        SerializableSingleton<ShopState>.instance.SeenWearItems.Add(wearItem.name);
    }

    /// <summary>
    /// A second click on the worn item takes it off; otherwise only priced items not yet owned go
    /// to the buy dialog.
    /// </summary>
    public void OnClick (Toggle toggle, WearItem wearItem)
    {
        if (toggle == selectedToggle)
        {
            toggle.isOn = false;
            selectedToggle = null;
            FashionManager.UnWear(wearItem);
        } else
        {
            if (wearItem.price > 0 && !SerializableSingleton<ShopState>.instance.WearItems.ContainsKey(wearItem.name))
            {
                ShowBuyItemDialog(toggle, wearItem);
            } else
            {
                WearItem(toggle, wearItem);
            }
        }
    }

    private void WearItem(Toggle toggle, WearItem wearItem)
    {
        toggle.isOn = true;
        if (selectedToggle != null)
        {
            selectedToggle.isOn = false;
        }
        selectedToggle = toggle;

        double deltaFashion = wearItem.effect / 100d;

        // The first wear of an item grants its full effect; later wears grant a fifth, and only
        // after more than a day since the last grant, which restarts the day. An effect of 20
        // gives 0.2 first, then 0.04.
        if (SerializableSingleton<ShopState>.instance.WearItemLastEffect.ContainsKey(wearItem.name))
        {
            DateTime lastTime = SerializableSingleton<ShopState>.instance.WearItemLastEffect[wearItem.name];
            double days = (UnbiasedTime.UtcNow - lastTime).TotalDays;
            if (days > 1)
            {
                deltaFashion = deltaFashion / 5;

                SerializableSingleton<ShopState>.instance.WearItemLastEffect[wearItem.name] = UnbiasedTime.UtcNow;
                SerializableSingleton<GameState>.instance.Fashion += deltaFashion;
                FindObjectOfType<FloatingTextManager>().Spawn(deltaFashion, SerializableSingleton<GameState>.instance.Fashion);
            }
        }
        else
        {
            SerializableSingleton<ShopState>.instance.WearItemLastEffect[wearItem.name] = UnbiasedTime.UtcNow;
            SerializableSingleton<GameState>.instance.Fashion += deltaFashion;
            FindObjectOfType<FloatingTextManager>().Spawn(deltaFashion, SerializableSingleton<GameState>.instance.Fashion);
        }

        // The wear is reported and applied whether or not any Fashion was granted.
        var parameters = new Dictionary<string, object>
        {
            { "title", wearItem.name },
            { "category", wearItem.tag }
        };
        Analytics.CustomEvent("wear", parameters);

        FashionManager.Wear(wearItem);
    }

    private void ShowBuyItemDialog (Toggle toggle, WearItem wearItem)
    {
        int gameTimeInDays = (int)SerializableSingleton<GameState>.instance.GameTime;
        // Unlocked items get a Buy and Preview dialog; locked ones only offer to unlock through
        // the in-app scene.
        if (wearItem.unlockDay <= gameTimeInDays || SerializableSingleton<ShopState>.instance.UnlockAllItems)
        {
            UnityAction buyAction = delegate ()
            {
                // With too few coins the dialog stays open and the in-app scene is enabled;
                // otherwise the item is worn, then its ownership is recorded, saved and sent to
                // the server.
                if (SerializableSingleton<ShopState>.instance.Coins >= wearItem.price)
                {
                    SerializableSingleton<ShopState>.instance.Coins -= wearItem.price;
                    WearItem(toggle, wearItem);

                    SerializableSingleton<ShopState>.instance.WearItems[wearItem.name] = wearItem.tag;
                    SerializableSingleton<ShopState>.instance.Save();

                    AchievementHelper.NewFashionItemBought();

                    FirebaseManager.saveItemsToServer();

                    // Rebuilding the buttons removes the bought item's price badge.
                    Refresh();
                    dialog.Hide();
                }
                else
                {
                    SceneSwitcher.EnableInAppScene();
                }
            };

            UnityAction tryAction = delegate ()
            {
                // Preview neither charges coins nor records ownership.
                FashionManager.Preview(wearItem);
                dialog.Hide();
            };

            string content = "<b>Do you want to buy " + wearItem.name + "?</b>";

            // Above 200 dpi the price line uses size 30.
            int dialogFontSize = 20;
            if (Screen.dpi > 200)
            {
                dialogFontSize = (int)(dialogFontSize * 1.5f);
            }

            content += "\n<size=" + dialogFontSize + ">(" + wearItem.price + " coins, +" + wearItem.effect + "%)</size>";

            dialog.ShowDialog(content, "Buy", buyAction, "Preview", tryAction);
        }
        else
        {
            dialog.ShowDialog("Item is locked until Boo is " + wearItem.unlockDay + " days old.", "Unlock", delegate()
            {
                dialog.Hide();
                SceneSwitcher.EnableInAppScene();
            }, null, null);
        }
    }
}
