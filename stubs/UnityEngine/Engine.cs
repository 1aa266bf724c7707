// Stand-in for the Unity engine's player loop: messages, frames, coroutines, scenes, Time, Application,
// Debug and Resources. Plain, in-process and single-threaded; the console host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		static List<GameObject> roots = new List<GameObject>();
		static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<Object> toDestroy = new List<Object>();
		static Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static AsyncOperation pendingLoad;
		static bool building;
		static int frame;

		public const float FrameTime = 1f / 60f;

		public static string ActiveScene { get; private set; }
		public static bool QuitRequested { get; set; }
		public static List<Exception> Errors = new List<Exception>();

		public static void RegisterScene(string name, Action builder) { builders[name] = builder; }

		// Destroys every object, scene and asset alike, and starts the clock again; for a new game in the same process.
		public static void Reset() {
			foreach (GameObject root in roots) markDestroyed(root);
			roots.Clear(); behaviours.Clear(); coroutines.Clear(); toDestroy.Clear();
			pendingLoad = null; QuitRequested = false; ActiveScene = null; frame = 0;
			Errors.Clear();
			Time.Reset();
		}

		public static IEnumerable<GameObject> Roots { get { return roots.ToArray(); } }

		internal static void AddRoot(GameObject go) {
			go.inScene = true;
			if (!roots.Contains(go)) roots.Add(go);
			Refresh(go);
		}

		internal static void RemoveRoot(GameObject go) { roots.Remove(go); }

		// Takes an object out of the scene: it becomes an asset (a prefab) that gets no messages and is not found.
		public static GameObject MakeAsset(GameObject go) {
			go.transform.SetParent(null, false);
			roots.Remove(go);
			go.inScene = false;
			Refresh(go);
			return go;
		}

		public static GameObject FindPath(string path) {
			string[] parts = path.Split(new char[] { '/' }, 2);
			foreach (GameObject root in roots) {
				if (root.name != parts[0] || root.destroyed) continue;
				if (parts.Length == 1) return root;
				Transform t = root.transform.Find(parts[1]);
				if (t != null) return t.gameObject;
			}
			return null;
		}

		public static string PathOf(GameObject go) {
			Transform t = go.transform;
			string path = go.name;
			while (t.parentTransform != null) { t = t.parentTransform; path = t.gameObject.name + "/" + path; }
			return path;
		}

		// Scene objects in hierarchy order; with includeInactive false, only those active in the hierarchy.
		public static List<GameObject> SceneObjects(bool includeInactive) {
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject root in roots.ToArray()) walk(root, includeInactive, list);
			return list;
		}

		static void walk(GameObject go, bool includeInactive, List<GameObject> list) {
			if (go.destroyed || (!includeInactive && !go.activeInHierarchy)) return;
			list.Add(go);
			foreach (Transform child in go.transform.children.ToArray()) walk(child.gameObject, includeInactive, list);
		}

		internal static void Register(MonoBehaviour b) { behaviours.Add(b); }

		// Brings every behaviour of the tree in line with its object's state: Awake, OnEnable, OnDisable.
		internal static void Refresh(GameObject go) {
			if (building) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour) RefreshBehaviour((MonoBehaviour)c);
			foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
		}

		internal static void RefreshBehaviour(MonoBehaviour b) {
			if (building || b.destroyed) return;
			if (b.gameObject.activeInHierarchy) {
				if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
				if (!b.live && b.enabled && b.gameObject.activeInHierarchy) { b.live = true; Send(b, "OnEnable"); }
				else if (b.live && !b.enabled) { b.live = false; Send(b, "OnDisable"); }
			} else {
				StopCoroutines(b);
				if (b.live) { b.live = false; Send(b, "OnDisable"); }
			}
		}

		static MethodInfo find(Type type, string message) {
			string key = type.FullName + ":" + message;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == message && mi.GetParameters().Length == (message == "OnApplicationPause" ? 1 : 0)) { m = mi; break; }
			methods[key] = m;
			return m;
		}

		internal static void Send(MonoBehaviour b, string message, params object[] args) {
			MethodInfo m = find(b.GetType(), message);
			if (m == null) return;
			try {
				// The return value is dropped, so a Start or other message declared as returning
				// IEnumerator gets invoked but its body never runs, unlike Unity, which runs such
				// a Start as a coroutine.
				m.Invoke(b, args.Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				LogException(e.InnerException);
			}
		}

		internal static void LogException(Exception e) {
			Errors.Add(e);
			Console.Error.WriteLine("Exception: " + e);
		}

		public static void Destroy(Object obj) {
			if ((object)obj != null && !toDestroy.Contains(obj)) toDestroy.Add(obj);
		}

		static void destroyNow(Object obj) {
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null) {
				go.destroying = true;
				Refresh(go);
				if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
				roots.Remove(go);
				markDestroyed(go);
			} else if (obj is Component) {
				Component c = (Component)obj;
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null) {
					StopCoroutines(b);
					if (b.live) { b.live = false; Send(b, "OnDisable"); }
					behaviours.Remove(b);
					if (b.awoken) Send(b, "OnDestroy");
				}
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			} else {
				obj.destroyed = true;
			}
		}

		static void markDestroyed(GameObject go) {
			go.destroyed = true;
			foreach (Component c in go.components) {
				c.destroyed = true;
				if (c is MonoBehaviour) { StopCoroutines((MonoBehaviour)c); behaviours.Remove((MonoBehaviour)c); if (((MonoBehaviour)c).awoken) Send((MonoBehaviour)c, "OnDestroy"); }
			}
			foreach (Transform child in go.transform.children) markDestroyed(child.gameObject);
		}

		// Copies the whole tree; fields that point into the original tree point into the copy.
		internal static Object Instantiate(Object original) {
			GameObject source = original is Component ? ((Component)original).gameObject : original as GameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(new RefComparer());
			GameObject copy = copyTree(source, map);
			foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
				if (pair.Value is Component && !(pair.Value is Transform)) remap((Component)pair.Value, map);
			copy.name = source.name + "(Clone)";
			bool wasBuilding = building;
			building = true;
			AddRoot(copy);
			building = wasBuilding;
			foreach (Component c in copy.GetComponentsInChildren<Component>(true))
				if (c is MonoBehaviour) Register((MonoBehaviour)c);
			Refresh(copy);
			return map[original];
		}

		static GameObject copyTree(GameObject source, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(source.name, false);
			copy.tag = source.tag;
			copy.active = source.active;
			map[source] = copy;
			Transform st = source.transform, ct = copy.transform;
			ct.localPosition = st.localPosition;
			ct.localEulerAngles = st.localEulerAngles;
			ct.localScale = st.localScale;
			((RectTransform)ct).sizeDelta = ((RectTransform)st).sizeDelta;
			map[st] = ct;
			foreach (Component c in source.components) {
				if (c is Transform || c.destroyed) continue;
				Component cc = (Component)c.ShallowCopy();
				cc.go = copy;
				MonoBehaviour b = cc as MonoBehaviour;
				if (b != null) { b.awoken = false; b.live = false; b.started = false; }
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children) {
				if (child.destroyed) continue;
				GameObject cc = copyTree(child.gameObject, map);
				cc.transform.parentTransform = ct;
				ct.children.Add(cc.transform);
			}
			return copy;
		}

		static void remap(Component c, Dictionary<Object, Object> map) {
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(c);
					Object o = value as Object;
					if ((object)o != null && map.ContainsKey(o)) {
						f.SetValue(c, map[o]);
					} else if (value is UnityEngine.Events.UnityEventBase) {
						f.SetValue(c, ((UnityEngine.Events.UnityEventBase)value).Copy());
					} else if (value is Object[]) {
						Object[] array = (Object[])((Object[])value).Clone();
						for (int i = 0; i < array.Length; i++)
							if ((object)array[i] != null && map.ContainsKey(array[i])) array[i] = map[array[i]];
						f.SetValue(c, array);
					}
				}
			}
		}

		class RefComparer : IEqualityComparer<Object> {
			public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
		}

		// Coroutines run to their first yield at once; a nested IEnumerator runs inside its parent.
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.stack.Push(routine);
			coroutines.Add(co);
			step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner) {
			foreach (Coroutine co in coroutines.ToArray())
				if (co.owner == (object)owner) { co.done = true; coroutines.Remove(co); }
		}

		static void step(Coroutine co) {
			while (!co.done) {
				IEnumerator top = co.stack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				} catch (Exception e) {
					LogException(e);
					more = false;
					co.stack.Clear();
				}
				if (!more) {
					if (co.stack.Count > 0) co.stack.Pop();
					if (co.stack.Count == 0) { co.done = true; coroutines.Remove(co); }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				co.wait = y;
				co.frame = frame;
				if (y is WaitForSeconds) co.until = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
		}

		static void resume(bool endOfFrame) {
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.done) continue;
				object w = co.wait;
				bool ready;
				if (w is WaitForEndOfFrame) ready = endOfFrame;
				else if (endOfFrame) ready = false;
				else if (w is WaitForSeconds) ready = Time.time >= co.until;
				else if (w is Coroutine) ready = ((Coroutine)w).done;
				else if (w is AsyncOperation) ready = ((AsyncOperation)w).isDone;
				else ready = frame > co.frame;
				if (ready) step(co);
			}
		}

		// One frame: Start, Update, coroutines, LateUpdate, end-of-frame coroutines, destroys, scene loads.
		public static void Frame() {
			frame++;
			Time.Advance(FrameTime);
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.live && !b.started) { b.started = true; Send(b, "Start"); }
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.live && b.started) Send(b, "Update");
			resume(false);
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.live && b.started) Send(b, "LateUpdate");
			resume(true);
			Input.EndFrame();
			while (toDestroy.Count > 0) {
				Object[] list = toDestroy.ToArray();
				toDestroy.Clear();
				foreach (Object o in list) destroyNow(o);
			}
			if (pendingLoad != null && pendingLoad.allowSceneActivation) {
				AsyncOperation op = pendingLoad;
				pendingLoad = null;
				load(op.sceneName);
				op.isDone = true;
			}
		}

		public static void Frames(int count) { for (int i = 0; i < count && !QuitRequested; i++) Frame(); }

		public static void Wait(float seconds) { Frames((int)Math.Ceiling(seconds / FrameTime)); }

		// The app goes to the background (true) or comes back (false).
		public static void Pause(bool paused) {
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.destroyed && b.awoken && b.gameObject.activeInHierarchy) Send(b, "OnApplicationPause", paused);
		}

		internal static AsyncOperation RequestLoad(string name) {
			pendingLoad = new AsyncOperation();
			pendingLoad.sceneName = name;
			return pendingLoad;
		}

		// Destroys the current scene's objects and builds the named one; its objects then wake up.
		public static void LoadNow(string name) {
			pendingLoad = null;
			load(name);
		}

		static void load(string name) {
			foreach (GameObject root in roots.ToArray())
				if (!root.dontDestroy) destroyNow(root);
			ActiveScene = name;
			Time.timeSinceLevelLoad = 0;
			building = true;
			try {
				builders[name]();
			} finally {
				building = false;
			}
			foreach (GameObject root in roots.ToArray()) Refresh(root);
		}
	}

	public class YieldInstruction {}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float until;
		internal int frame;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction {}

	public class AsyncOperation : YieldInstruction {
		internal string sceneName;
		public bool allowSceneActivation = true;
		public bool isDone { get; internal set; }
	}

	public static class Time {
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale = 1;
		public static int frameCount { get; private set; }

		internal static void Advance(float step) {
			frameCount++;
			unscaledDeltaTime = step;
			unscaledTime += step;
			// Grows by the fixed frame step rather than by the wall clock as in Unity, so after 60
			// frames it reads 1 second however long they took.
			realtimeSinceStartup += step;
			// Every frame counts as FrameTime of game time, whereas Unity measures how long the
			// frame really took; at timeScale 0.5, for example, deltaTime is 1/120 s on every
			// frame.
			deltaTime = step * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
		}

		internal static void Reset() {
			time = deltaTime = unscaledTime = unscaledDeltaTime = timeSinceLevelLoad = realtimeSinceStartup = 0;
			frameCount = 0;
			timeScale = 1;
		}
	}

	public enum ThreadPriority { Low, BelowNormal, Normal, High }

	public static class Application {
		/// <summary>
		/// Frames advance by FrameTime whatever this holds, whereas Unity uses it to cap the frame
		/// rate.
		/// </summary>
		public static int targetFrameRate;
		public static ThreadPriority backgroundLoadingPriority;

		// The folder BOO_DATA names, else one under the system's temp folder.
		public static string persistentDataPath {
			get {
				string path = Environment.GetEnvironmentVariable("BOO_DATA");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "boo-data");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>
		/// Only sets QuitRequested, which makes Frames stop; in a built player Unity closes the
		/// application.
		/// </summary>
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	public class TextAsset : Object {
		public string text { get; private set; }
		public TextAsset(string text) { this.text = text; }
	}

	public class Texture : Object {
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>
		/// The format and mipmap arguments are ignored, whereas Unity creates the texture in that
		/// format, with or without mipmaps.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) {}
		/// <summary>
		/// Empty body: nothing is copied, whereas Unity copies pixels from the active render target
		/// into the texture.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) {}
	}

	public class Sprite : Object {
		public Texture2D texture { get; private set; }
		/// <summary>
		/// The rect and pivot are ignored and the sprite just holds the texture, whereas Unity uses
		/// them for the sprite's area and pivot point.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
			Sprite s = new Sprite();
			s.texture = texture;
			s.name = texture.name;
			return s;
		}
	}

	// Loads the files of the Resources folder copied beside the program; null where no file is.
	public static class Resources {
		static Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static T Load<T>(string path) where T : Object {
			string key = typeof(T).Name + ":" + path;
			Object found;
			if (cache.TryGetValue(key, out found) && found != null) return (T)found;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string name = Path.GetFileName(path);
			Object asset = null;
			if (typeof(T) == typeof(TextAsset)) {
				string f = existing(file, ".xml", ".txt");
				if (f != null) asset = new TextAsset(File.ReadAllText(f));
			} else if (typeof(T) == typeof(GameObject)) {
				// Only the file's existence is checked and its contents are never read, whereas
				// Unity builds the prefab from its saved data.
				if (File.Exists(file + ".prefab")) {
					// A model prefab: one child holding the skinned mesh, as FashionManager stitches it.
					GameObject model = new GameObject(name);
					GameObject mesh = new GameObject(name + "_mesh");
					mesh.AddComponent<SkinnedMeshRenderer>();
					mesh.transform.SetParent(model.transform, false);
					asset = Engine.MakeAsset(model);
				}
			} else if (typeof(Texture).IsAssignableFrom(typeof(T)) || typeof(T) == typeof(Sprite)) {
				string f = existing(file, ".jpg", ".png", ".jpeg");
				if (f != null) {
					// Every loaded texture or sprite is 1 by 1 and no pixels are read from the
					// file, whereas Unity gives the image's real size and pixels.
					Texture2D tex = new Texture2D(1, 1);
					tex.name = name;
					asset = typeof(T) == typeof(Sprite) ? (Object)Sprite.Create(tex, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f)) : tex;
				}
			}
			if (asset == null) return null;
			asset.name = name;
			cache[key] = asset;
			return (T)asset;
		}

		static string existing(string file, params string[] extensions) {
			foreach (string ext in extensions)
				if (File.Exists(file + ext)) return file + ext;
			return null;
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		// The current scene's objects go at the end of the frame and the registered builder makes the new one.
		public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName); }

		public static AsyncOperation LoadSceneAsync(string sceneName) {
			AsyncOperation op = Engine.RequestLoad(sceneName);
			return op;
		}
	}
}
