using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game the way the player does, for one test: its own data and server folders, the game's static
// state cleared, the clock at noon today and fixed random draws.
public static class Game {
	public static string DataDir;

	// sameServer: another phone on the server of the test's earlier start.
	public static void Start(bool tutorialSeen = true, Action before = null, bool sameServer = false) {
		DataDir = Path.Combine(Path.GetTempPath(), "boo-test-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("BOO_DATA", DataDir);
		if (!sameServer) {
			Environment.SetEnvironmentVariable("BOO_SERVER", DataDir + "-server");
			SimpleFirebaseUnity.Firebase.ResetForTest();
		}
		Engine.Reset();
		clear(typeof(SerializableSingleton<GameState>));
		clear(typeof(SerializableSingleton<ShopState>));
		clear(typeof(SerializableSingleton<GameSettings>));
		TopMenuAnim.mShow = false;
		RelaxScene.Relax = false;
		UiUtils._loadLevelWithLoadingSceneName = null;
		UiUtils._fader = null;
		AndroidInAppPurchaseManager.ResetForTest();
		GooglePlayConnection.RefuseForTest = false;
		UnbiasedTime.Offset = DateTime.Today.AddHours(12).ToUniversalTime() - DateTime.UtcNow;
		UnityEngine.Random.InitState(7);
		GameSettings.instance.TutorialVisited = tutorialSeen;
		if (before != null) before();
		Host.Boot();
		Host.Run("wait 6");
	}

	static void clear(Type singleton) {
		singleton.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	// Forgets the loaded state so the next read comes from the saved files.
	public static void Reload() {
		clear(typeof(SerializableSingleton<GameState>));
		clear(typeof(SerializableSingleton<ShopState>));
		clear(typeof(SerializableSingleton<GameSettings>));
	}

	public static string Run(params string[] commands) {
		string output = "";
		foreach (string command in commands) output += Host.Run(command);
		return output;
	}

	public static string Show() { return Host.Show(); }

	public static GameObject Find(string path) { return Host.Find(path); }

	public static T Get<T>(string path) { return Host.Find(path).GetComponent<T>(); }

	public static bool Active(string path) {
		GameObject go = Host.Find(path);
		return go != null && go.activeInHierarchy;
	}

	// The text shown at a path.
	public static string Text(string path) { return Get<UnityEngine.UI.Text>(path).text; }
}
