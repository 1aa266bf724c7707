using UnityEngine;

public class GreenHead : MonoBehaviour {
	private float t;
	private Renderer headRenderer;
	public Color GoodColor = Color.white;
	public Color BadColor = Color.green;

	// Use this for initialization
	void Start () {
		headRenderer = this.GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update () {
		// t is 0 at an average of 0.1 or below and 1 at 0.2 or above; an average of 0.15 gives
		// 0.5.
		t = Mathf.Clamp01((float)((SerializableSingleton<GameState>.instance.ParamAverage() - 0.1)/0.1));
		headRenderer.material.color = Mathfx.Lerp(BadColor, GoodColor, t );
	}
}
