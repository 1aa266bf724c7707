/*
 * Spawns a FloatingText showing a health change over the object named skin_head.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatingTextManager : MonoBehaviour {
	public GameObject FloatingTextPrefab;
	public RectTransform CanvasRectTransform;
	
	public void Spawn(double add, double whole) {
		FloatingText floatingText = Instantiate(FloatingTextPrefab).GetComponent<FloatingText>();
		floatingText.transform.SetParent (this.transform, false);

		floatingText.SetText (add, whole);

		GameObject gameObject = GameObject.Find("skin_head");
		Vector2 screenPosition = Camera.main.WorldToViewportPoint(gameObject.transform.position);

		// Viewport coordinates run 0 to 1 and are shifted to a canvas-centred range: with an
		// 800-wide canvas, x 0.5 gives 0 and 0.75 gives 200.
		Vector2 position = new Vector2 (screenPosition.x*CanvasRectTransform.sizeDelta.x-CanvasRectTransform.sizeDelta.x*0.5f, screenPosition.y*CanvasRectTransform.sizeDelta.y-CanvasRectTransform.sizeDelta.y*0.5f);
		floatingText.SetPosition (position);
	}
}
