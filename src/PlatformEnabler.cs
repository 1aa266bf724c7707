using UnityEngine;

/// <summary>
/// Only the Android flag decides whether this object stays active.
/// </summary>
public class PlatformEnabler : MonoBehaviour {
	public bool Android = true;
	public bool Ios = true;

	void Awake () {
		gameObject.SetActive (Android);
	}
}
