using UnityEngine;

public class WearScene : MonoBehaviour {

    private float time;

    public TouchArea Touch;

	// Use this for initialization
	void Start () {
        // Unscaled time keeps the random 3 to 6 s OnFashionClick interval running even when
        // timeScale is 0.
        time = Time.unscaledTime + Random.Range(3f, 6f);
	}
	
	// Update is called once per frame
	void Update () {
        if(Time.unscaledTime >= time)
        {
            time = Time.unscaledTime + Random.Range(3f, 6f);
            Touch.OnFashionClick();
        }
	}
}
