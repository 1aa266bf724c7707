/*
 * Runs the travel screen: Select compares the summed temperature of Boo's current wear with the
 * destination and either warns first or travels at once. A trip adds the destination's effect to
 * GameState.Travel, slides the menu panels away under a fading blur, fades in a trail of paws,
 * then swaps in the destination panels, background and Boo pose. GoHome rolls the outcome before
 * ShowShop restores the starting layout. Each later step reads the travelItem and wrongTemperature
 * fields that Select sets.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class TravelShopManager : MonoBehaviour
{
    /// <summary>
    /// The first pair of panels holds the shop layout and the second pair the destination layout;
    /// Start finds all four by child name and hides the second pair.
    /// </summary>
    private RectTransform topPanel;
    private RectTransform topPanel2;
    private RectTransform bottomPanel;
    private RectTransform bottomPanel2;

    /// <summary>
    /// Paw images in child order, which is the order they fade in during startPawAnim.
    /// </summary>
    private Image[] pawArray;

    private TravelItem travelItem;

    private AudioSource pawsAudio;

    /// <summary>
    /// Set by Select; it halves the travel gain, picks Boo's bad-travel animation, goes into
    /// analytics and chooses between illness and hunger in GoHome.
    /// </summary>
    private bool wrongTemperature;

    public Image Background;

    public RawImage Blur;

    public GameObject Paws;

    public GameObject Boo;

    public GameObject InfoDialog;

    public Text InfoDialogText;

    public GameObject InfoDialogButton;

    /// <summary>
    /// Boo's poses, paired by index with Rotations; entry 0 is the shop pose and a destination's
    /// position selects one.
    /// </summary>
    private Vector3[] Positions = new Vector3[]
    {
        new Vector3(0, -0.68f, 0),
        new Vector3(0, -0.84f, 0),
        new Vector3(0, -0.93f, 0)
    };

    public Text WeatherDialogText;

    public GameObject WeatherDialog;

    public Text HealthDialogText;

    public GameObject HealthDialog;

    private Vector3[] Rotations = new Vector3[]
    {
        new Vector3(2.96f, 180f, 0f),
        new Vector3(2.96f, 180f, 0f),
        new Vector3(356.21f, 180f, 0f)
    };

    public Animator BooAnimator;

    public TextAsset[] MedicalConfiguration;

    private void Start()
    {
        pawsAudio = GetComponent<AudioSource>();
        topPanel = transform.Find("Top panel").GetComponent<RectTransform>();
        bottomPanel = transform.Find("Bottom panel").GetComponent<RectTransform>();
        bottomPanel2 = transform.Find("Bottom panel 2").GetComponent<RectTransform>();
        bottomPanel2.gameObject.SetActive(false);
        topPanel2 = transform.Find("Top panel 2").GetComponent<RectTransform>();
        topPanel2.gameObject.SetActive(false);

        InfoDialog.SetActive(false);

        WeatherDialog.SetActive(false);

        HealthDialog.SetActive(false);

        Blur.gameObject.SetActive(false);

        Paws.SetActive(false);
        int childCount = Paws.transform.childCount;
        pawArray = new Image[childCount];
        for (int i = 0; i < childCount; i++)
        {
            Image paw = Paws.transform.GetChild(i).GetComponent<Image>();
            pawArray[i] = paw;
        }

        Boo.transform.position = Positions[0];
        Boo.transform.eulerAngles = Rotations[0];
    }

    private void Update()
    {

    }

    public void Select(TravelItem item)
    {
        travelItem = item;
        // The worn slots' temperatures are summed and compared with the destination; slots of 1
        // and 2 against a destination of 1 give diff 2, too warm, while a diff of exactly 1 or -1
        // still counts as fine.
        int wearTemperature = 0;
        foreach (WearItem wearSlot in SerializableSingleton<GameState>.instance.CurrentWear.Values)
        {
            wearTemperature += wearSlot.temperature;
        }

        int diff = wearTemperature - item.temperature;
        if(diff > 1)
        {
            wrongTemperature = true;
            // The trip waits here until HideWeatherAndGoToDestination continues it, with
            // wrongTemperature left true.
            ShowWeatherDialog("Warning! Destination is quite warm, BOO might get overheated");
        } else if (diff < -1)
        {
            wrongTemperature = true;
            ShowWeatherDialog("Warning! Destination is quite cold, BOO might get ill.");
        } else
        {
            wrongTemperature = false;
            goToDestination();
        }
    }

    public void HideWeatherAndGoToDestination()
    {
        HideWeatherDialog();
        goToDestination();
    }

    private void goToDestination()
    {
        AchievementHelper.LocationVisited(travelItem);
        // For an effect of 30 the gain is 0.3, or 0.15 when the temperature was wrong.
        double deltaTravel = travelItem.effect / 100d;
        if (wrongTemperature)
        {
            deltaTravel = deltaTravel / 2;
        }
        SerializableSingleton<GameState>.instance.Travel += deltaTravel;
        FindObjectOfType<FloatingTextManager>().Spawn(deltaTravel, SerializableSingleton<GameState>.instance.Travel);

        TopMenuAnim.mShow = false;

        Blur.gameObject.SetActive(true);
        Blur.canvasRenderer.SetAlpha(0f);

        // The info button appears only for destinations with an info name, since ShowInfoDialog
        // loads its text by that name.
        if (travelItem.info == null || travelItem.info.Length == 0)
        {
            InfoDialogButton.SetActive(false);
        } else
        {
            InfoDialogButton.SetActive(true);
        }

        // As the value rises from 0 to 1, both panels move by the top panel's height, one up and
        // one down, while the blur fades in; the paws start only after this slide finishes.
        float panelHeight = topPanel.sizeDelta.y;

        AnimHelper.Instance.Anim(0, 1, 0.25f, 0, Mathfx.Coserp, delegate (Anim anim, float value)
        {
            topPanel.anchoredPosition = new Vector2(0, (value) * panelHeight);
            bottomPanel.anchoredPosition = new Vector2(0, (-value) * panelHeight);
            Blur.canvasRenderer.SetAlpha(value);
        }, delegate (Anim anim)
        {
            startPawAnim();
        });
    }

    private void startPawAnim()
    {
        BooAnimator.SetBool("bad travel", wrongTemperature);
        pawsAudio.Play();
        Paws.SetActive(true);
        // Each paw starts transparent and its 0.5 s fade is staggered by i * 0.5 s; only the last
        // paw's fade carries the callback that moves on to showDestination.
        for (int i = 0; i < pawArray.Length; i++)
        {
            Image paw = pawArray[i];
            paw.canvasRenderer.SetAlpha(0f);
            Anim.OnFinish onFinish = null;
            if (i == pawArray.Length - 1)
            {
                onFinish = delegate (Anim anim)
                {
                    showDestination();
                };
            }
            AnimHelper.Instance.Anim(0, 1, 0.5f, i * 0.5f, null,
                delegate (Anim anim, float value)
                {
                    paw.canvasRenderer.SetAlpha(value);
                }, onFinish);
        }
    }

    private void showDestination()
    {
        // The shop panels, paws and blur give way to the destination panels and the background
        // loaded from the item's data name.
        topPanel.gameObject.SetActive(false);
        topPanel2.gameObject.SetActive(true);
        bottomPanel.gameObject.SetActive(false);
        bottomPanel2.gameObject.SetActive(true);

        Paws.SetActive(false);
        Blur.gameObject.SetActive(false);

        Background.sprite = Jpg2Sprite.LoadImage("Travel/" + travelItem.data);

        float topPanelHeight = topPanel2.sizeDelta.y;
        float bottomPanelHeight = bottomPanel2.sizeDelta.y;

        // As the value falls from 1 to 0 the destination panels slide in from one panel height off
        // screen, mirroring the earlier slide.
        AnimHelper.Instance.Anim(1, 0, 0.25f, 0, Mathfx.Coserp, delegate (Anim anim, float value)
        {
            topPanel2.anchoredPosition = new Vector2(0, (value) * topPanelHeight);
            bottomPanel2.anchoredPosition = new Vector2(0, (-value) * bottomPanelHeight);
        }, null);

        Boo.transform.position = Positions[travelItem.position];
        Boo.transform.eulerAngles = Rotations[travelItem.position];

        var parameters = new Dictionary<string, object>
        {
            { "title", travelItem.name },
            { "wrong temperature", wrongTemperature }
        };
        Analytics.CustomEvent("travel", parameters);
    }

    /// <summary>
    /// A wrong-temperature trip always costs 0.2 Health and assigns a disease only when Boo has
    /// none; otherwise one roll in five costs 0.1 Food, and only a trip with neither outcome goes
    /// straight to the shop.
    /// </summary>
    public void GoHome()
    {
        if (wrongTemperature)
        {
            if (SerializableSingleton<GameState>.instance.Disease == null)
            {
                int gameTimeInDays = (int)SerializableSingleton<GameState>.instance.GameTime;

                // The inner loop redraws until an item has a disease; the outer loop repeats that
                // until the item is also unlocked by Boo's age in whole game days, unless all
                // items are unlocked.
                TextAsset configuration = MedicalConfiguration[UnityEngine.Random.Range(0, MedicalConfiguration.Length)];
                ConsumableItem[] consumableItems = ConsumableItems.Load(configuration).items;
                ConsumableItem consumableItem = null;
                do
                {
                    do
                    {
                        consumableItem = consumableItems[UnityEngine.Random.Range(0, consumableItems.Length)];
                    } while (consumableItem.disease == null);
                } while (consumableItem.unlockDay > gameTimeInDays && !SerializableSingleton<ShopState>.instance.UnlockAllItems);

                // The item's name becomes the treatment, so the cure is the consumable carrying
                // this disease.
                SerializableSingleton<GameState>.instance.Disease = consumableItem.disease;
                SerializableSingleton<GameState>.instance.Treatment = consumableItem.name;
            }
            ShowHealthDialog("Boo got ill, please visit the Doc");
            SerializableSingleton<GameState>.instance.Health -= 0.2;
        } else
        {
            // Integer Random.Range excludes its upper bound, so this picks 0 to 4 and is true one
            // time in five.
            bool hungry = UnityEngine.Random.Range(0, 5) == 0;
            if(hungry)
            {
                ShowHealthDialog("Boo got hungry. Something tasty to eat?");
                SerializableSingleton<GameState>.instance.Food -= 0.1;
            } else
            {
                ShowShop();
            }
        }
    }

    public void HideHealthDialogAndShowShop()
    {
        HideHealthDialog();
        ShowShop();
    }

    public void ShowShop()
    {
        // Boo returns to pose 0; the shop panels go back to offset 0 and the destination panels
        // are parked one height off screen, where showDestination's slide begins.
        BooAnimator.SetBool("bad travel", false);
        Boo.transform.position = Positions[0];
        Boo.transform.eulerAngles = Rotations[0];

        TopMenuAnim.mShow = false;

        topPanel.anchoredPosition = new Vector2(0, 0f);
        topPanel.gameObject.SetActive(true);
        topPanel2.anchoredPosition = new Vector2(0, topPanel2.sizeDelta.y);
        topPanel2.gameObject.SetActive(false);

        bottomPanel.anchoredPosition = new Vector2(0, 0f);
        bottomPanel.gameObject.SetActive(true);
        bottomPanel2.anchoredPosition = new Vector2(0, -bottomPanel2.sizeDelta.y);
        bottomPanel2.gameObject.SetActive(false);

        Background.sprite = Jpg2Sprite.LoadImage("Screens/travel");

        InfoDialog.SetActive(false);
    }

    public void HideInfoDialog()
    {
        Blur.gameObject.SetActive(false);

        InfoDialog.SetActive(false);
    }

    public void ShowInfoDialog()
    {
        TextAsset infoDocument = Resources.Load<TextAsset>("Travel/info/" + travelItem.info);
        if(infoDocument != null)
        {
            // Resetting the text position and scroll velocity makes each opening start at the top.
            InfoDialogText.GetComponent<RectTransform>().anchoredPosition = new Vector2();
            InfoDialogText.transform.parent.GetComponent<ScrollRect>().velocity = new Vector2();

            // Above 200 dpi the title size becomes 37, since 25 * 1.5 = 37.5 is truncated.
            int InfoDialogFontSize = 25;
            if(Screen.dpi > 200)
            {
                InfoDialogFontSize = (int)(InfoDialogFontSize * 1.5f);
            }
            InfoDialogText.text = "<size=" + InfoDialogFontSize + "><b>" + travelItem.name + "\n</b></size>\n" + infoDocument.text;

            Blur.gameObject.SetActive(true);
            Blur.canvasRenderer.SetAlpha(1);

            InfoDialog.SetActive(true);
        }
    }

    public void ShowWeatherDialog(string text)
    {
        Blur.gameObject.SetActive(true);
        Blur.canvasRenderer.SetAlpha(1);

        WeatherDialog.SetActive(true);
        WeatherDialogText.text = text;
    }

    public void HideWeatherDialog()
    {
        Blur.gameObject.SetActive(false);

        WeatherDialog.SetActive(false);
    }

    public void ShowHealthDialog(string text)
    {
        Blur.gameObject.SetActive(true);
        Blur.canvasRenderer.SetAlpha(1);

        HealthDialog.SetActive(true);
        HealthDialogText.text = text;
    }

    public void HideHealthDialog()
    {
        Blur.gameObject.SetActive(false);

        HealthDialog.SetActive(false);
    }
}
