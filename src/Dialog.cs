/*
 * Drives a modal panel with a title, one or two action buttons, a close button and a loading view.
 * The shorter ShowDialog overloads fill the missing arguments with null or false and end in the
 * seven-argument one, which shows the panel and its Blur backdrop and rewires button listeners on
 * every call. ShowLoading and HideLoading swap Content and Loading, and every ShowDialog starts by
 * bringing Content back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Dialog : MonoBehaviour {

	public Text Title;

	public Button Button1;
	public Button Button2;
	public Button Button3;


	public Button FbButton;

	public Button Close;

	public GameObject Blur;

	public GameObject Content;
	public GameObject Loading;

	public void ShowDialog(string title, string button1text, UnityAction button1action) {
		ShowDialog (title, button1text, button1action, null, null);
	}

	public void ShowDialog(string title, string button1text, UnityAction button1action, string button2text, UnityAction button2action) {
		ShowDialog (title, button1text, button1action, button2text, button2action, null);
	}
		
	public void ShowDialog(string title, string button1text, UnityAction button1action, string button2text, UnityAction button2action, UnityAction closeAction) {
		ShowDialog (title, button1text, button1action, button2text, button2action, closeAction, false);
	}

	public void ShowDialog(string title, string button1text, UnityAction button1action, string button2text, UnityAction button2action, UnityAction closeAction, bool useFb) {
		HideLoading ();
		this.gameObject.SetActive (true);
		Title.text = title;

		Blur.SetActive (true);
		// With either second-button argument null, only Button1 is shown and it carries the first
		// action.
		if (button2action == null || button2text == null) {
			Button1.gameObject.SetActive (true);
			Button2.gameObject.SetActive (false);
			Button3.gameObject.SetActive (false);
			FbButton.gameObject.SetActive (false);

			Button1.GetComponentInChildren<Text> ().text = button1text;

			// Old listeners are cleared so a reused button never fires actions from an earlier
			// dialog.
			Button1.onClick.RemoveAllListeners ();
			Button2.onClick.RemoveAllListeners ();
			Button3.onClick.RemoveAllListeners ();
			FbButton.onClick.RemoveAllListeners ();

			Button1.onClick.AddListener (button1action);
		} else {
			// Two-button layout: the first action moves to Button2, and the second goes on Button3
			// or, with useFb, on FbButton, whose label is left unchanged.
			Button1.gameObject.SetActive (false);
			Button2.gameObject.SetActive (true);
			Button3.gameObject.SetActive (false);
			FbButton.gameObject.SetActive (false);

			Button useButton = useFb ? FbButton : Button3;

			useButton.gameObject.SetActive (true);

			Button2.GetComponentInChildren<Text> ().text = button1text;
			if (!useFb) {
				Button3.GetComponentInChildren<Text> ().text = button2text;
			}

			// Only the buttons in use are cleared here; the hidden one keeps its listeners.
			Button1.onClick.RemoveAllListeners ();
			Button2.onClick.RemoveAllListeners ();
			useButton.onClick.RemoveAllListeners ();

			Button2.onClick.AddListener (button1action);
			useButton.onClick.AddListener (button2action);
		}

		// Without a closeAction the close button just hides the dialog.
		Close.onClick.RemoveAllListeners ();
		if (closeAction != null) {
			Close.onClick.AddListener (closeAction);
		} else {
			Close.onClick.AddListener (delegate() {
				Hide ();
			});
		}
	}

	public void Hide() {
		Blur.SetActive (false);
		// Hiding deactivates this GameObject, which the next ShowDialog reactivates.
		this.gameObject.SetActive (false);
	}

	public void ShowLoading() {
		Content.SetActive (false);
		Loading.SetActive (true);
	}

	public void HideLoading() {
		Content.SetActive (true);
		Loading.SetActive (false);
	}
}
