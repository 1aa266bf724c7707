// Stand-in for UnityEngine.Animator: no animation runs; Play/CrossFade set the current state, a trigger plays a
// state of its name for one second and then the animator is back in its state; bools change nothing.
using System.Collections.Generic;

namespace UnityEngine {
	public struct AnimatorStateInfo {
		public int fullPathHash { get; internal set; }
		public int shortNameHash { get; internal set; }
		// True for the full path ("Base.Play.play_breath") or its last part ("play_breath").
		public bool IsName(string name) {
			int hash = Animator.StringToHash(name);
			return hash == fullPathHash || hash == shortNameHash;
		}
	}

	public class Animator : Behaviour {
		static Dictionary<int, string> names = new Dictionary<int, string>();
		AnimatorStateInfo state, triggered;
		float triggeredUntil = -1;
		public float speed = 1f;
		public string LastTrigger;

		// FNV-1a: stable across runs; the name is remembered so a hash can be resolved back.
		public static int StringToHash(string name) {
			uint h = 2166136261;
			foreach (char c in name) { h ^= c; h *= 16777619; }
			names[(int)h] = name;
			return (int)h;
		}

		public void Play(string stateName) { Play(StringToHash(stateName)); }
		public void Play(int stateNameHash) {
			string name;
			triggeredUntil = -1;
			state.fullPathHash = stateNameHash;
			state.shortNameHash = names.TryGetValue(stateNameHash, out name) ? StringToHash(name.Substring(name.LastIndexOf('.') + 1)) : stateNameHash;
		}
		public void CrossFade(int stateNameHash, float transitionDuration, int layer) { Play(stateNameHash); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return Time.time < triggeredUntil ? triggered : state; }
		public void SetTrigger(string name) {
			LastTrigger = name;
			triggered.fullPathHash = triggered.shortNameHash = StringToHash(name);
			triggeredUntil = Time.time + 1f;
		}
		// No state depends on a bool here, so setting one changes nothing.
		public void SetBool(string name, bool value) {}
	}
}
