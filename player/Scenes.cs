// The scenes other than Main, built from the game's components as the Unity editor would place them.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder makes its whole scene from code: a screen-sized canvas root holds the visible
/// parts, and the scripts are wired through fields and click listeners.
/// </summary>
public static class Scenes {
	public static GameObject Canvas() {
		GameObject canvas = Build.Go("Canvas", null);
		Build.Rect(canvas, Screen.width, Screen.height);
		return canvas;
	}

	public static void Landing() {
		GameObject canvas = Canvas();
		Build.Label(canvas, "Title", "BOO");
		GameObject loading = Build.Image(canvas, "Loading").gameObject;
		loading.AddComponent<UiLoadingRotator>();
		Build.Image(canvas, "HourGlass").gameObject.AddComponent<HourGlassMotion>();
		UiFader fader = Build.Go("Fader", canvas).AddComponent<UiFader>();
		// The scene script sits on its own root object, not under the canvas, and reaches the
		// fader only through this field.
		GameObject landing = Build.Go("Landing", null);
		landing.AddComponent<LadingSceneScript>().fader = fader;
		Activator activator = landing.AddComponent<Activator>();
		// Only the loading image is listed to activate, and deactivate gets an empty array rather
		// than staying null.
		activator.activate = new GameObject[] { loading };
		activator.deactivate = new GameObject[0];
	}

	// Pages slide in one after the other; the last one opens Main.
	public static void Tutorial() {
		GameObject canvas = Canvas();
		GameObject tutorial = Build.Go("Tutorial", canvas);
		Build.Rect(tutorial, Screen.width, Screen.height);
		UiUtils utils = tutorial.AddComponent<UiUtils>();
		SlideIn slideIn = tutorial.AddComponent<SlideIn>();
		slideIn.autoEnableFirst = true;
		string[] pages = {
			"Meet Boo! He needs food, clothes, travel, play and a doctor now and then.",
			"His needs fall as time goes by, even when the game is closed.",
			"Tap the menu to visit the wardrobe, the kitchen, the doctor and more.",
			"Keep every need up and Boo will be happy. Let's go!"
		};
		// There is one button per page, stored in order so SlideIn's items match the texts. With
		// four pages, Page1 to Page3 advance with NextItem and Page4 opens Main through
		// LoadLevelWithLoading.
		slideIn.items = new GameObject[pages.Length];
		for (int i = 0; i < pages.Length; i++) {
			Button page = Build.Button(tutorial, "Page" + (i + 1), null);
			Build.Label(page.gameObject, "Text", pages[i]);
			if (i < pages.Length - 1) page.onClick.AddListener(slideIn.NextItem);
			else page.onClick.AddListener(() => utils.LoadLevelWithLoading("Main"));
			slideIn.items[i] = page.gameObject;
		}
		// Skip lies on the canvas, outside the sliding pages, and opens Main with LoadLevel rather
		// than the LoadLevelWithLoading that the last page uses.
		Build.Button(canvas, "Skip", () => utils.LoadLevel("Main"), "Skip");
	}

	public static void Login() {
		GameObject canvas = Canvas();
		// The manager sits on its own root object, and LoginScene reaches it only through the
		// field set below.
		BooFirebaseManager firebase = Build.Go("Firebase", null).AddComponent<BooFirebaseManager>();
		GameObject screen = Build.Go("Login", canvas);
		UiUtils utils = screen.AddComponent<UiUtils>();
		LoginScene login = screen.AddComponent<LoginScene>();
		login.FirebaseManager = firebase;
		Build.Label(screen, "Title", "Account");
		// LoginScene reads these fields: Login and CreateAccount send the two inputs' text, and
		// Message shows a failure's text.
		login.Email = Build.Go("Email", screen).AddComponent<InputField>();
		login.Password = Build.Go("Password", screen).AddComponent<InputField>();
		login.Message = Build.Label(screen, "Message");
		Build.Button(screen, "Login", login.Login, "Login");
		Build.Button(screen, "CreateAccount", login.CreateAccount, "Create account");
		Build.Button(screen, "Back", () => utils.LoadLevel("Main"), "Back");
	}
}
