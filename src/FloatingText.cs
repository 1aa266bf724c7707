/*
 * Floats a label from a start position in a random direction, moving 100 units and fading from
 * full to zero alpha over 1.25 seconds, then destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(Text))]
public class FloatingText : MonoBehaviour {

	private Vector2 direction;
	private float anim;

	private RectTransform rectTransform;
	private Text text;
	private CanvasRenderer canvasRenderer;

	private Vector2 position;

	void Awake() {
		rectTransform = GetComponent<RectTransform> ();
		text = GetComponent<Text> ();
		canvasRenderer = GetComponent<CanvasRenderer> ();
	}

	void Start() {
		direction = Random.insideUnitCircle.normalized;
		anim = 0.0f;
	}

	void Update() {
		// Unscaled time keeps it moving while Time.timeScale is 0; at 0.8 per second anim reaches
		// 1 after 1.25 seconds.
		anim = anim + Time.unscaledDeltaTime*0.8f;
		anim = Mathf.Clamp01 (anim);

		rectTransform.anchoredPosition = position+direction*100.0f*anim;
		canvasRenderer.SetAlpha (Mathfx.Coserp (1.0f, 0.0f, anim));

		if (anim >= 1.0f) {
			Destroy (this.gameObject);
		}
	}

	/// <summary>
	/// Awake runs during Instantiate, so rectTransform is ready when the manager calls this right
	/// after.
	/// </summary>
	public void SetPosition(Vector2 position) {
		this.position = position;
		rectTransform.anchoredPosition = position;
	}

	public void SetText(double add, double whole) {
		// add 0.2 and whole 0.65 give + 20 % over (65 %).
		text.text = "+ " + (add * 100.0d).ToString ("0") + " %\n(" + (whole*100.0d).ToString ("0") + " %)";
	}
}
