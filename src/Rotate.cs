using UnityEngine;

public class Rotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Rotates at the axis value in degrees per second, so full input turns only 1 degree per
		// second.
		float horizontal = Input.GetAxis("Horizontal");

		if (horizontal != 0)
		{
			Vector3 rotate = transform.localEulerAngles;
			rotate.y += horizontal * Time.deltaTime;

			transform.localEulerAngles = rotate;
		}
	}
}
