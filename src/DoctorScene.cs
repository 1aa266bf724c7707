/*
 * Runs the doctor scene: each enable may give Boo a random illness when health is below half, then
 * announces any current illness in the dialog. ShowCurtain slides the curtain across the screen
 * and, when done, HideCurtain slides it back and deactivates it.
 */
using UnityEngine;

public class DoctorScene : MonoBehaviour {
	public GameObject Curtain;
	public Animator BooAnimator;
	public Dialog dialog;

	public TextAsset[] MedicalConfiguration;

	private RectTransform rectTransform;
	private AudioSource audioSource;


	void Awake() {
		rectTransform = Curtain.GetComponent<RectTransform> ();
		audioSource = Curtain.GetComponent<AudioSource> ();
	}

	void Update() {
		// Set every frame so the animator follows health changes made anywhere.
		BooAnimator.SetBool ("health_below_50", GameState.instance.Health < 0.50f);
	}

	void OnEnable() {
		if (GameState.instance.Disease == null && GameState.instance.Health < 0.5) {
			int gameDaysOld = (int)GameState.instance.GameTime;

			TextAsset asset = MedicalConfiguration[Random.Range(0, MedicalConfiguration.Length)];
			ConsumableItem[] items = ConsumableItems.Load (asset).items;

			ConsumableItem randomItem = null;
			// The inner loop skips items without a disease; the outer one repeats until the pick
			// is unlocked by game day or by UnlockAllItems.
			do {do {
					randomItem = items [Random.Range (0, items.Length)];
				} while(randomItem.disease == null);
			} while (!ShopState.instance.UnlockAllItems && randomItem.unlockDay > gameDaysOld);

			GameState.instance.Disease = randomItem.disease;
			GameState.instance.Treatment = randomItem.name;
	
		}

		// Also runs for an illness set earlier, so the reminder appears on every entry while ill.
		if (GameState.instance.Disease != null) {
			UnityEngine.Events.UnityAction onClose = () => {
				dialog.Hide ();
			};

			dialog.ShowDialog ("BOO got ill with „"+GameState.instance.Disease+"“, please treat him well with „"+GameState.instance.Treatment+"“.", "OK", onClose, null, null);
		}
	}

	public void ShowCurtain() {
		Curtain.gameObject.SetActive (true);
		audioSource.Play ();
		// The curtain's x position runs from 0 to Screen.width with Sinerp easing; the completion
		// callback starts the return slide.
		Boo_Singleton<AnimHelper>.Instance.Anim (0.0f, Screen.width, 0.85f, 0.0f, Mathfx.Sinerp, (Anim anim, float value) => {
			rectTransform.position = new Vector2(value, 0.0f);
		}, delegate (Anim anim) {
			HideCurtain ();
		});
	}

	void HideCurtain() {
		// Captured by the lambda so the sound plays on the first animation step only.
		bool once = false;
		Boo_Singleton<AnimHelper>.Instance.Anim (Screen.width, 0.0f, 0.85f, 1.0f, Mathfx.Coserp, (Anim anim, float value) => {
			
			if(!once) {
				once = true;
				audioSource.Play ();
			}

			rectTransform.position = new Vector2(value, 0.0f);
		}, delegate (Anim anim) {
			Curtain.gameObject.SetActive (false);
		});
	}
}
