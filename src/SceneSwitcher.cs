/*
 * Switches between the game's screens, each described by a Scene: it hides the old screen's
 * objects, shows the new ones, poses Boo, sets the shadow and loads the background. Screens left
 * by forward switches are pushed on a stack so GoBack can return to them, falling back to Main
 * when the stack is empty. The public Enable methods are the entry points, and most of them also
 * send an analytics event. Start and resuming from a pause choose the relax screen at night, and
 * Update shows a single hint dialog about the lowest need, guarded by the FirstSpam flag in
 * GameState.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class SceneSwitcher : MonoBehaviour {
	public GameObject Boo;
	private GameObject booShadow;
	private Animator booAnimator;
	public UnityEngine.UI.Image Background;

	public Scene Main;
	public Scene More;
	public Scene Wear;
	public Scene Relax;
	public Scene Travel;
	public Scene Doctor;
	public Scene Food;
	public Scene Play;
	public Scene InApp;
	public Scene Selfie;
    public Scene EndScene;
    public Scene DeathWarningScene;
    public Scene RandomEventScene;
    public Scene Days;

	/// <summary>
	/// Set when the app pauses; compared on resume to see whether at least three minutes have
	/// passed.
	/// </summary>
	private System.DateTime PauseTime;
	private Scene activeScene;
	/// <summary>
	/// Forward switches push the screen being left, and GoBack pops it; switching back pushes
	/// nothing, so going back and forth does not grow the stack.
	/// </summary>
	private Stack<Scene> sceneStack;
	
	public PlayAudio BooAudio;
	
	public Dialog Dialog;
	
	void Update() {
		// The hint waits until two seconds after level load; setting the flag first keeps it from
		// firing again on later frames.
		if (!SerializableSingleton<GameState>.instance.FirstSpam && Time.timeSinceLevelLoad > 2){
			SerializableSingleton<GameState>.instance.FirstSpam = true;
			
			string spamText;
			// The branches pick the lowest need, and ties go to the earlier check in the order
			// Fashion, Health, Travel, Food, then Play. For example, Fashion 0.4, Health 0.3,
			// Travel 0.3, Food 0.5 and Play 0.6 select Health.
			if (SerializableSingleton<GameState>.instance.Fashion <= SerializableSingleton<GameState>.instance.Food &&
				SerializableSingleton<GameState>.instance.Fashion <= SerializableSingleton<GameState>.instance.Health &&
				SerializableSingleton<GameState>.instance.Fashion <= SerializableSingleton<GameState>.instance.Travel &&
				SerializableSingleton<GameState>.instance.Fashion <= SerializableSingleton<GameState>.instance.Play) {
				
				spamText = "Boo needs some new clothes !";
			} else if (SerializableSingleton<GameState>.instance.Health <= SerializableSingleton<GameState>.instance.Food &&
				SerializableSingleton<GameState>.instance.Health <= SerializableSingleton<GameState>.instance.Fashion &&
				SerializableSingleton<GameState>.instance.Health <= SerializableSingleton<GameState>.instance.Travel &&
				SerializableSingleton<GameState>.instance.Health <= SerializableSingleton<GameState>.instance.Play) {
				
				spamText = "Boo is ill, some medicine is needed.";
			} else if (SerializableSingleton<GameState>.instance.Travel <= SerializableSingleton<GameState>.instance.Food &&
				SerializableSingleton<GameState>.instance.Travel <= SerializableSingleton<GameState>.instance.Fashion &&
				SerializableSingleton<GameState>.instance.Travel <= SerializableSingleton<GameState>.instance.Health &&
				SerializableSingleton<GameState>.instance.Travel <= SerializableSingleton<GameState>.instance.Play) {
				
				spamText = "Boo wants to travel somewhere !";
			} else if (SerializableSingleton<GameState>.instance.Food <= SerializableSingleton<GameState>.instance.Travel &&
				SerializableSingleton<GameState>.instance.Food <= SerializableSingleton<GameState>.instance.Fashion &&
				SerializableSingleton<GameState>.instance.Food <= SerializableSingleton<GameState>.instance.Health &&
				SerializableSingleton<GameState>.instance.Food <= SerializableSingleton<GameState>.instance.Play) {
				
				spamText = "Boo is hungry, give him something tasty !";
			} else { // SerializableSingleton<GameState>.instance.Play
				spamText = "Boo is bored, play with him for a while.";
			}
			
			// The OK button only hides the dialog.
			var dialogYes = new UnityEngine.Events.UnityAction(() => {
				Dialog.Hide();
			});
			Dialog.ShowDialog(spamText, "OK", dialogYes);
		}
	}

    /// <summary>
    /// Compares by reference against the Main field.
    /// </summary>
    public bool isMainSceneActive(){
        return activeScene == Main;
    }
    
	// Use this for initialization
	void Awake () {
		sceneStack = new Stack<Scene>();
		// Boo must carry an Animator and a GameObject tagged shadow must exist, because
		// switchScene uses both directly.
		booAnimator = Boo.GetComponent<Animator>();
		booShadow = GameObject.FindGameObjectWithTag("shadow");
	}

	void Start() {
		// At night the app opens on the relax screen instead of the main one.
		if (Simulation.IsNight()) {
			EnableRelaxScene();
		} else {
			EnableMainScene();
		}
	}

	void OnApplicationPause(bool pauseStatus) {
		if (!pauseStatus) {
			// On resume, the relax screen is forced only after a pause of at least three minutes
			// that ends at night.
			if ((UnbiasedTime.UtcNow - PauseTime).TotalMinutes >= 3 && Simulation.IsNight()) {
				EnableRelaxScene();
			}
		} else {
			PauseTime = UnbiasedTime.UtcNow;
		}
	}

	/// <summary>
	/// Hides every object listed for the scene.
	/// </summary>
	void disable(Scene scene) {
		foreach (GameObject go in scene.Objects) {
			if(go == null) {
				Debug.Log(string.Empty);
			}
			go.SetActive(false);
		}
	}
	
	void enable(Scene scene) {
		foreach (GameObject go in scene.Objects) {
			go.SetActive(true);
		}
	}
	
	void switchScene(Scene scene) {
		switchScene(scene, false);
	}
	
	/// <summary>
	/// Boo's audio stops even when the target is already active; everything else is skipped in that
	/// case, so nothing is pushed and no trigger fires.
	/// </summary>
	void switchScene(Scene scene, bool goingBack) {
		BooAudio.StopAll();
		
		if (this.activeScene != scene) {
			TopMenuAnim.mShow = false;

			if (activeScene != null) {
				disable(activeScene);

				// goingBack is true when called from GoBack, so the screen being left is not
				// pushed again.
				if (!goingBack)
					sceneStack.Push(activeScene);
			}

			// A null or empty trigger leaves Boo's animation as it is.
			if (scene.Trigger != null && scene.Trigger.Length > 0) {			
				booAnimator.SetTrigger(scene.Trigger);
			}
			
			enable(scene);
			Boo.transform.localPosition = scene.Position;
			Boo.transform.localEulerAngles = scene.Rotation;
			booShadow.SetActive(scene.Shadow);
			
			// Backgrounds load by name under Screens; if loading gives null, the previous sprite
			// stays.
			Sprite newBgSprite = Jpg2Sprite.LoadImage("Screens/" + scene.Background);
			if (newBgSprite != null) {
				Background.sprite = newBgSprite;
			}

			this.activeScene = scene;
		}
	}

	public void GoBack() {
		// With an empty stack this goes to Main; going back from Main to Main only stops the
		// audio.
		Scene previousScene = sceneStack.Count > 0 ? sceneStack.Pop() : null;

        if(previousScene != null){
            switchScene(previousScene, true);
        }else{
            switchScene(Main, true);
        }
	}
	
	public void EnableMainScene() {
		switchScene(Main);
	}
	
	public void EnableMoreScene() {
		switchScene(More);
	}
	
	public void EnableWearScene() {
		switchScene(Wear);
		Analytics.CustomEvent("scene", new Dictionary<string,object>{{"type","wear"}});
	}
	
	public void EnableRelaxScene() {
		switchScene(Relax);
		Analytics.CustomEvent("scene", new Dictionary<string,object>{{"type","relax"}});
	}
	
	public void EnableTravelScene() {
		switchScene(Travel);
		Analytics.CustomEvent("scene", new Dictionary<string,object>{{"type","travel"}});
	}
	
	public void EnableDoctorScene() {
		switchScene(Doctor);
		Analytics.CustomEvent("scene", new Dictionary<string,object>{{"type","doctor"}});
	}
	
	public void EnableFoodScene() {
		switchScene(Food);
		Analytics.CustomEvent("scene", new Dictionary<string,object>{{"type","food"}});
	}
		
	public void EnablePlayScene() {
		switchScene(Play);
		Analytics.CustomEvent("scene", new Dictionary<string,object>{{"type","play"}});
	}
	
	public void EnableInAppScene() {
		// The three shop entry points share the InApp scene and differ only in this mode, which is
		// set before switching.
		InAppScene.ShopMode = (int)InAppScene.Mode.AllItems;
		switchScene(InApp);
		Analytics.CustomEvent("scene", new Dictionary<string,object>{{"type","shop"}});
	}
	
	public void EnableSpecialOfferScene() {
		InAppScene.ShopMode = (int)InAppScene.Mode.SpecialOffer;
		switchScene(InApp);
		Analytics.CustomEvent("scene", new Dictionary<string,object>{{"type","special offer"}});
	}
	
	/// <summary>
	/// Unlike the other shop entries, this one sends no analytics event.
	/// </summary>
	public void EnableRestoreInAppScene() {
		InAppScene.ShopMode = (int)InAppScene.Mode.RestorePurchase;
		switchScene(InApp);
	}
	
	public void EnableSelfieScene() {
		switchScene(Selfie);
		Analytics.CustomEvent("scene", new Dictionary<string,object>{{"type","selfie"}});
	}
	
	 public void EnableEndScene() {
		switchScene(EndScene);
		Analytics.CustomEvent("scene", new Dictionary<string,object>{{"type","death"}});
	}
    
    public void EnableDeathWarningScene() {
		switchScene(DeathWarningScene);
		Analytics.CustomEvent("scene", new Dictionary<string,object>{{"type","death warning"}});
	}
    
    public void EnableRandomEventScene() {
		switchScene(RandomEventScene);
		Analytics.CustomEvent("scene", new Dictionary<string,object>{{"type","random event"}});
	}
    
    public void EnableDaysScene() {
		switchScene(Days);
		Analytics.CustomEvent("scene", new Dictionary<string,object>{{"type","days"}});
	}
}
