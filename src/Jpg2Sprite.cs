using UnityEngine;

public static class Jpg2Sprite {
	// The sprite of the image at a Resources path, or null when there is none.
	public static Sprite LoadImage(string path) {
		Texture2D tex = Resources.Load<Texture2D>(path);
		if (tex == null)
			return null;
		return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
	}
}
