// Stand-in for UnityEngine.Input: answers what the host set (mouse position, key presses, axes).
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input {
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition { get; set; }
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static void PressKey(KeyCode key) { pressed.Add(key); }
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		// Called by the frame loop at the end of each frame: a key press lasts one frame.
		internal static void EndFrame() { pressed.Clear(); }
	}
}
