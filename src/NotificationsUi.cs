/*
 * Shows a checked or unchecked box for the notifications setting in GameSettings, and flips that
 * setting on Toggle.
 */
using UnityEngine;

public class NotificationsUi : MonoBehaviour {
	public GameObject Unchecked;
	public GameObject Checked;
	
	void Start() {
		Checked.SetActive(SerializableSingleton<GameSettings>.instance.Notifications);
		Unchecked.SetActive(!SerializableSingleton<GameSettings>.instance.Notifications);
	}
	
	public void Toggle() {
		// The setting is flipped first so both objects below show the new value, with exactly one
		// of them active.
		SerializableSingleton<GameSettings>.instance.Notifications = !SerializableSingleton<GameSettings>.instance.Notifications;
		
		Checked.SetActive(SerializableSingleton<GameSettings>.instance.Notifications);
		Unchecked.SetActive(!SerializableSingleton<GameSettings>.instance.Notifications);
	}
}
