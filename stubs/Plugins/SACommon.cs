// Stand-in for the SA.Common plugin library: the MonoBehaviour singleton pattern and the result model.
using UnityEngine;

namespace SA.Common.Pattern {
	public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
		static T instance;

		public static T Instance {
			get {
				if (instance == null) {
					instance = Object.FindObjectOfType<T>();
					if (instance == null) {
						instance = new GameObject(typeof(T).Name).AddComponent<T>();
						Object.DontDestroyOnLoad(instance.gameObject);
					}
				}
				return instance;
			}
		}
	}
}

namespace SA.Common.Models {
	public class Error {
		public int Code;
		public string Message;
	}

	public class Result {
		public Error Error;
		public bool IsSucceeded { get { return Error == null; } }
	}
}
