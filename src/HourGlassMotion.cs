using UnityEngine;

public class HourGlassMotion : MonoBehaviour {

	float timer;
	bool waiting;
	// Use this for initialization

	void OnEnable() {
		timer = 0;
		waiting = true;
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		timer += Time.unscaledDeltaTime;

		// Alternates one-second phases, held at 0 and then turning from 0 to 180; OnEnable starts
		// in the held phase.
		if (timer >=1 ) {
			timer = 0;
			waiting = !waiting;
		}

		Vector3 a = transform.localEulerAngles;

		if (!waiting) {
			a.z = Mathfx.Berp(0, 180, timer);
		} else {
			a.z = 0;
		}

		

		transform.localEulerAngles = a;
	}
}
