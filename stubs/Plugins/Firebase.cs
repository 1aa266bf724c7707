// Stand-in for the SimpleFirebaseUnity plugin: a small realtime database with no network. Its tree lives on disk in the
// folder that BOO_SERVER names (else boo-server under the system's temp folder), one server for every BOO_DATA: a folder
// per host and key, a file per value.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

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
		// Test hook only: while set, GetValue fails and SetValue is lost, as without a connection.
		public static bool OfflineForTest;

		public event Action<Firebase, DataSnapshot> OnGetSuccess;
		public event Action<Firebase, FirebaseError> OnGetFailed;

		string host;
		string[] path;

		Firebase(string host, string[] path) { this.host = host; this.path = path; }

		static string Folder {
			get { return Environment.GetEnvironmentVariable("BOO_SERVER") ?? Path.Combine(Path.GetTempPath(), "boo-server"); }
		}

		// Test hook only: empties the server and goes back online.
		public static void ResetForTest() {
			if (Directory.Exists(Folder)) Directory.Delete(Folder, true);
			OfflineForTest = false;
		}

		// This node's file or folder.
		string Place() {
			string place = Path.Combine(Folder, Uri.EscapeDataString(host));
			foreach (string key in path) place = Path.Combine(place, Uri.EscapeDataString(key));
			return place;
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
			Store(Place(), value);
		}

		static void Store(string place, object value) {
			if (File.Exists(place)) File.Delete(place);
			if (Directory.Exists(place)) Directory.Delete(place, true);
			var dict = value as IDictionary;
			if (dict != null) {
				foreach (DictionaryEntry e in dict) Store(Path.Combine(place, Uri.EscapeDataString(e.Key.ToString())), e.Value);
			} else if (value != null) {
				Directory.CreateDirectory(Path.GetDirectoryName(place));
				File.WriteAllText(place, value.ToString());
			}
		}

		public void GetValue() {
			if (OfflineForTest) {
				if (OnGetFailed != null) OnGetFailed(this, new FirebaseError("offline"));
				return;
			}
			string place = Place();
			var snap = new DataSnapshot();
			if (!Empty(place)) {
				snap.RawValue = Read(place);
				if (!File.Exists(place)) snap.Keys = new List<string>(((Dictionary<string, object>) snap.RawValue).Keys);
			}
			if (OnGetSuccess != null) OnGetSuccess(this, snap);
		}

		// Neither a value nor a folder that holds one.
		static bool Empty(string place) {
			return !File.Exists(place) && !(Directory.Exists(place) && Directory.GetFiles(place, "*", SearchOption.AllDirectories).Length > 0);
		}

		static object Read(string place) {
			if (File.Exists(place)) return File.ReadAllText(place);
			var dict = new Dictionary<string, object>();
			foreach (string child in Directory.GetFileSystemEntries(place))
				if (!Empty(child)) dict[Uri.UnescapeDataString(Path.GetFileName(child))] = Read(child);
			return dict;
		}
	}
}
