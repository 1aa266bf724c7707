// Stand-in for UnityEngine.Events: UnityAction delegates and UnityEvent listener lists.
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase {
		// Used by Object.Instantiate: a clone of the same type with its own list of the same listeners.
		internal abstract UnityEventBase Copy();
	}

	public class UnityEvent : UnityEventBase {
		List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
		internal override UnityEventBase Copy() {
			UnityEvent copy = (UnityEvent)MemberwiseClone();
			copy.calls = new List<UnityAction>(calls);
			return copy;
		}
	}

	public class UnityEvent<T0> : UnityEventBase {
		List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
		internal override UnityEventBase Copy() {
			UnityEvent<T0> copy = (UnityEvent<T0>)MemberwiseClone();
			copy.calls = new List<UnityAction<T0>>(calls);
			return copy;
		}
	}
}
