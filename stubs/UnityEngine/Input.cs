// Stand-in for UnityEngine.Input: answers what the host set (mouse position, key presses); no axis moves.
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input {
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; set; }
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
		// The console has no stick or arrow keys: no axis is ever moved.
		public static float GetAxis(string axisName) { return 0f; }
		public static void PressKey(KeyCode key) { pressed.Add(key); }
		// Called by the frame loop at the end of each frame: a key press lasts one frame.
		internal static void EndFrame() { pressed.Clear(); }
	}
}
