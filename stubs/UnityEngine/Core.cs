// Stand-in for the core of the Unity engine: objects, game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class RequireComponent : Attribute {
		public Type m_Type0;
		/// <summary>
		/// This stub takes one required type per attribute, while Unity's RequireComponent also has
		/// constructors for two or three (m_Type1, m_Type2).
		/// </summary>
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public class ExecuteInEditMode : Attribute {}

	// Unity's null semantics: a destroyed object compares equal to null and is false.
	public class Object {
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && this == null; }

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

		public static void Destroy(Object obj) { Engine.Destroy(obj); }

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			// For a child, this stub marks its root, so the whole hierarchy is kept. Unity applies
			// DontDestroyOnLoad only to root objects and warns for a child.
			go.transform.root.gameObject.dontDestroy = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		public static Object Instantiate(Object original) { return Engine.Instantiate(original); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object FindObjectOfType(Type type) {
			foreach (GameObject go in Engine.SceneObjects(false))
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool inScene;      // a root that belongs to the scene (not an asset)
		internal bool destroying;
		internal bool dontDestroy;
		Transform t;

		public string tag = "Untagged";

		public GameObject() : this("New Game Object") {}

		public GameObject(string name) : this(name, true) {}

		internal GameObject(string name, bool joinScene) {
			this.name = name;
			// Every object here gets a RectTransform as its transform, while in Unity a plain
			// GameObject gets a Transform.
			t = new RectTransform();
			t.go = this;
			components.Add(t);
			if (joinScene) Engine.AddRoot(this);
		}

		public Transform transform { get { return t; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get {
				if (!active || destroying || destroyed) return false;
				return t.parentTransform == null ? inScene : t.parentTransform.go.activeInHierarchy;
			}
		}

		public void SetActive(bool value) {
			if (active == value) return;
			active = value;
			Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type) {
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour) Engine.Register((MonoBehaviour)c);
			Engine.Refresh(this);
			return c;
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T GetComponent<T>() {
			foreach (Component c in components)
				if (c is T && !c.destroyed) return (T)(object)c;
			return default(T);
		}

		public T[] GetComponents<T>() {
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (c is T && !c.destroyed) list.Add((T)(object)c);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive) {
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			List<T> list = new List<T>();
			collect(this, includeInactive, list);
			return list.ToArray();
		}

		static void collect<T>(GameObject go, bool includeInactive, List<T> list) {
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.components)
				if (c is T && !c.destroyed) list.Add((T)(object)c);
			foreach (Transform child in go.t.children)
				collect(child.go, includeInactive, list);
		}

		public static GameObject Find(string name) {
			if (name.Contains("/")) {
				GameObject go = Engine.FindPath(name.TrimStart('/'));
				return go != null && go.activeInHierarchy ? go : null;
			}
			foreach (GameObject go in Engine.SceneObjects(false))
				if (go.name == name) return go;
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives null here and an empty array below, unlike Unity, which
		/// throws for an undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) {
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Engine.SceneObjects(false))
				if (go.tag == tag) list.Add(go);
			return list.ToArray();
		}
	}

	public class Component : Object {
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component {
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				if (this is MonoBehaviour) Engine.RefreshBehaviour((MonoBehaviour)this);
			}
		}

		public bool isActiveAndEnabled { get { return isEnabled && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool live;      // OnEnable called and OnDisable not yet
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
	}

	public class Transform : Component, IEnumerable {
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		Vector3 localPos;
		Vector3 localEuler;
		Vector3 scale = new Vector3(1, 1, 1);

		public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public void SetParent(Transform newParent) { SetParent(newParent, true); }

		public void SetParent(Transform newParent, bool worldPositionStays) {
			Vector3 world = position;
			bool scene = root.go.inScene;
			if (parentTransform != null) parentTransform.children.Remove(this);
			else Engine.RemoveRoot(go);
			parentTransform = newParent;
			if (newParent != null) {
				newParent.children.Add(this);
			} else {
				go.inScene = scene;
				if (scene) Engine.AddRoot(go);
			}
			// Only the world position is kept. Unity's SetParent with worldPositionStays also
			// keeps the world rotation and scale.
			if (worldPositionStays) position = world;
			Engine.Refresh(go);
		}

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }

		// Positions simply add up along the parents (no rotation or scale), which is all the game needs.
		public Vector3 position {
			get { return parentTransform == null ? localPos : parentTransform.position + localPos; }
			set { localPos = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Vector3 localEulerAngles { get { return localEuler; } set { localEuler = value; } }

		public Vector3 eulerAngles {
			// World angles are the parents' Euler angles added component by component, unlike
			// Unity, which composes the rotations as quaternions. A parent at (0, 90, 0) with a
			// child at (30, 0, 0) gives (30, 90, 0).
			get { return parentTransform == null ? localEuler : parentTransform.eulerAngles + localEuler; }
			set { localEuler = parentTransform == null ? value : value - parentTransform.eulerAngles; }
		}

		public Quaternion localRotation { get { return Quaternion.Euler(localEuler.x, localEuler.y, localEuler.z); } set { localEuler = value.eulerAngles; } }

		public Quaternion rotation { get { Vector3 e = eulerAngles; return Quaternion.Euler(e.x, e.y, e.z); } set { eulerAngles = value.eulerAngles; } }

		public Vector3 localScale { get { return scale; } set { scale = value; } }

		// The direction the yaw and pitch of the world angles point to.
		public Vector3 forward {
			get {
				Vector3 e = eulerAngles * Mathf.Deg2Rad;
				return new Vector3(Mathf.Sin(e.y) * Mathf.Cos(e.x), -Mathf.Sin(e.x), Mathf.Cos(e.y) * Mathf.Cos(e.x));
			}
			set {
				float yaw = Mathf.Atan2(value.x, value.z) * Mathf.Rad2Deg;
				float pitch = -Mathf.Atan2(value.y, Mathf.Sqrt(value.x * value.x + value.z * value.z)) * Mathf.Rad2Deg;
				eulerAngles = new Vector3(pitch, yaw, 0);
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		// A path of child names, inactive children too.
		public Transform Find(string path) {
			Transform current = this;
			foreach (string part in path.Split('/')) {
				Transform next = null;
				foreach (Transform child in current.children)
					if (child.go.name == part && !child.destroyed) { next = child; break; }
				if (next == null) return null;
				current = next;
			}
			return current;
		}

		public Transform FindChild(string path) { return Find(path); }

		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
	}

	public class RectTransform : Transform {
		Vector2 size;

		public Vector2 anchoredPosition {
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Vector2 sizeDelta { get { return size; } set { size = value; } }

		/// <summary>
		/// The rect is always centred, since the pivot is fixed in the middle here, while Unity's
		/// rect moves with the pivot. A sizeDelta of (100, 40) gives x -50, y -20, width 100 and
		/// height 40.
		/// </summary>
		public Rect rect { get { return new Rect(-size.x / 2, -size.y / 2, size.x, size.y); } }

		// Anchors at one point with the pivot in the middle: the offsets are the corners.
		public Vector2 offsetMin {
			get { return anchoredPosition - size / 2; }
			set { Vector2 max = offsetMax; size = max - value; anchoredPosition = (max + value) / 2; }
		}

		public Vector2 offsetMax {
			get { return anchoredPosition + size / 2; }
			set { Vector2 min = offsetMin; size = value - min; anchoredPosition = (value + min) / 2; }
		}
	}
}
