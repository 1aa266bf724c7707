using UnityEngine;

// The scene's T, made on its own object on first use when the scene has none.
public class Boo_Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	private static T instance;

	public static T Instance {
		get {
			// Unity null: a destroyed instance (e.g. after a scene load) is looked up again.
			if (instance == null) {
				instance = Object.FindObjectOfType<T>();
				if (instance == null)
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return instance;
		}
	}
}
