/*
 * Animates a fan-out menu. Children of "Items" are laid out along quarter-circle arcs around the
 * first image under "Close" and fade as the static Value moves between 0 and 1. Toggle flips the
 * static mShow, and each Update moves Value toward it at 3 per second of unscaled time, so
 * Time.timeScale does not affect it. The first two thirds of the items use the outer radius of 240
 * and the rest the inner radius of 132, with each item's progress staggered by index through
 * getValue. Value and mShow are static, so every instance shares them.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TopMenuAnim : MonoBehaviour
{
	public static float Value;
	private float Range = 240;
	private float HalfRange = 132;
	private float AngleCorrection = 0 * Mathf.Deg2Rad;
	private Image[][] mItemArray;
	private Image[] mClose;

	public static bool mShow = false;
	/// <summary>
	/// The inner-arc loop leaves the alpha of the item at this index untouched.
	/// </summary>
	private int mAlwaysVisibleIndex = 5;

    /// <summary>
    /// OnEnable and OnDisable each run Update once, so positions and alpha are applied immediately.
    /// </summary>
    private void OnEnable()
    {
        Update();
    }

    private void OnDisable()
    {
        Update();
    }

    void Awake()
	{
		var shopItems = transform.Find("Items");
		mItemArray = new Image[shopItems.childCount][];
		for (var i = 0; i < shopItems.childCount; i++)
		{
			mItemArray[i] = shopItems.GetChild(i).GetComponentsInChildren<Image>();
		}
		mClose = transform.Find("Close").GetComponentsInChildren<Image>();
	}

	void Update()
	{
		if (mShow) Value += Time.unscaledDeltaTime*3f;
		else Value -= Time.unscaledDeltaTime*3f;
		Value = Mathf.Clamp01(Value);
		setAlpha(mClose, Mathfx.Sinerp(0, 1, Value));
		var full = Mathf.PI / 2 + AngleCorrection * 2;
        // With 9 items, middle = 6 and the step is (π/2)/5, which puts the outer items at 0°, 18°,
        // … 90°. The 3 inner items fall at 0°, 45° and 90°.
        var middle = mItemArray.Length * 2 / 3;
        var step = full / (middle - 1);
        for (var i = 0; i < middle; i++)
        {
            var val = getValue(Value, i, mItemArray.Length);
            var a = i * step - AngleCorrection;
            var offsetx = Mathf.Cos(a) * Range * val;
            var offsety = Mathf.Sin(a) * Range * val;
            var itemImage = mItemArray[i][0];
            itemImage.rectTransform.anchoredPosition = new Vector2(mClose[0].rectTransform.anchoredPosition.x - offsetx, mClose[0].rectTransform.anchoredPosition.y - offsety);
            setAlpha(mItemArray[i], val);
        }
        middle = mItemArray.Length - middle;
        step = full / (middle - 1);
        for (var i = 0; i < middle; i++)
        {
            // The inner arc's timing index runs in reverse, so its first item uses the highest
            // index and finishes last.
            var val = getValue(Value, mItemArray.Length * 2 / 3 + (middle - 1 - i), mItemArray.Length);
            var a = i * step - AngleCorrection;
            var offsetx = Mathf.Cos(a) * HalfRange * val;
            var offsety = Mathf.Sin(a) * HalfRange * val;
            var itemImage = mItemArray[mItemArray.Length * 2 / 3 + i][0];
            itemImage.rectTransform.anchoredPosition = new Vector2(mClose[0].rectTransform.anchoredPosition.x - offsetx, mClose[0].rectTransform.anchoredPosition.y - offsety);
            if (i + (mItemArray.Length * 2 / 3) != mAlwaysVisibleIndex)
            {
                setAlpha(mItemArray[mItemArray.Length * 2 / 3 + i], val);
            }
        }
	}

	private void setAlpha(Image[] images, float alpha)
	{
		foreach (var item in images)
		{
			item.canvasRenderer.SetAlpha(alpha);
		}
	}

    public void Toggle()
    {
        mShow = !mShow;
    }

	/// <summary>
	/// Maps the shared value into this item's window, from index - 0.9 to index + 4 in units of
	/// 1/maxIndex clamped to 0..1, then eases it. For maxIndex 9 and index 0 the window is 0 to
	/// 0.444, so at Value 0.222 the item is halfway through, before Sinerp.
	/// </summary>
	private float getValue(float value, int index, int maxIndex)
	{

		var size = 1f / maxIndex;
		var a = size * index - size * 0.9f;
		var b = size * (index + 1) + size * 3;
		a = Mathf.Clamp01(a);
		b = Mathf.Clamp01(b);
		value = Mathf.Clamp(value, a, b);
		value = (value - a) / (b - a);
		return Mathfx.Sinerp(0, 1, value);
	}
}
