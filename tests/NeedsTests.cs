/*
 * Drives the Main scene through Game commands and checks the five needs, rest, the random event
 * and the settings. Each test seeds GameState in a before-callback, moves the clock with away,
 * wait or UnbiasedTime.Offset, and then reads UI texts or the state singletons. The asserts rely
 * on per-hour rates of 0.03 for Food, 0.05 for Play and 0.02 for Fashion, so two hours away take
 * 0.8 to 0.74, 0.70 and 0.76.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Needs over time, rest, the random event and the settings, through the Main scene.
public class NeedsTests {
	static GameState State { get { return GameState.instance; } }

	// A fresh game at noon with every need at 0.8 and the first-run hint already seen.
	static void start(Action before = null) {
		// A test's own callback runs after these defaults, so it can overwrite them, as the death
		// test does with 0.15.
		Game.Start(before: () => {
			GameState s = GameState.instance;
			s.Food = s.Travel = s.Play = s.Fashion = s.Health = 0.8;
			s.FirstSpam = true;
			if (before != null) before();
		});
		Game.Run("wait 3");
	}

	static void open(string item) { Game.Run("click Canvas/Main/TopMenu/Close", "click Canvas/Main/TopMenu/Items/" + item); }

	// Moves the clock on while the game runs, so the next tick simulates that time online.
	static void pass(double hours) {
		// Offset is added to, not set, so calls accumulate: two pass(1) calls put the clock two
		// hours ahead.
		UnbiasedTime.Offset += TimeSpan.FromHours(hours);
		Game.Run("wait 3");
	}

	[Fact]
	public void TimeAwayIsCaughtUpAndShownOnTheBars() {
		// 0.95 of a day plus two hours (2/24 ≈ 0.083) crosses 1.0, so the Days screen then reads
		// 1.
		start(() => GameState.instance.GameTime = 0.95);
		Game.Run("away 2", "wait 3");
		Assert.Equal("74%", Game.Text("Canvas/Main/Bars/Food/Value"));
		Assert.Equal("70%", Game.Text("Canvas/Main/Bars/Play/Value"));
		Assert.Equal(0.76f, Game.Get<UnityEngine.UI.Image>("Canvas/Main/Bars/Wear").fillAmount, 2);
		Assert.Equal("3.2", Game.Text("Canvas/Main/Score"));
		Game.Run("click Canvas/Main/Days");
		Assert.Equal("1", Game.Text("Canvas/Days/Count"));
		// Each two-second tick adds its two seconds of active time.
		double active = State.ActiveTime;
		Game.Run("wait 4");
		// ActiveTime is kept in days, hence the 24*3600 scale; four seconds span about two ticks,
		// and the range allows for where their edges fall.
		Assert.InRange((State.ActiveTime - active) * 24 * 3600, 2, 6);
	}

	[Fact]
	public void DeathWarningShowsOnceRearmsAndDeathEndsTheGame() {
		start(() => { GameState s = GameState.instance; s.Food = s.Travel = s.Play = s.Fashion = s.Health = 0.15; });
		Assert.True(Game.Active("Canvas/DeathWarning"));
		Assert.NotEqual(Color.white, Game.Get<MeshRenderer>("Boo/Head").material.color);
		Game.Run("click Canvas/DeathWarning/OK", "wait 5");
		Assert.True(Game.Active("Canvas/Main"));
		// Play at 1 lifts the average to (4×0.15+1)/5 = 0.32 for a tick, which rearms the warning
		// for the drop back to 0.15.
		State.Play = 1;
		Game.Run("wait 3");
		State.Play = 0.15;
		Game.Run("wait 3");
		Assert.True(Game.Active("Canvas/DeathWarning"));
		Game.Run("away 10", "wait 3");
		Assert.True(State.Dead);
		Assert.True(Game.Active("Canvas/End"));
		Assert.Equal(string.Format("{0:0.0}", State.Score), Game.Text("Canvas/End/Score"));
	}

	[Fact]
	public void SpecialOfferShowsOnceAfterThreeDays() {
		start(() => ShopState.instance.ShopStarted = UnbiasedTime.UtcNow.AddDays(-3.1));
		Assert.True(ShopState.instance.SpecialOfferShown);
		Assert.True(Game.Active("Canvas/InApp/SpecialOffer"));
		Assert.False(Game.Active("Canvas/InApp/AllItems"));
		Game.Run("click Canvas/InApp/Back", "wait 5");
		Assert.True(Game.Active("Canvas/Main"));
	}

	[Fact]
	public void RestHoldsEveryNeedButFood() {
		start();
		open("Relax");
		// Opening Relax turns rest on: after an hour Food has fallen 0.03 to 0.77 while Play holds
		// at 0.8.
		pass(1);
		Assert.Equal(0.77, State.Food, 3);
		Assert.Equal(0.8, State.Play, 3);
		Game.Run("click Canvas/Relax/Toggle");
		pass(1);
		Assert.Equal(0.75, State.Play, 3);
		// Back leaves Relax false even with the toggle switched on again, so leaving the screen
		// ends rest.
		Game.Run("click Canvas/Relax/Toggle", "click Canvas/Relax/Back");
		Assert.False(RelaxScene.Relax);
	}

	/// <summary>
	/// A time a minute in the past makes the event due on the first tick, which opens its screen.
	/// </summary>
	static RandomEvent due(string name, Simulation.ParamType type, double effect) {
		RandomEvent e = new RandomEvent();
		e.name = name;
		e.type = type;
		e.effect = effect;
		e.dateTime = UnbiasedTime.UtcNow.AddMinutes(-1);
		return e;
	}

	[Fact]
	public void EatingTheFoundThingAppliesItOnce() {
		start(() => GameState.instance.RandomEvent = due("Pizza", Simulation.ParamType.Food, 0.1));
		Game.Run("click Canvas/RandomEvent/Found/EatIt");
		Assert.Equal("Boo found Pizza\n(+10% food)", Game.Text("Canvas/RandomEvent/Result/Effect"));
		Assert.Equal(0.9, State.Food, 3);
		// A second EatIt called on the component leaves Food at 0.9, so the found thing is applied
		// once.
		Game.Get<RandomEventScene>("Canvas/RandomEvent").EatIt();
		Assert.Equal(0.9, State.Food, 3);
		Game.Run("click Canvas/RandomEvent/Result/OK");
		Assert.True(Game.Active("Canvas/Main"));
	}

	[Fact]
	public void RandomEventShowsOnceAndANewOneIsScheduledAfterThrowingAway() {
		start(() => GameState.instance.RandomEvent = due("Used Napkin", Simulation.ParamType.Health, -0.1));
		Assert.True(State.RandomEvent.showed);
		Game.Get<SceneSwitcher>("Game").GoBack();
		Game.Run("wait 5");
		Assert.True(Game.Active("Canvas/Main"));
		Game.Get<SceneSwitcher>("Game").EnableRandomEventScene();
		Game.Run("click Canvas/RandomEvent/Found/ThrowItAway", "wait 3");
		Assert.Equal(0.8, State.Health, 3);
		Assert.False(State.RandomEvent.showed);
		double hours = (State.RandomEvent.dateTime - UnbiasedTime.UtcNow).TotalHours;
		// The lower bound sits just under 48 hours to allow for the seconds waited since the new
		// event was scheduled.
		Assert.InRange(hours, 47.9, 72);
		Assert.False(Simulation.IsNight(State.RandomEvent.dateTime));
	}

	[Fact]
	public void SettingsSlidersNotificationsSaveOnPauseAndRestart() {
		start(() => GameState.instance.Score = 50);
		open("More");
		Game.Run("slide Canvas/More/Music 0.25", "click Canvas/More/Notifications");
		Assert.Equal("25%", Game.Text("Canvas/More/Music/Value"));
		// The music source plays at half the slider value, so 0.25 gives 0.125.
		Assert.Equal(0.125f, Game.Get<AudioSource>("Game").volume, 3);
		Assert.Equal("Off", Game.Text("Canvas/More/Notifications/Unchecked/Text"));
		Assert.False(Game.Active("Canvas/More/Notifications/Checked"));
		// Going away for zero hours pauses the game, which saves; Reload then reads the settings
		// and state back from disk.
		Game.Run("away 0");
		Game.Reload();
		Assert.Equal(0.25f, GameSettings.instance.MusicVolume);
		Assert.False(GameSettings.instance.Notifications);
		Assert.Equal(50, State.Score, 0);
		Game.Run("click Canvas/More/Restart", "wait 1");
		Game.Reload();
		Assert.Equal(0, State.Score);
		Assert.StartsWith("[Landing]", Game.Show());
	}

	[Fact]
	public void VolumeSlidersApplySavedValues() {
		start(() => { GameSettings.instance.MusicVolume = 0.6f; GameSettings.instance.SoundVolume = 0.4f; });
		Assert.Equal(0.3f, Game.Get<AudioSource>("Game").volume, 3);
		Assert.All(Game.Find("Boo").GetComponentsInChildren<AudioSource>(true), a => Assert.Equal(0.4f, a.volume, 3));
		open("More");
		Assert.Equal("60%", Game.Text("Canvas/More/Music/Value"));
		Assert.Equal("40%", Game.Text("Canvas/More/Sound/Value"));
	}
}
