/*
 * Paints the attached Image in one of two colors. Setting ColorEnabled repaints at once, and Awake
 * applies the starting state, which is off.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class ToggleImageColor : MonoBehaviour
{
	public Color ColorOff = new Color(0.101960786f, 0.48235294f, 0.8f);
	public Color ColorOn = Color.yellow;
	private bool colorEnabled;
	private Image image;

	public bool ColorEnabled
	{
		get { return colorEnabled; }
		set { colorEnabled = value; UpdateColor(); }
	}

	void Awake()
	{
		image = GetComponent<Image>();
		UpdateColor ( );
	}

	private void UpdateColor()
	{
		if (colorEnabled)
		{
			image.color = ColorOn;
		}
		else
		{
			image.color = ColorOff;
		}
	}
}
