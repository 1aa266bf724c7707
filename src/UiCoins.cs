/*
 * Shows the coin balance rounded to a whole number and tilts the parent RectTransform in a shake
 * whenever Shake is called, which ShopState does on every Coins change. The shake timer is static,
 * so every counter shakes together for one second of unscaled time.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class UiCoins : MonoBehaviour
{
	private Text text;
	private static float ShakeAnim = 0f;
	private static int ShakeFrame;

	private RectTransform ParentRectTransform;

	void Awake()
	{
		ParentRectTransform = transform.parent.GetComponent<RectTransform>();
		text = GetComponent<Text>();
	}

	void Enable()
	{
		text.text = SerializableSingleton<ShopState>.instance.Coins.ToString("0");
	}

	void Update () {
        text.text = SerializableSingleton<ShopState>.instance.Coins.ToString("0");
	}

    void LateUpdate( )
    {
        // Only the first counter in a frame counts the shared timer down.
        if (ShakeAnim > 0 && ShakeFrame != Time.frameCount)
        {
            ShakeFrame = Time.frameCount;
            ShakeAnim -= Time.unscaledDeltaTime;
            // Keeps the timer from going below 0, so the angle settles at Shake(1) * 20.
            ShakeAnim = Mathf.Clamp01(ShakeAnim);
        }
        ParentRectTransform.localEulerAngles = new Vector3(0, 0, Mathfx.Shake((1 - ShakeAnim)) * 20);
    }

    public static void Shake()
    {
        ShakeAnim = 1;
    }
}
