// Small helpers to place the game's components the way the Unity editor would: objects, UI parts,
// prefabs and the data files the inspector would have filled in.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Build {
	public static GameObject Go(string name, GameObject parent, bool active = true) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return go;
	}

	public static RectTransform Rect(GameObject go, float width, float height) {
		RectTransform rt = (RectTransform)go.transform;
		rt.sizeDelta = new Vector2(width, height);
		return rt;
	}

	public static Text Label(GameObject parent, string name, string text = "") {
		Text label = Go(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	public static Image Image(GameObject parent, string name, bool active = true) {
		return Go(name, parent, active).AddComponent<Image>();
	}

	// A bar whose fill shows a value; the player prints its amount.
	public static Image Fill(GameObject parent, string name) {
		Image image = Image(parent, name);
		image.type = UnityEngine.UI.Image.Type.Filled;
		return image;
	}

	public static Button Button(GameObject parent, string name, UnityAction onClick, string label = null, bool active = true) {
		GameObject go = Go(name, parent, active);
		go.AddComponent<Image>();
		Button button = go.AddComponent<Button>();
		if (onClick != null) button.onClick.AddListener(onClick);
		if (label != null) Label(go, "Text", label);
		return button;
	}

	// The full-screen blurred backdrop behind dialogs (the game's Blur script on a RawImage).
	public static GameObject Blur(GameObject parent, string name, Camera cam) {
		GameObject go = Go(name, parent, false);
		go.AddComponent<global::Blur>().Cam = cam;
		return go;
	}

	public static Slider Slider(GameObject parent, string name) {
		return Go(name, parent).AddComponent<Slider>();
	}

	public static TextAsset Data(string path) {
		return Resources.Load<TextAsset>(path);
	}

	public static Sprite Sprite(string name) {
		Texture2D texture = new Texture2D(1, 1);
		texture.name = name;
		return UnityEngine.Sprite.Create(texture, new UnityEngine.Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
	}

	public static GameObject Prefab(GameObject go) {
		return Engine.MakeAsset(go);
	}

	// A shop button as ConsumableShop and WearShopItems expect it: Icon, Fill, Badge, LongBadge/Text, NotSeen.
	public static GameObject ShopButtonPrefab(string name) {
		GameObject go = Go(name, null);
		go.AddComponent<Image>();
		go.AddComponent<Button>();
		Toggle toggle = go.AddComponent<Toggle>();
		toggle.interactable = false;
		go.AddComponent<OnClick>();
		Image(go, "Icon");
		Image(go, "Fill");
		Label(Image(go, "Badge", false).gameObject, "Text", "locked");
		Label(Go("LongBadge", go, false), "Text");
		Label(Image(go, "NotSeen", false).gameObject, "Text", "new");
		return Prefab(go);
	}
}
