/*
 * Serializable data for one screen: its objects, Boo's pose, background, shadow and trigger.
 */
using UnityEngine;

[System.Serializable]
public class Scene  {
	public Vector3 Position;
	public Vector3 Rotation;
	public GameObject[] Objects;
	public string Background;
	public bool Shadow;
	public string Trigger;
}
