using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The account screen: logs in or creates an account through BooFirebaseManager; on success the
/// e-mail becomes the shop's user and Main opens, on failure the message stays on screen.
/// </summary>
public class LoginScene : MonoBehaviour {

	public InputField Email;
	public InputField Password;
	public Text Message;
	public BooFirebaseManager FirebaseManager;

	void OnEnable() {
		Message.text = string.Empty;
	}

	public void Login() {
		FirebaseManager.Login(Email.text, Password.text, OnFinished);
	}

	public void CreateAccount() {
		FirebaseManager.CreateAccount(Email.text, Password.text, OnFinished);
	}

	void OnFinished(bool success, string message) {
		if (success) {
			SerializableSingleton<ShopState>.instance.User = Email.text;
			SerializableSingleton<ShopState>.instance.Save();
			SceneManager.LoadScene("Main");
		} else {
			Message.text = message;
		}
	}
}
