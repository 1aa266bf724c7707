/*
 * Drives relax mode through a static flag, an animator bool, a dimming overlay and a top panel
 * that slides on an eased timer. Enabling the object or resuming the app forces relax on,
 * ToggleRelax flips it, and Update moves the timer toward 1 or 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class RelaxScene : MonoBehaviour {
	private const float fadeAlpha = 0.7f;
	/// <summary>
	/// Simulation reads this flag for live ticks; disabling the object clears it.
	/// </summary>
	public static bool Relax = false;

	public Toggle Toggle;
	public Image Fade;
	public Animator animator;
	RectTransform TopPanel;
	private float animTimer;
	private float topPanelMaxY;

	void Awake() {
		TopPanel = transform.Find("Top panel").GetComponent<RectTransform>();
		topPanelMaxY = TopPanel.sizeDelta.y;
	}

	void Start() {
		animTimer = 1;
		Toggle.isOn = true;
		animator.SetBool("relax", true);
		Relax = true;
		
		Fade.canvasRenderer.SetAlpha(Relax ? fadeAlpha : 0f);
	}
	
	void OnEnable() {
		animTimer = 1;
		Toggle.isOn = true;
		animator.SetBool("relax", true);
		Relax = true;
		
		Fade.canvasRenderer.SetAlpha(Relax ? fadeAlpha : 0f);
	}
	
	void OnDisable() {
		Relax = false;
	}
	
	void OnApplicationPause(bool pauseStatus) {
		if (!pauseStatus) {
			Start();
		}
	}
	
	void Update () {
		if (Relax) {
			// At four units per second, a full slide from 0 to 1 takes a quarter second.
			animTimer += 4 * Time.unscaledDeltaTime;
		} else {
			animTimer -= 4 * Time.unscaledDeltaTime;
		}
		animTimer = Mathf.Clamp(animTimer, 0, 1);
		
		// A timer of 0 puts the panel at y 0, and a timer of 1 puts it at its full height.
		float topy = Mathfx.Coserp(0, topPanelMaxY, animTimer);
		
		TopPanel.anchoredPosition = new Vector2(0f, topy);
	}

	public void ToggleRelax() {
		Relax = !Relax;
		animator.SetBool("relax", Relax);
		Fade.CrossFadeAlpha(Relax ? fadeAlpha : 0f, 0.6f, true);
	}
}
