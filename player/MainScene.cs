// The Main scene: Boo, the scene switcher with its fourteen screens, the dialogs and the managers,
// each component placed and filled in as the game's code expects it.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the Main scene in code: a camera, a Game object carrying the switcher, simulation and
/// managers, Boo with a small bone chain, and a canvas holding the shared dialog and one screen per
/// SceneSwitcher slot. The static fields hold objects that later builders wire into components, so
/// Build's order matters. Boo, the canvas, the dialog and the share manager are made before any
/// screen builder reads touch, booAnimator, dialog or share. Each screen is an inactive,
/// full-screen canvas child wrapped in a Scene keyed by a short name. Shop screens go through
/// categories and shops, which add a CategorySelect, a home row of buttons and one inactive list
/// per data file.
/// </summary>
public static class MainScene {
	/// <summary>
	/// Filled in by Build and its helpers, then read by the screen builders that run after them.
	/// </summary>
	static GameObject canvas, boo;
	static SceneSwitcher switcher;
	static Dialog dialog;
	static Camera cam;
	static TouchArea touch;
	static Animator booAnimator;
	static Image background;
	static MainSceneScript mainScript;
	static BooFirebaseManager firebase;
	static ShareManager share;
	static FashionManager fashion;
	static BooGameCenterManager gameCenter;

	/// <summary>
	/// Each name serves as a home button's name, a list object's name and a data file name, e.g.
	/// "Food/Fruit".
	/// </summary>
	static readonly string[] foodLists = { "Fruit", "Sweets", "Meat", "Dairy", "Fish" };
	/// <summary>
	/// Loaded both for the travel manager and for the doctor screen, through medicine().
	/// </summary>
	static readonly string[] medicineLists = { "Pills", "Syrups", "Ointments", "Herbs", "Injections" };
	/// <summary>
	/// One destination button per name, each loading "Travel/" plus that name.
	/// </summary>
	static readonly string[] travelLists = { "Europe", "Asia", "America", "Africa", "Polar" };
	/// <summary>
	/// One wear list per name, each loading "Wear/" plus that name.
	/// </summary>
	static readonly string[] wearLists = { "head", "face", "neck", "body", "foots" };

	public static void Build() {
		GameObject cameraObject = global::Build.Go("Main Camera", null);
		// Tagged so Camera.main finds it.
		cameraObject.tag = "MainCamera";
		cameraObject.transform.position = new Vector3(0, 0, -10);
		cam = cameraObject.AddComponent<Camera>();
		// The image-effect blur is added switched off.
		cameraObject.AddComponent<UnityStandardAssets.ImageEffects.Blur>().enabled = false;

		GameObject game = global::Build.Go("Game", null);
		switcher = game.AddComponent<SceneSwitcher>();
		// Simulation is given the switcher before any screen is attached to it.
		game.AddComponent<Simulation>().sceneSwitcher = switcher;
		mainScript = game.AddComponent<MainSceneScript>();
		game.AddComponent<BackButton>();
		gameCenter = game.AddComponent<BooGameCenterManager>();
		firebase = game.AddComponent<BooFirebaseManager>();
		game.AddComponent<InAppManager>();

		// Boo comes before the canvas and screens, because they read touch, booAnimator and
		// fashion.
		buildBoo();
		canvas = Scenes.Canvas();
		background = global::Build.Image(canvas, "Background");
		GameObject coins = global::Build.Go("Coins", canvas);
		global::Build.Label(coins, "Value").gameObject.AddComponent<UiCoins>();
		// The dialog must exist before gameCenter, share, the switcher and the screens receive it.
		buildDialog();
		gameCenter.dialog = dialog;
		share = game.AddComponent<ShareManager>();
		share.canvas = canvas;
		share.cam = cam;
		share.dialog = dialog;
		// The screenshot image starts inactive.
		share.rawImage = global::Build.Go("Screenshot", canvas, false).AddComponent<RawImage>();

		switcher.Boo = boo;
		switcher.Background = background;
		// Reads the PlayAudio that buildBoo added to Boo.
		switcher.BooAudio = boo.GetComponent<PlayAudio>();
		switcher.Dialog = dialog;
		// Screens are built in this order. mainScreen uses share and the switcher's methods, and
		// moreScreen fills in mainScript's sliders and Boo reference.
		switcher.Main = scene("main", mainScreen());
		switcher.More = scene("more", moreScreen());
		switcher.Wear = scene("wear", wearScreen());
		switcher.Relax = scene("relax", relaxScreen());
		switcher.Travel = scene("travel", travelScreen());
		switcher.Doctor = scene("doctor", doctorScreen());
		switcher.Food = scene("food", foodScreen());
		switcher.Play = scene("play", playScreen());
		switcher.InApp = scene("inapp", inAppScreen());
		switcher.Selfie = scene("selfie", selfieScreen());
		switcher.EndScene = scene("end", endScreen());
		// The death warning is a plain message screen whose OK button goes back.
		switcher.DeathWarningScene = scene("deathwarning", messageScreen("DeathWarning", "Boo is very weak! Look after him before it is too late."));
		switcher.RandomEventScene = scene("randomevent", randomEventScreen());
		switcher.Days = scene("days", daysScreen());

		FloatingTextManager floating = global::Build.Go("FloatingTexts", canvas).AddComponent<FloatingTextManager>();
		floating.CanvasRectTransform = (RectTransform)canvas.transform;
		// The floating text is made as a root object and turned into an asset that the manager
		// spawns from.
		GameObject text = global::Build.Go("FloatingText", null);
		text.AddComponent<FloatingText>();
		floating.FloatingTextPrefab = global::Build.Prefab(text);
	}

	/// <summary>
	/// Every scene gets the same Boo position, rotation and shadow; Background and Trigger both
	/// take the key, e.g. "travel".
	/// </summary>
	static Scene scene(string name, params GameObject[] objects) {
		Scene s = new Scene();
		s.Objects = objects;
		s.Background = name;
		s.Trigger = name;
		s.Shadow = true;
		s.Position = new Vector3(0, -0.7f, 0);
		s.Rotation = new Vector3(0, 180, 0);
		return s;
	}

	static Button button(GameObject parent, string name, UnityAction onClick, string label = null) {
		// The label falls back to the name only when it is null. "Days" shows "Days", while the
		// dialog's "" buttons stay blank.
		return global::Build.Button(parent, name, onClick, label ?? name);
	}

	static GameObject screen(string name) {
		// Inactive until the switcher enables it, and sized to the screen as it measures when the
		// scene is built.
		GameObject go = global::Build.Go(name, canvas, false);
		global::Build.Rect(go, Screen.width, Screen.height);
		return go;
	}

	static GameObject blur(GameObject parent, string name) {
		return global::Build.Blur(parent, name, cam);
	}

	/// <summary>
	/// Boo carries the animator, touch area, rotation, audio and fashion components. His bones run
	/// Skeleton, spine, neck, skin_head, each positioned relative to its parent.
	/// </summary>
	static void buildBoo() {
		boo = global::Build.Go("Boo", null);
		booAnimator = boo.AddComponent<Animator>();
		// Starts Boo in the breathing state of the Main layer.
		booAnimator.Play("Base.Main.main_breath");
		touch = boo.AddComponent<TouchArea>();
		boo.AddComponent<Rotate>();
		PlayAudio audio = boo.AddComponent<PlayAudio>();
		audio.StepSet = ScriptableObject.CreateInstance<AudioSet>();
		audio.StepSet.Clips = new AudioClip[] { new AudioClip() };
		GameObject skeleton = global::Build.Go("Skeleton", boo);
		GameObject spine = global::Build.Go("spine", skeleton);
		GameObject neck = global::Build.Go("neck", spine);
		neck.transform.localPosition = new Vector3(0, 0.2f, 0.3f);
		GameObject head = global::Build.Go("skin_head", neck);
		head.transform.localPosition = new Vector3(0, 0.2f, 0.1f);
		fashion = boo.AddComponent<FashionManager>();
		// Fashion looks for bones under the Skeleton root, not under Boo itself.
		fashion.RootBone = skeleton.transform;
		GameObject face = global::Build.Go("Head", boo);
		face.AddComponent<MeshRenderer>();
		face.AddComponent<GreenHead>();
		GameObject shadow = global::Build.Go("Shadow", boo);
		// Tagged "shadow"; the Shadow component is given the spine, neck and head bones.
		shadow.tag = "shadow";
		Shadow s = shadow.AddComponent<Shadow>();
		s.bone1 = spine.transform;
		s.bone2 = neck.transform;
		s.bone3 = head.transform;
	}

	static void buildDialog() {
		// The blur is created first, so it is the earlier sibling and draws beneath the dialog.
		// Both start inactive.
		GameObject dialogBlur = blur(canvas, "DialogBlur");
		GameObject go = global::Build.Go("Dialog", canvas, false);
		dialog = go.AddComponent<Dialog>();
		dialog.Blur = dialogBlur;
		GameObject content = global::Build.Go("Content", go);
		content.AddComponent<SwingDialog>();
		dialog.Content = content;
		dialog.Title = global::Build.Label(content, "Title");
		// Passing "" rather than null keeps a Text child on each button, but empty, so text can be
		// set on it later.
		dialog.Button1 = button(content, "Button1", null, "");
		dialog.Button2 = button(content, "Button2", null, "");
		dialog.Button3 = button(content, "Button3", null, "");
		dialog.FbButton = button(content, "FbButton", null, "Share on FB");
		// Close and Loading sit on the dialog itself, outside Content, which carries the
		// SwingDialog component.
		dialog.Close = button(go, "Close", null, "X");
		dialog.Loading = global::Build.Label(go, "Loading", "Loading...").gameObject;
	}

	/// <summary>
	/// The main screen holds five need bars, the stat and score labels, a Boo touch button, Days
	/// and Screenshot buttons, and a top menu with one button per other screen.
	/// </summary>
	static GameObject mainScreen() {
		GameObject main = screen("Main");
		GameObject bars = global::Build.Go("Bars", main);
		MainMenu menu = bars.AddComponent<MainMenu>();
		menu.FoodFill = bar<UiFood>(bars, "Food");
		menu.WearFill = bar<UiWear>(bars, "Wear");
		menu.TravelFill = bar<UiTravel>(bars, "Travel");
		menu.PlayFill = bar<UiPlay>(bars, "Play");
		menu.HealthFill = bar<UiHealth>(bars, "Health");
		global::Build.Label(main, "Average").gameObject.AddComponent<UiStats>();
		global::Build.Label(main, "Score").gameObject.AddComponent<UiScore>();
		// Labelled "Boo", so `click` reaches Boo's main touch handler through this button.
		button(main, "TouchArea", touch.OnMainClick, "Boo");
		button(main, "Days", switcher.EnableDaysScene);
		button(main, "Screenshot", share.MakeScreenshot);

		GameObject topMenu = global::Build.Go("TopMenu", main);
		TopMenuAnim anim = topMenu.AddComponent<TopMenuAnim>();
		GameObject items = global::Build.Go("Items", topMenu);
		button(items, "Wear", switcher.EnableWearScene);
		button(items, "Travel", switcher.EnableTravelScene);
		button(items, "Doctor", switcher.EnableDoctorScene);
		button(items, "Food", switcher.EnableFoodScene);
		button(items, "Play", switcher.EnablePlayScene);
		button(items, "Relax", switcher.EnableRelaxScene);
		button(items, "Selfie", switcher.EnableSelfieScene);
		button(items, "Shop", switcher.EnableInAppScene);
		button(items, "More", switcher.EnableMoreScene);
		// The menu's Close button toggles TopMenuAnim rather than leaving the screen.
		button(topMenu, "Close", anim.Toggle, "Menu");
		return main;
	}

	/// <summary>
	/// bar&lt;UiFood&gt;(bars, "Food") makes a filled Image "Food" with a child "Value" carrying
	/// UiFood. show prints Food's fill amount, e.g. "0.60".
	/// </summary>
	static Image bar<T>(GameObject parent, string name) where T : Component {
		Image fill = global::Build.Fill(parent, name);
		global::Build.Go("Value", fill.gameObject).AddComponent<T>();
		return fill;
	}

	static GameObject moreScreen() {
		GameObject more = screen("More");
		mainScript.MusicSlider = volume(more, "Music");
		mainScript.SoundSlider = volume(more, "Sound");
		mainScript.boo = boo;
		// The range runs from the default minimum of 0 to 2 and starts at 1. Each change is passed
		// to OnSpeedUpdate, which is given Boo's animator.
		Slider speed = global::Build.Slider(more, "AnimationSpeed");
		speed.maxValue = 2;
		speed.value = 1;
		AnimatorTestSpeed testSpeed = more.AddComponent<AnimatorTestSpeed>();
		testSpeed.animator = booAnimator;
		speed.onValueChanged.AddListener(testSpeed.OnSpeedUpdate);

		Button notifications = button(more, "Notifications", null);
		// Checked and Unchecked are child images labelled On and Off; a click on the button calls
		// the component's Toggle.
		NotificationsUi ui = notifications.gameObject.AddComponent<NotificationsUi>();
		ui.Checked = global::Build.Image(notifications.gameObject, "Checked").gameObject;
		ui.Checked.AddComponent<ToggleImageColor>();
		ui.Unchecked = global::Build.Image(notifications.gameObject, "Unchecked").gameObject;
		global::Build.Label(ui.Checked, "Text", "On");
		global::Build.Label(ui.Unchecked, "Text", "Off");
		notifications.onClick.AddListener(ui.Toggle);

		button(more, "Restart", mainScript.Restart);
		button(more, "Login", mainScript.Login);
		// The leaderboard button also carries a PlatformEnabler.
		button(more, "Leaderboard", gameCenter.ShowLeaderBoards).gameObject.AddComponent<PlatformEnabler>();
		Button achievements = button(more, "Achievements", gameCenter.ShowAchievements);
		// A Count child under Achievements carries the UiAchievement component.
		global::Build.Go("Count", achievements.gameObject).AddComponent<UiAchievement>();
		button(more, "Restore", switcher.EnableRestoreInAppScene);
		button(more, "Back", switcher.GoBack);
		return more;
	}

	static Slider volume(GameObject parent, string name) {
		GameObject go = global::Build.Go(name, parent);
		UiSliderUpdateText update = go.AddComponent<UiSliderUpdateText>();
		// The Value label is handed to UiSliderUpdateText on the same object.
		update.text = global::Build.Label(go, "Value");
		return go.GetComponent<Slider>();
	}

	// A screen with a home row of category buttons and one shop list per category.
	static void categories(GameObject screen, string[] names, System.Action<GameObject, string> makeList) {
		// Added before any list is made, so makeList callbacks can find it with GetComponent.
		CategorySelect select = screen.AddComponent<CategorySelect>();
		select.HomeCategory = global::Build.Go("Home", screen);
		select.Categories = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++) {
			// A copy per pass. Without it, every lambda would share i and select 5 after a loop
			// over five names. With it, "Sweets" selects 1.
			int index = i;
			button(select.HomeCategory, names[i], () => select.Select(index));
			// Each list is inactive and named after its category, and its index in Categories
			// matches its button's index.
			GameObject list = global::Build.Go(names[i], screen, false);
			makeList(list, names[i]);
			select.Categories[i] = list;
		}
		// Back is added after the category buttons, at the end of the home row.
		button(select.HomeCategory, "Back", switcher.GoBack);
	}

	static GameObject wearScreen() {
		GameObject wear = screen("Wear");
		wear.AddComponent<WearScene>().Touch = touch;
		button(wear, "TouchArea", touch.OnFashionClick, "Boo");
		// One item prefab and one home prefab are shared by all five wear lists.
		GameObject itemPrefab = global::Build.ShopButtonPrefab("Item");
		GameObject backPrefab = global::Build.ShopButtonPrefab("Home");
		// For "head", the list is Wear/head, and WearShopItems loads the data file "Wear/head".
		categories(wear, wearLists, (list, name) => {
			WearShopItems items = list.AddComponent<WearShopItems>();
			items.WearAsset = global::Build.Data("Wear/" + name);
			items.ButtonPrefab = itemPrefab;
			items.BackButtonPrefab = backPrefab;
			items.BackButtonIcon = global::Build.Sprite("back");
			items.BackButtonColor = Color.yellow;
			// Found because categories added CategorySelect before calling this callback.
			items.CategorySelect = wear.GetComponent<CategorySelect>();
			items.FashionManager = fashion;
			items.SceneSwitcher = switcher;
			items.dialog = dialog;
			items.FirebaseManager = firebase;
		});
		return wear;
	}

	static GameObject relaxScreen() {
		GameObject relax = screen("Relax");
		global::Build.Rect(global::Build.Go("Top panel", relax), Screen.width, 200);
		RelaxScene scene = relax.AddComponent<RelaxScene>();
		scene.animator = booAnimator;
		scene.Fade = global::Build.Image(relax, "Fade");
		GameObject toggle = global::Build.Go("Toggle", relax);
		toggle.AddComponent<Image>();
		global::Build.Label(toggle, "Text", "Rest");
		scene.Toggle = toggle.AddComponent<Toggle>();
		// The bool is ignored; every change of the toggle calls ToggleRelax.
		scene.Toggle.onValueChanged.AddListener(on => scene.ToggleRelax());
		button(relax, "Back", switcher.GoBack);
		return relax;
	}

	/// <summary>
	/// The travel screen pairs TravelShopManager, which handles the trip and its info, weather and
	/// health dialogs, with TravelShop2, which shows the destination list.
	/// </summary>
	static GameObject travelScreen() {
		GameObject travel = screen("Travel");
		travel.AddComponent<AudioSource>();
		TravelShopManager manager = travel.AddComponent<TravelShopManager>();
		travel.AddComponent<TravelScript>().Touch = touch;
		manager.Background = background;
		manager.Boo = boo;
		manager.BooAnimator = booAnimator;
		manager.MedicalConfiguration = medicine();
		GameObject shopBlur = blur(travel, "Blur");
		// The manager takes the blur's RawImage, while the shop keeps a second blur object of its
		// own.
		manager.Blur = shopBlur.GetComponent<RawImage>();

		TravelShop2 shop = travel.AddComponent<TravelShop2>();
		shop.dialog = dialog;
		shop.travelShopManager = manager;
		shop.SceneSwitcher = switcher;
		shop.Blur = blur(travel, "ListBlur");

		GameObject top = global::Build.Go("Top panel", travel);
		global::Build.Rect(top, Screen.width, 200);
		global::Build.Label(top, "Title", "Where shall Boo go?");
		GameObject bottom = global::Build.Go("Bottom panel", travel);
		global::Build.Rect(bottom, Screen.width, 300);
		foreach (string name in travelLists) {
			TextAsset asset = global::Build.Data("Travel/" + name);
			// asset is declared inside the loop, so each button keeps its own file; the Asia
			// button loads "Travel/Asia".
			button(bottom, name, () => shop.Load(asset));
		}
		button(bottom, "TouchArea", touch.OnTravelClick, "Boo");
		button(bottom, "Back", switcher.GoBack);
		GameObject top2 = global::Build.Go("Top panel 2", travel);
		global::Build.Rect(top2, Screen.width, 200);
		global::Build.Label(top2, "Title", "Have fun, Boo!");
		GameObject bottom2 = global::Build.Go("Bottom panel 2", travel);
		global::Build.Rect(bottom2, Screen.width, 300);
		button(bottom2, "Home", manager.GoHome, "Go home");
		// The Info button's object is handed to the manager along with the dialog it opens.
		manager.InfoDialogButton = button(bottom2, "Info", manager.ShowInfoDialog).gameObject;

		GameObject paws = global::Build.Go("Paws", travel);
		// Four paw images, Paw0 to Paw3, grouped under Paws for the manager.
		for (int i = 0; i < 4; i++) global::Build.Image(paws, "Paw" + i);
		manager.Paws = paws;

		manager.InfoDialog = global::Build.Go("InfoDialog", travel);
		GameObject scroll = global::Build.Go("Scroll", manager.InfoDialog);
		scroll.AddComponent<ScrollRect>();
		manager.InfoDialogText = global::Build.Label(scroll, "Text");
		button(manager.InfoDialog, "Close", manager.HideInfoDialog);

		manager.WeatherDialog = global::Build.Go("WeatherDialog", travel);
		manager.WeatherDialogText = global::Build.Label(manager.WeatherDialog, "Text");
		button(manager.WeatherDialog, "Go", manager.HideWeatherAndGoToDestination, "Go anyway");
		button(manager.WeatherDialog, "Cancel", manager.HideWeatherDialog);

		manager.HealthDialog = global::Build.Go("HealthDialog", travel);
		manager.HealthDialogText = global::Build.Label(manager.HealthDialog, "Text");
		// Health's only button hides the dialog and goes on to the shop.
		button(manager.HealthDialog, "OK", manager.HideHealthDialogAndShowShop);

		shop.Dialog = global::Build.Go("ListDialog", travel);
		GameObject listScroll = global::Build.Go("Scroll", shop.Dialog);
		listScroll.AddComponent<ScrollRect>();
		shop.List = global::Build.Go("List", listScroll);
		button(shop.Dialog, "Close", shop.Hide);
		// A destination row as a root object: an Image with a "locked" label, then Text and Price
		// labels. It becomes the shop's item prefab.
		GameObject row = global::Build.Go("Destination", null);
		row.AddComponent<Image>();
		row.AddComponent<Button>();
		global::Build.Label(global::Build.Image(row, "Image").gameObject, "Text", "locked");
		global::Build.Label(row, "Text");
		global::Build.Label(row, "Price");
		shop.ItemPrefab = global::Build.Prefab(row);
		return travel;
	}

	/// <summary>
	/// Returns a new array on each call, so doctor and travel hold separate arrays loaded from the
	/// same five paths.
	/// </summary>
	static TextAsset[] medicine() {
		TextAsset[] assets = new TextAsset[medicineLists.Length];
		for (int i = 0; i < assets.Length; i++) assets[i] = global::Build.Data("Medicine/" + medicineLists[i]);
		return assets;
	}

	// One shop list per category, each filled in from its data file.
	static void shops<T>(GameObject screen, string[] names, string folder, System.Action<T> setup) where T : ConsumableShop {
		// One item prefab is shared by every list on the screen.
		GameObject prefab = global::Build.ShopButtonPrefab("Item");
		categories(screen, names, (list, name) => {
			T shop = list.AddComponent<T>();
			// setup runs right after AddComponent, before the common fields are set. For the
			// doctor it sets doctorScene; for food it sets FoodDrag.
			setup(shop);
			// For the doctor's Pills list this loads "Medicine/Pills".
			shop.Configuration = global::Build.Data(folder + "/" + name);
			shop.ButtonPrefab = prefab;
			shop.BackButtonIcon = global::Build.Sprite("back");
			shop.BackButtonColor = Color.yellow;
			shop.CategorySelect = screen.GetComponent<CategorySelect>();
			shop.SceneSwitcher = switcher;
			shop.dialog = dialog;
		});
	}

	static GameObject doctorScreen() {
		GameObject doctor = screen("Doctor");
		DoctorScene scene = doctor.AddComponent<DoctorScene>();
		scene.BooAnimator = booAnimator;
		scene.dialog = dialog;
		scene.MedicalConfiguration = medicine();
		// The curtain starts hidden and carries its own AudioSource.
		GameObject curtain = global::Build.Image(doctor, "Curtain", false).gameObject;
		global::Build.Label(curtain, "Text", "(the curtain is drawn)");
		curtain.AddComponent<AudioSource>();
		scene.Curtain = curtain;
		button(doctor, "TouchArea", touch.OnDoctorClick, "Boo");
		shops<DoctorConsumableShop>(doctor, medicineLists, "Medicine", shop => shop.doctorScene = scene);
		return doctor;
	}

	static GameObject foodScreen() {
		GameObject food = screen("Food");
		food.AddComponent<FoodScene>().Touch = touch;
		GameObject mouth = global::Build.Go("Mouth", food);
		// The mouth sits 300 units above the screen's centre and the dragged food starts 600
		// below. FoodDrag gets the mouth as its target, plus Boo's animator.
		mouth.transform.localPosition = new Vector3(0, 300, 0);
		GameObject dragged = global::Build.Go("FoodDrag", food, false);
		dragged.transform.localPosition = new Vector3(0, -600, 0);
		FoodDrag drag = dragged.AddComponent<FoodDrag>();
		drag.Target = mouth.transform;
		drag.Animator = booAnimator;
		shops<FoodConsumableShop>(food, foodLists, "Food", shop => shop.FoodDrag = drag);
		return food;
	}

	static GameObject playScreen() {
		GameObject play = screen("Play");
		PlayScene scene = play.AddComponent<PlayScene>();
		scene.DogAnimator = booAnimator;
		scene.Dialog = dialog;
		scene.QuestionAsset = global::Build.Data("Quiz/Questions");
		GameObject fish = global::Build.Go("Fish", play);
		scene.FishAnimator = fish.AddComponent<Animator>();
		scene.FishAnimator.Play("Play.play_breath");
		scene.FishAudio = fish.AddComponent<AudioSource>();
		// TouchArea is given the same fish animator that PlayScene uses.
		touch.fishAnimator = scene.FishAnimator;
		scene.TopPanel = global::Build.Rect(global::Build.Go("TopPanel", play), Screen.width, 200);
		scene.BackButton = button(scene.TopPanel.gameObject, "Back", switcher.GoBack);
		GameObject toggle = global::Build.Go("PlayToggle", play);
		toggle.AddComponent<Image>();
		scene.TogglePlayButton = toggle.AddComponent<Toggle>();
		// The toggle is made non-interactable, and a Button on the same object carries clicks to
		// togglePlay.
		scene.TogglePlayButton.interactable = false;
		toggle.AddComponent<Button>().onClick.AddListener(scene.togglePlay);
		global::Build.Label(toggle, "Text", "Play");
		button(play, "TouchArea", touch.OnPlayClick, "Boo");
		scene.QuizButton = button(play, "QuizButton", scene.ShowQuiz, "Quiz").gameObject;
		scene.PexesoButton = button(play, "PexesoButton", scene.ShowPexeso, "Memory").gameObject;
		scene.Blur = blur(play, "Blur");

		GameObject quizPanel = global::Build.Go("Quiz", play, false);
		Quiz quiz = quizPanel.AddComponent<Quiz>();
		scene.Quiz = quiz;
		scene.QuestionNumText = global::Build.Label(quizPanel, "Number");
		quiz.QuestionText = global::Build.Label(quizPanel, "Question");
		quiz.FullAnswerText = global::Build.Label(quizPanel, "FullAnswer");
		quiz.Answer = new Text[4];
		for (int i = 0; i < quiz.Answer.Length; i++) {
			// The answer's Text is the tappable slot, so hiding it hides the tap.
			Text text = global::Build.Label(quizPanel, "Answer" + i);
			// text is declared inside the loop, so each answer passes its own Text to
			// OnAnswerClick.
			text.gameObject.AddComponent<Button>().onClick.AddListener(() => quiz.OnAnswerClick(text));
			quiz.Answer[i] = text;
		}
		quiz.OkButton = button(quizPanel, "OK", scene.NextQuestion, "Next").gameObject;
		button(quizPanel, "Close", scene.HideQuiz);

		GameObject board = global::Build.Go("Pexeso", play, false);
		Pexeso pexeso = board.AddComponent<Pexeso>();
		scene.Pexeso = pexeso;
		pexeso.PlayScene = scene;
		// Twelve pieces and, further down, 12 / 2 = 6 faces, one per pair.
		pexeso.Pieces = new PexesoPiece[12];
		for (int i = 0; i < pexeso.Pieces.Length; i++) {
			Button piece = global::Build.Button(board, "Piece" + i, null, "?");
			PexesoPiece p = piece.gameObject.AddComponent<PexesoPiece>();
			Image front = global::Build.Image(piece.gameObject, "Front");
			// Finds the "?" label from Build.Button: Front has no Text and Back does not exist
			// yet.
			CardFace face = piece.GetComponentInChildren<Text>(true).gameObject.AddComponent<CardFace>();
			face.piece = p;
			face.front = front;
			// Back is a child of Front, so CardFace reads the card as face down while Back is
			// active.
			face.back = global::Build.Image(front.gameObject, "Back").gameObject;
			piece.onClick.AddListener(() => pexeso.OnPieceClick(p));
			pexeso.Pieces[i] = p;
		}
		pexeso.Faces = new Sprite[pexeso.Pieces.Length / 2];
		for (int i = 0; i < pexeso.Faces.Length; i++) pexeso.Faces[i] = global::Build.Sprite("face" + i);
		button(board, "Close", scene.HidePexeso);
		return play;
	}

	static GameObject inAppScreen() {
		GameObject inApp = screen("InApp");
		InAppScene scene = inApp.AddComponent<InAppScene>();
		scene.AllItemsPanel = global::Build.Go("AllItems", inApp);
		// Each button passes its InAppManager product ID to Buy.
		button(scene.AllItemsPanel, "Coins2000", () => scene.Buy(InAppManager.ProductId2000), "2000 coins");
		button(scene.AllItemsPanel, "Coins4800", () => scene.Buy(InAppManager.ProductId4800), "4800 coins");
		button(scene.AllItemsPanel, "Coins15000", () => scene.Buy(InAppManager.ProductId15000), "15000 coins");
		button(scene.AllItemsPanel, "UnlockAll", () => scene.Buy(InAppManager.ProductIdUnlockAllItems), "Unlock all items");
		scene.SpecialOfferPanel = global::Build.Go("SpecialOffer", inApp);
		button(scene.SpecialOfferPanel, "Offer", () => scene.Buy(InAppManager.ProductIdSpecialOffer), "Special offer: 10000 coins");
		scene.RestorePanel = global::Build.Go("Restore", inApp);
		// The restore button also carries RestorePurchaseButton.
		button(scene.RestorePanel, "Restore", scene.Restore, "Restore purchases").gameObject.AddComponent<RestorePurchaseButton>();
		button(inApp, "Back", switcher.GoBack);
		return inApp;
	}

	static GameObject selfieScreen() {
		GameObject selfie = screen("Selfie");
		SelfieScene scene = selfie.AddComponent<SelfieScene>();
		scene.Background = global::Build.Image(selfie, "Frame");
		// Three backgrounds that Previous and Next step through.
		scene.Backgrounds = new Sprite[] { global::Build.Sprite("beach"), global::Build.Sprite("city"), global::Build.Sprite("snow") };
		GameObject mask = global::Build.Go("Mask", selfie);
		mask.AddComponent<Image>();
		scene.Mask = mask.AddComponent<Mask>();
		// The camera image sits inside a 600 by 600 mask; both rects are handed to the scene.
		scene.MaskRect = global::Build.Rect(mask, 600, 600);
		scene.CamImage = global::Build.Go("Camera", mask).AddComponent<RawImage>();
		scene.CamImageRect = (RectTransform)scene.CamImage.transform;
		scene.Polaroid = global::Build.Image(selfie, "Polaroid").gameObject;
		scene.InputField = global::Build.Go("Caption", selfie);
		scene.InputField.AddComponent<InputField>();
		GameObject buttons = global::Build.Go("Buttons", selfie);
		button(buttons, "Previous", scene.PreviousBackground);
		button(buttons, "Next", scene.NextBackground);
		scene.NextCameraButton = button(buttons, "NextCamera", scene.NextCamera, "Switch camera").gameObject;
		// Snap hands the buttons panel to MakeScreenshot2.
		button(buttons, "Snap", () => share.MakeScreenshot2(buttons), "Take a selfie");
		button(buttons, "Back", switcher.GoBack);
		return selfie;
	}

	static GameObject endScreen() {
		GameObject end = screen("End");
		global::Build.Label(end, "Text", "Boo has died.");
		global::Build.Label(end, "Score").gameObject.AddComponent<UiScore>();
		button(end, "Restart", mainScript.Restart, "Start again");
		return end;
	}

	static GameObject messageScreen(string name, string text) {
		// Qualified because the local named screen hides the method.
		GameObject screen = MainScene.screen(name);
		global::Build.Label(screen, "Text", text);
		button(screen, "OK", switcher.GoBack);
		return screen;
	}

	static GameObject randomEventScreen() {
		GameObject randomEvent = screen("RandomEvent");
		RandomEventScene scene = randomEvent.AddComponent<RandomEventScene>();
		scene.polariod1 = global::Build.Go("Found", randomEvent);
		global::Build.Label(scene.polariod1, "Text", "Boo found something!");
		button(scene.polariod1, "EatIt", scene.EatIt, "Eat it");
		// Throw it away also returns with GoBack, while Eat it stays on the screen; the Result
		// panel starts hidden.
		button(scene.polariod1, "ThrowItAway", () => { scene.ThrowItAway(); switcher.GoBack(); }, "Throw it away");
		scene.polariod2 = global::Build.Go("Result", randomEvent, false);
		scene.effectText = global::Build.Label(scene.polariod2, "Effect");
		button(scene.polariod2, "OK", switcher.GoBack);
		return randomEvent;
	}

	static GameObject daysScreen() {
		GameObject days = screen("Days");
		global::Build.Label(days, "Text", "Boo is this many days old:");
		// The Count label carries UiDays.
		global::Build.Label(days, "Count").gameObject.AddComponent<UiDays>();
		button(days, "Back", switcher.GoBack);
		return days;
	}
}

// A memory card's text for `show`: its face's name while it is turned up, "?" while down, empty
// once dismissed.
public class CardFace : MonoBehaviour {
	/// <summary>
	/// piece, front and back are set by playScreen when the card is built.
	/// </summary>
	public PexesoPiece piece;
	public Image front;
	public GameObject back;

	void Update() {
		// Each frame checks in order. A dismissed piece shows nothing, an active back shows "?",
		// and otherwise the front sprite's name shows, e.g. "face3".
		GetComponent<Text>().text = piece.isDismissed() ? "" : back.activeSelf ? "?" : front.sprite.name;
	}
}
