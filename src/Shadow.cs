/*
 * Runs after animation each frame: it turns the object to face from bone1 toward bone2 on the
 * ground plane, then places it 0.04 units behind bone3 at local height 0.
 */
using UnityEngine;

public class Shadow : MonoBehaviour {
	
	public Transform bone1;
	public Transform bone2;
	public Transform bone3;
	
	// Update is called once per frame
	void LateUpdate () {
		Vector3 direction = bone2.position - bone1.position;
		direction.y = 0;
		direction.Normalize();

		transform.forward = direction;
		transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, 0); 

		Vector3 pos = bone3.position - direction * 0.04f;
		transform.position = pos;
		transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
	}
}
