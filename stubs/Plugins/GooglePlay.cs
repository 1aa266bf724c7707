// Stand-in for the Android Native plugin's Google Play games services: sign-in, achievements and leaderboard kept in process.
using System;
using System.Collections.Generic;
using SA.Common.Pattern;

public enum GPAchievementState { STATE_UNLOCKED, STATE_REVEALED, STATE_HIDDEN }

public class GPAchievement {
	public string Id;
	public GPAchievementState State;
	public GPAchievement(string id, GPAchievementState state) { Id = id; State = state; }
}

public class GooglePlayConnectionResult {
	public int code;
	public GooglePlayConnectionResult(int code) { this.code = code; }
	public bool IsSuccess { get { return code == 0; } }
}

public class GooglePlayConnection : Singleton<GooglePlayConnection> {
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;
	// Test hook only: while set, Connect refuses the sign-in.
	public static bool RefuseForTest;

	public bool IsConnected { get; private set; }

	public void Connect() {
		IsConnected = !RefuseForTest;
		if (ActionConnectionResultReceived != null) ActionConnectionResultReceived(new GooglePlayConnectionResult(IsConnected ? 0 : 13));
	}
}

public class GooglePlayManager : Singleton<GooglePlayManager> {
	public List<GPAchievement> Achievements = new List<GPAchievement>();
	public Dictionary<string, long> Scores = new Dictionary<string, long>();

	// Nothing to load: the achievements are the ones unlocked in this process.
	public void LoadAchievements() { }

	public void UnlockAchievementById(string id) {
		var a = Achievements.Find(x => x.Id == id);
		if (a == null) Achievements.Add(new GPAchievement(id, GPAchievementState.STATE_UNLOCKED));
		else a.State = GPAchievementState.STATE_UNLOCKED;
	}

	public void SubmitScoreById(string id, long score) {
		long best;
		if (!Scores.TryGetValue(id, out best) || score > best) Scores[id] = score;
	}

	/// <summary>
	/// This only writes to standard error, where the plugin opens Google Play's leaderboard screen.
	/// </summary>
	public void ShowLeaderBoardById(string id) {
		long best;
		Console.Error.WriteLine("Google Play leaderboard " + id + ": " + (Scores.TryGetValue(id, out best) ? "best score " + best : "no score"));
	}

	/// <summary>
	/// This lists the achievements on standard error, where the plugin opens Google Play's
	/// achievements screen.
	/// </summary>
	public void ShowAchievementsUI() {
		Console.Error.WriteLine("Google Play achievements: " + Achievements.Count);
		foreach (var a in Achievements) Console.Error.WriteLine("  " + a.Id + ": " + a.State);
	}
}
