// The part of Unity that runs the game: it registers the scenes, loads Landing, runs frames and
// carries out the console commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Boots the game by registering four scene builders with Engine, loading Landing and running
/// frames, then works it as a text console. Run splits a line into a command word and the rest and
/// sends it to a handler. After any command that returns no refusal text, it runs FramesPerCommand
/// frames. Objects are named by slash-separated paths: PathOf builds them and Find resolves them,
/// and a name that several siblings share takes a zero-based #n suffix. click, drag, slide and type
/// act only on objects that exist and are active in the hierarchy, and show lists the active Texts
/// and filled Images.
/// </summary>
public static class Host {
	/// <summary>
	/// Frames run once after boot and once after each accepted command, before the next command's
	/// output is read.
	/// </summary>
	const int FramesPerCommand = 5;

	public static void Boot() {
		// Each scene name is tied to the method that builds it; Landing is then loaded and run for
		// the same frame count a command gets, so its objects exist before the first command.
		Engine.Reset();
		Engine.RegisterScene("Landing", Scenes.Landing);
		Engine.RegisterScene("TutorialIos", Scenes.Tutorial);
		Engine.RegisterScene("Main", MainScene.Build);
		Engine.RegisterScene("LoginScene", Scenes.Login);
		Engine.LoadNow("Landing");
		Engine.Frames(FramesPerCommand);
	}

	// Carries out one command line and returns what it prints.
	public static string Run(string line) {
		// At most two parts: the command word and everything after it. For "type PATH hello
		// world", words[0] is "type" and words[1] holds "PATH hello world", so the value keeps its
		// spaces.
		string[] words = line.Trim().Split(new char[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		// A blank line prints nothing and runs no frames.
		if (words.Length == 0) return "";
		string rest = words.Length > 1 ? words[1].Trim() : "";
		string result = "";
		switch (words[0]) {
		case "click":
			result = click(rest);
			break;
		case "drag":
			result = drag(rest);
			break;
		case "slide":
		case "type":
			result = setValue(words[0], rest);
			break;
		case "key":
			if (rest != "escape") return "unknown key: " + rest;
			Input.PressKey(KeyCode.Escape);
			break;
		case "wait":
			float seconds;
			// Invariant culture, so "0.5" means half a second whatever the machine's locale.
			if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) return "wait takes seconds";
			Engine.Wait(seconds);
			break;
		case "away":
			double hours;
			if (!double.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out hours)) return "away takes hours";
			// The clock offset is moved while the engine is paused, and then play resumes; "away
			// 2.5" adds two and a half hours.
			Engine.Pause(true);
			UnbiasedTime.Offset += TimeSpan.FromHours(hours);
			Engine.Pause(false);
			break;
		case "show":
			// show and quit return before the frame step, so neither of them advances time.
			return Show();
		case "quit":
			Quit();
			return "";
		default:
			return "unknown command: " + words[0];
		}
		// A refused command changes nothing, not even the time.
		if (result.Length == 0) Engine.Frames(FramesPerCommand);
		// Empty after an accepted command, otherwise the refusal text from the handler.
		return result;
	}

	public static void Quit() {
		// Pauses first, so no further frames run once QuitRequested is raised.
		Engine.Pause(true);
		Engine.QuitRequested = true;
	}

	// Each active Text with its path, and each active filled Image with its amount.
	public static string Show() {
		// The first line names the active scene, e.g. "[Main]", then one line per object, such as
		// "PATH: text" or "PATH: 0.75" for a fill. Newlines in a Text become " | " so each object
		// stays on one output line.
		StringBuilder sb = new StringBuilder();
		sb.AppendLine("[" + Engine.ActiveScene + "]");
		foreach (GameObject go in Engine.SceneObjects(false)) {
			Text text = go.GetComponent<Text>();
			if (text != null && text.isActiveAndEnabled) sb.AppendLine(PathOf(go) + ": " + text.text.Replace("\n", " | "));
			Image image = go.GetComponent<Image>();
			// Only Filled images print, so plain icons and backgrounds are left out.
			if (image != null && image.isActiveAndEnabled && image.type == Image.Type.Filled)
				sb.AppendLine(PathOf(go) + ": " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
		}
		return sb.ToString();
	}

	// A scene path; a name that several siblings share takes #n (from 0) to pick one.
	public static string PathOf(GameObject go) {
		// Walks from the object up to its root and prepends each part. With sibling children A, B,
		// A, the first A becomes "A#0", the second "A#1", and B stays "B".
		string path = null;
		for (Transform t = go.transform; t != null; t = t.parent) {
			string part = t.gameObject.name;
			// A root has no parent, so its siblings are the engine's root objects.
			IEnumerable<GameObject> siblings = t.parent == null ? Engine.Roots : children(t.parent);
			int index = 0, count = 0;
			foreach (GameObject s in siblings) {
				if (s.name != part) continue;
				if (s == t.gameObject) index = count;
				count++;
			}
			// Names that are unique among siblings get no suffix; Find reads a missing suffix as
			// #0.
			if (count > 1) part += "#" + index;
			path = path == null ? part : part + "/" + path;
		}
		return path;
	}

	/// <summary>
	/// Inverse of PathOf: it descends one level per slash-separated part and returns null as soon
	/// as a part matches nothing.
	/// </summary>
	public static GameObject Find(string path) {
		IEnumerable<GameObject> level = Engine.Roots;
		GameObject found = null;
		foreach (string part in path.Split('/')) {
			string name = part;
			int index = 0;
			int hash = part.LastIndexOf('#');
			// hash > 0 keeps a name that starts with # whole. If the text after # does not parse,
			// the whole part is looked up as the name, and index stays 0.
			if (hash > 0 && int.TryParse(part.Substring(hash + 1), out index)) name = part.Substring(0, hash);
			found = null;
			foreach (GameObject go in level) {
				if (go.name != name) continue;
				// Counts down over the same-named siblings: "A#1" skips the first A and takes the
				// second.
				if (index-- == 0) { found = go; break; }
			}
			if (found == null) return null;
			level = children(found.transform);
		}
		return found;
	}

	/// <summary>
	/// Yields direct children in transform order, the same order PathOf counts siblings in.
	/// </summary>
	static IEnumerable<GameObject> children(Transform t) {
		foreach (Transform child in t) if (child != null) yield return child.gameObject;
	}

	static GameObject active(string path, out string refusal) {
		GameObject go = Find(path);
		// An object under an inactive parent is refused too, since activeInHierarchy covers the
		// whole chain.
		refusal = go == null ? "no object at " + path : !go.activeInHierarchy ? path + " is not active" : null;
		return refusal == null ? go : null;
	}

	static string click(string path) {
		string refusal;
		GameObject go = active(path, out refusal);
		if (go == null) return refusal;
		// Every click handler on the object is called with a fresh event; an object with none is
		// refused rather than ignored.
		IPointerClickHandler[] handlers = go.GetComponents<IPointerClickHandler>();
		if (handlers.Length == 0) return path + " takes no click";
		foreach (IPointerClickHandler handler in handlers) handler.OnPointerClick(new PointerEventData());
		return "";
	}

	static string drag(string args) {
		// Exactly one space must separate the two paths, e.g. "drag SOURCE TARGET".
		string[] paths = args.Split(' ');
		if (paths.Length != 2) return "drag takes PATH TO";
		string refusal;
		GameObject from = active(paths[0], out refusal);
		if (from == null) return refusal;
		GameObject to = active(paths[1], out refusal);
		if (to == null) return refusal;
		PointerEventData data = new PointerEventData();
		// Only the source object's handlers run. The target supplies a position only: the mouse
		// sits on the source for begin and on the target for the drag and end calls.
		Input.mousePosition = from.transform.position;
		foreach (IBeginDragHandler h in from.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(data);
		Input.mousePosition = to.transform.position;
		foreach (IDragHandler h in from.GetComponents<IDragHandler>()) h.OnDrag(data);
		foreach (IEndDragHandler h in from.GetComponents<IEndDragHandler>()) h.OnEndDrag(data);
		return "";
	}

	static string setValue(string command, string args) {
		// Splits at the first space, so the value is everything after it. "type PATH hello there"
		// sets the text "hello there".
		int space = args.IndexOf(' ');
		if (space < 0) return command + " takes PATH VALUE";
		string path = args.Substring(0, space), value = args.Substring(space + 1);
		string refusal;
		GameObject go = active(path, out refusal);
		if (go == null) return refusal;
		if (command == "type") {
			InputField field = go.GetComponent<InputField>();
			if (field == null) return path + " is no input field";
			field.text = value;
			return "";
		}
		// The object is checked for a Slider before the value is parsed, so a wrong target is
		// reported ahead of a bad number.
		Slider slider = go.GetComponent<Slider>();
		float number;
		if (slider == null) return path + " is no slider";
		if (!float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) return "slide takes a number";
		slider.value = number;
		return "";
	}
}
