// Stand-in for UnityEngine.UI (Unity's UI package) and UnityEngine.CanvasRenderer: plain widgets, nothing drawn.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine {
	public class CanvasRenderer : Component {
		float alpha = 1f;
		public void SetAlpha(float alpha) { this.alpha = alpha; }
		public float GetAlpha() { return alpha; }
	}
}

namespace UnityEngine.UI {
	[RequireComponent(typeof(CanvasRenderer))]
	public class Graphic : MonoBehaviour {
		public Color color = Color.white;
		float fadeFrom, fadeTo, fadeDuration, fadeElapsed;
		bool fading, fadeUnscaled;

		public CanvasRenderer canvasRenderer { get { return GetComponent<CanvasRenderer>(); } }
		public RectTransform rectTransform { get { return transform as RectTransform; } }

		// Fades the canvasRenderer's alpha over duration seconds; an inactive graphic jumps to the end, as Unity's tween does.
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) {
			fading = false;
			if (duration <= 0f || !gameObject.activeInHierarchy) { canvasRenderer.SetAlpha(alpha); return; }
			fadeFrom = canvasRenderer.GetAlpha(); fadeTo = alpha; fadeDuration = duration; fadeElapsed = 0f;
			fadeUnscaled = ignoreTimeScale; fading = true;
		}

		void Update() {
			if (!fading) return;
			fadeElapsed += fadeUnscaled ? Time.unscaledDeltaTime : Time.deltaTime;
			float t = Mathf.Clamp01(fadeElapsed / fadeDuration);
			canvasRenderer.SetAlpha(Mathf.Lerp(fadeFrom, fadeTo, t));
			if (t >= 1f) fading = false;
		}

		void OnDisable() { fading = false; }
	}

	public class Image : Graphic {
		public enum Type { Simple, Filled }
		public Sprite sprite;
		public Type type = Type.Simple;
		float amount = 1f;
		public float fillAmount { get { return amount; } set { amount = Mathf.Clamp01(value); } }
		/// <summary>
		/// Does nothing in this stub. Unity resizes the RectTransform to the sprite's size.
		/// </summary>
		public void SetNativeSize() {}
	}

	public class RawImage : Graphic {
		public Texture texture;
	}

	public class Text : Graphic {
		public string text = "";
	}

	public struct ColorBlock {
		public Color pressedColor;
	}

	public class Selectable : MonoBehaviour {
		public bool interactable = true;
		public ColorBlock colors = new ColorBlock { pressedColor = new Color(0.78f, 0.78f, 0.78f, 1f) };
	}

	public class Button : Selectable, IPointerClickHandler {
		public class ButtonClickedEvent : UnityEvent {}
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		/// <summary>
		/// This stub ignores eventData and fires on any click, where Unity's Button reacts only to
		/// the left button.
		/// </summary>
		public void OnPointerClick(PointerEventData eventData) {
			if (isActiveAndEnabled && interactable) onClick.Invoke();
		}
	}

	public class Toggle : Selectable, IPointerClickHandler {
		public class ToggleEvent : UnityEvent<bool> {}
		public ToggleEvent onValueChanged = new ToggleEvent();
		bool on;
		public bool isOn {
			get { return on; }
			set { if (on == value) return; on = value; onValueChanged.Invoke(on); }
		}
		public void OnPointerClick(PointerEventData eventData) {
			if (isActiveAndEnabled && interactable) isOn = !isOn;
		}
	}

	public class Slider : Selectable {
		public class SliderEvent : UnityEvent<float> {}
		public SliderEvent onValueChanged = new SliderEvent();
		float min = 0f, max = 1f, current;
		public float minValue { get { return min; } set { min = value; this.value = current; } }
		public float maxValue { get { return max; } set { max = value; this.value = current; } }
		public float value {
			get { return current; }
			set { float v = Mathf.Clamp(value, min, max); if (v == current) return; current = v; onValueChanged.Invoke(v); }
		}
	}

	public class InputField : Selectable {
		public class OnChangeEvent : UnityEvent<string> {}
		public OnChangeEvent onValueChanged = new OnChangeEvent();
		string current = "";
		public string text {
			get { return current; }
			set { string v = value ?? ""; if (v == current) return; current = v; onValueChanged.Invoke(v); }
		}
	}

	public class ScrollRect : MonoBehaviour {
		public Vector2 velocity;
	}

	public class Mask : MonoBehaviour {}
}
