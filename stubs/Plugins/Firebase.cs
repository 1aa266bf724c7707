// Stand-in for the SimpleFirebaseUnity plugin: a small in-process realtime database (a tree of nodes per host), no network.
using System;
using System.Collections;
using System.Collections.Generic;

namespace SimpleFirebaseUnity {
	public class DataSnapshot {
		public object RawValue;
		public List<string> Keys;
	}

	public class FirebaseError {
		public string Message;
		public FirebaseError(string message) { Message = message; }
	}

	public class Firebase {
		class Node {
			public string Value;
			public Dictionary<string, Node> Children = new Dictionary<string, Node>();
			public bool Empty { get {
				if (Value != null) return false;
				foreach (var c in Children.Values) if (!c.Empty) return false;
				return true;
			} }
		}

		static Dictionary<string, Node> roots = new Dictionary<string, Node>();
		// Test hook only: while set, GetValue fails and SetValue is lost, as without a connection.
		public static bool OfflineForTest;

		public event Action<Firebase, DataSnapshot> OnGetSuccess;
		public event Action<Firebase, FirebaseError> OnGetFailed;

		string host;
		string[] path;

		Firebase(string host, string[] path) { this.host = host; this.path = path; }

		// Test hook only: empties every host's tree and goes back online.
		public static void ResetForTest() { roots.Clear(); OfflineForTest = false; }

		Node Root() {
			Node root;
			if (!roots.TryGetValue(host, out root)) roots[host] = root = new Node();
			return root;
		}

		public static Firebase CreateNew(string host, string credential = "") {
			return new Firebase(host, new string[0]);
		}

		public Firebase Child(string childPath, bool routeToFirebaseChild = false) {
			var parts = new List<string>(path);
			parts.AddRange(childPath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries));
			return new Firebase(host, parts.ToArray());
		}

		public void SetValue(object value) {
			if (OfflineForTest) return;
			Node node = Root();
			foreach (string key in path) {
				node.Value = null;
				Node child;
				if (!node.Children.TryGetValue(key, out child)) node.Children[key] = child = new Node();
				node = child;
			}
			Store(node, value);
		}

		static void Store(Node node, object value) {
			node.Value = null;
			node.Children.Clear();
			var dict = value as IDictionary;
			if (dict != null) {
				foreach (DictionaryEntry e in dict) {
					var child = new Node();
					Store(child, e.Value);
					if (!child.Empty) node.Children[e.Key.ToString()] = child;
				}
			} else if (value != null) {
				node.Value = value.ToString();
			}
		}

		public void GetValue() {
			if (OfflineForTest) {
				if (OnGetFailed != null) OnGetFailed(this, new FirebaseError("offline"));
				return;
			}
			Node node = Root();
			foreach (string key in path) {
				if (node == null) break;
				node.Children.TryGetValue(key, out node);
			}
			var snap = new DataSnapshot();
			if (node != null && !node.Empty) {
				snap.RawValue = Read(node);
				if (node.Value == null) snap.Keys = new List<string>(((Dictionary<string, object>) snap.RawValue).Keys);
			}
			if (OnGetSuccess != null) OnGetSuccess(this, snap);
		}

		static object Read(Node node) {
			if (node.Value != null) return node.Value;
			var dict = new Dictionary<string, object>();
			foreach (var e in node.Children) if (!e.Value.Empty) dict[e.Key] = Read(e.Value);
			return dict;
		}
	}
}
