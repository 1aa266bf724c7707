/*
 * Covers the saved states and Simulation.Simulate on its own. The first two tests write and read
 * the data files in Game.DataDir. The last two build a GameState with new and step it straight to
 * a date, so no scene or tick is involved.
 */
using System;
using System.IO;
using Xunit;

// Saved state (SerializableSingleton's encrypted XML) and the need simulation.
public class StateTests {
	[Fact]
	public void StatesAreSavedEncryptedAndReadBack() {
		Game.Start();
		GameState.instance.Food = 0.42;
		GameState.instance.CurrentWear["head"] = new WearItem("head", "cap");
		ShopState.instance.Coins = 77;
		ShopState.instance.WearItems["Baseball Cap"] = "head";
		ShopState.instance.SeenWearItems.Add("Baseball Cap");
		GameState.instance.Save();
		ShopState.instance.Save();
		// The type name would appear in plain XML, so its absence shows the file is encrypted.
		Assert.DoesNotContain("GameState", File.ReadAllText(Path.Combine(Game.DataDir, "GameState.data")));
		Game.Reload();
		Assert.Equal(0.42, GameState.instance.Food, 6);
		Assert.Equal("cap", GameState.instance.CurrentWear["head"].model);
		Assert.Equal(77, ShopState.instance.Coins);
		Assert.Equal("head", ShopState.instance.WearItems["Baseball Cap"]);
		Assert.Contains("Baseball Cap", ShopState.instance.SeenWearItems);
	}

	[Fact]
	public void EmptyOrBrokenSavesGiveFreshDefaults() {
		Game.Start();
		File.WriteAllText(Path.Combine(Game.DataDir, "ShopState.data"), "");
		// An empty file holds nothing and sixteen arbitrary bytes cannot be read back; both give
		// fresh defaults, 2000 coins among them.
		File.WriteAllBytes(Path.Combine(Game.DataDir, "GameState.data"), new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16 });
		Game.Reload();
		Assert.Equal(2000, ShopState.instance.Coins);
		Assert.False(GameState.instance.Dead);
		Assert.InRange(GameState.instance.Food, 0.5, 0.9);
	}

	static GameState state(double need) {
		GameState s = new GameState();
		s.Food = s.Travel = s.Play = s.Fashion = s.Health = need;
		return s;
	}

	[Fact]
	public void NeedsFallPerHourAndRestHoldsAllButFood() {
		GameState s = state(0.8);
		DateTime start = s.LastSimulationStepDate;
		RelaxScene.Relax = false;
		// Ten hours at 0.03, 0.01, 0.05, 0.02 and 0.01 per hour take 0.8 to 0.5, 0.7, 0.3, 0.6 and
		// 0.7; GameTime counts days, so it advances 10/24.
		Simulation.Simulate(start.AddHours(10), s, false);
		Assert.Equal(0.5, s.Food, 6);
		Assert.Equal(0.7, s.Travel, 6);
		Assert.Equal(0.3, s.Play, 6);
		Assert.Equal(0.6, s.Fashion, 6);
		Assert.Equal(0.7, s.Health, 6);
		Assert.Equal(10 / 24.0, s.GameTime, 6);
		Assert.True(s.Score > 0);
		RelaxScene.Relax = true;
		// Ten more hours with rest on take Food from 0.5 to 0.2, while Travel and Play keep their
		// values.
		Simulation.Simulate(start.AddHours(20), s, false);
		RelaxScene.Relax = false;
		Assert.Equal(0.2, s.Food, 6);
		Assert.Equal(0.7, s.Travel, 6);
		Assert.Equal(0.3, s.Play, 6);
		// A clock moved backwards takes no step.
		Simulation.Simulate(start, s, false);
		Assert.Equal(start.AddHours(20), s.LastSimulationStepDate);
	}

	[Fact]
	public void DeathComesInMinuteStepsOnceTheAverageFallsBelowATenth() {
		GameState s = state(0.1);
		DateTime start = s.LastSimulationStepDate;
		RelaxScene.Relax = false;
		Simulation.Simulate(start.AddHours(1), s, false);
		Assert.True(s.Dead);
		// The first minute takes the average under 0.1, the second marks death and the catch-up stops.
		Assert.Equal(start.AddSeconds(120), s.LastSimulationStepDate);
	}
}
