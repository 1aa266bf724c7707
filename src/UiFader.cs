using UnityEngine;
using UnityEngine.UI;

// Full-screen fader: FadeOut covers the screen (alpha 1), FadeIn clears it (alpha 0).
[RequireComponent(typeof(Image))]
public class UiFader : MonoBehaviour {
	public float alpha = 0f;
	public float duration = 0.5f;

	private float target;
	private Image image;

	void Awake() {
		image = GetComponent<Image>();
		target = alpha;
	}

	void Update() {
		// Unscaled time, so it fades while the game is paused too.
		float step = Time.unscaledDeltaTime / duration;
		if (alpha < target)
			alpha = Mathf.Min(alpha + step, target);
		else
			alpha = Mathf.Max(alpha - step, target);
		image.canvasRenderer.SetAlpha(alpha);
	}

	public void FadeOut() {
		target = 1f;
	}

	public void FadeIn() {
		target = 0f;
	}
}
