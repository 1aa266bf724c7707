using UnityEngine;

public class Rotate : MonoBehaviour {

	public float rotationSpeed = 180f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Full input turns rotationSpeed degrees per second.
		float horizontal = Input.GetAxis("Horizontal");

		if (horizontal != 0)
		{
			Vector3 rotate = transform.localEulerAngles;
			rotate.y += horizontal * rotationSpeed * Time.deltaTime;

			transform.localEulerAngles = rotate;
		}
	}
}
