/*
 * Reveals items one at a time, sliding each newly shown item from the right edge of this
 * RectTransform to x = 0. Start hides every item and optionally shows the first. ShowItem and
 * NextItem activate an item, and Update animates it while every item's Button stays disabled until
 * the slide ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlideIn : MonoBehaviour
{
	public bool autoEnableFirst;
	
	public GameObject[] items;
	/// <summary>
	/// Starts at -1 so that, when autoEnableFirst is off, the first NextItem shows index 0.
	/// </summary>
	private int lastItem=-1;
	private GameObject currentItem;
	private float delta;
	
	private RectTransform rectTransform;

	void Start ()
	{
		rectTransform = GetComponent<RectTransform>();
		foreach (var g in items)
		{
			g.SetActive(false);
		}
		if (autoEnableFirst)
		{
			if (items.Length > 0) 
			{
				items[0].SetActive(true);
				lastItem = 0;
			}
		}
	}
	// Update is called once per frame
	void Update ()
	{
		if (currentItem != null)
		{
			var currentRt = currentItem.GetComponent<RectTransform>();
			var pos = currentRt.anchoredPosition;
			if (delta >= 1)
			{
				currentItem = null;
				setAllButtons(true);
				pos.x = 0;
			}
			else
			{
				pos.x = Mathfx.Hermite(rectTransform.rect.width, 0, delta);
			}
			currentRt.anchoredPosition = pos;
			// Grows by 1.5 per second, so a slide takes about 0.67 s.
			delta += Time.deltaTime * 1.5f;
		}
	}

	public void ShowItem(int i)
	{
		if (i >= items.Length) return;
		currentItem = items[i];
		currentItem.SetActive(true);
		delta = 0;
		setAllButtons(false);
	}

	public void NextItem()
	{
		ShowItem(++lastItem);
	}

	private void setAllButtons(bool enabled)
	{
		foreach (var item in items)
		{
			var b = item.GetComponent<Button>();
			if(b) b.enabled = enabled;
		}
	}
}
