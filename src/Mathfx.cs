using UnityEngine;

// Easing helpers: each maps value 0..1 to start..end along its own curve.
public static class Mathfx {
	public static float Lerp(float start, float end, float value) {
		return start + (end - start) * value;
	}

	public static Color Lerp(Color start, Color end, float value) {
		value = Mathf.Clamp01(value);
		return new Color(Lerp(start.r, end.r, value), Lerp(start.g, end.g, value), Lerp(start.b, end.b, value), Lerp(start.a, end.a, value));
	}

	// Ease out: fast start, slow end.
	public static float Sinerp(float start, float end, float value) {
		return Lerp(start, end, Mathf.Sin(value * Mathf.PI * 0.5f));
	}

	// Ease in: slow start, fast end.
	public static float Coserp(float start, float end, float value) {
		return Lerp(start, end, 1f - Mathf.Cos(value * Mathf.PI * 0.5f));
	}

	// Ease in and out.
	public static float Hermite(float start, float end, float value) {
		return Lerp(start, end, value * value * (3f - 2f * value));
	}

	// Overshoots the end, bounces back and settles on it.
	public static float Berp(float start, float end, float value) {
		value = Mathf.Clamp01(value);
		float inv = 1f - value;
		value = (Mathf.Sin(value * Mathf.PI * (0.2f + 2.5f * value * value * value)) * inv * inv + value) * (1f + 1.2f * inv);
		return start + (end - start) * value;
	}

	// A wobble between -1 and 1 that dies out: 0 at 0 and at 1.
	public static float Shake(float value) {
		value = Mathf.Clamp01(value);
		return Mathf.Sin(value * Mathf.PI * 6f) * (1f - value);
	}
}
