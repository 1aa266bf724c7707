/*
 * Starts the game with chosen needs, works the doctor, kitchen and play screens through Game's
 * commands, and checks health, food, play, coins and the texts shown. The coin asserts take a
 * starting balance of 2000. The start helper holds the needs still, so any change comes from the
 * action under test. treat reads the medicine lists from the same resources the game loads, so
 * prices and effects in the asserts match what is shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The doctor, the kitchen and play (petting, pocket money, quiz, memory game).
public class CareTests {
	// A started game without the first-run hint, its needs held still (the last step lies a day ahead).
	static void start(Action<GameState> set) {
		Game.Start(before: () => {
			GameState s = GameState.instance;
			s.FirstSpam = true;
			s.LastSimulationStepDate = s.LastSimulationStepDate.AddDays(1);
			if (set != null) set(s);
		});
	}

	/// <summary>
	/// Each test measures from 2000 coins, e.g. 2000 - 8 = 1992 after a cookie.
	/// </summary>
	static double coins { get { return ShopState.instance.Coins; } }

	// Opens the medicine list holding the item and taps it (and Buy when it costs).
	static ConsumableItem treat(string name) {
		// Lists are searched in this order, and the first list holding the name wins. A name found
		// in no list gives null.
		foreach (string list in new[] { "Pills", "Syrups", "Ointments", "Herbs", "Injections" }) {
			ConsumableItem[] items = ConsumableItems.Load(Resources.Load<TextAsset>("Medicine/" + list)).items;
			int i = Array.FindIndex(items, item => item.name == name);
			if (i < 0) continue;
			// Item clones are numbered from 1, so the item at array index i is tapped as #(i + 1).
			Game.Run("click Canvas/Doctor/Home/" + list, "wait 1", "click Canvas/Doctor/" + list + "/Item(Clone)#" + (i + 1));
			// Only a priced medicine raises the buy dialog; Button1 accepts it.
			if (items[i].price > 0) Game.Run("click Canvas/Dialog/Content/Button1");
			return items[i];
		}
		return null;
	}

	[Fact]
	public void BooFallsIllBelowHalfHealthAndHisTreatmentCuresHim() {
		// A health of 0.3 is below half, so opening the doctor gives Boo a disease and names its
		// treatment.
		start(s => s.Health = 0.3);
		Game.Run("click Canvas/Main/TopMenu/Items/Doctor");
		GameState state = GameState.instance;
		Assert.NotNull(state.Disease);
		Assert.Equal("BOO got ill with „" + state.Disease + "“, please treat him well with „" + state.Treatment + "“.",
			Game.Text("Canvas/Dialog/Content/Title"));
		Game.Run("click Canvas/Dialog/Content/Button1");
		ConsumableItem item = treat(state.Treatment);
		// The curtain covers the treatment and is gone after three seconds. By then health has
		// risen by the effect as a percentage; an effect of 30 would take 0.3 to 0.6.
		Assert.True(Game.Active("Canvas/Doctor/Curtain"));
		Game.Run("wait 3");
		Assert.False(Game.Active("Canvas/Doctor/Curtain"));
		Assert.Equal(0.3 + item.effect / 100.0, state.Health, 6);
		Assert.Null(state.Disease);
		Assert.Null(state.Treatment);
		Assert.Equal(2000 - item.price, coins);
	}

	[Fact]
	public void MedicineForAnotherDiseaseHealsHalfAndCuresOnlyFromHalfHealth() {
		start(s => { s.Health = 0.2; s.Disease = "Cold"; s.Treatment = "Cold Tablet"; });
		Game.Run("click Canvas/Main/TopMenu/Items/Doctor", "click Canvas/Dialog/Content/Button1");
		treat("Fever Pill");
		Game.Run("wait 3");
		// The asserts take the Fever Pill's effect as 35% and the Cold Tablet's as 30%. The wrong
		// medicine adds half: 0.2 + 0.175 = 0.375, and the cold stays.
		Assert.Equal(0.2 + 0.35 / 2, GameState.instance.Health, 6);
		Assert.Equal("Cold", GameState.instance.Disease);
		treat("Cold Tablet");
		Game.Run("wait 3");
		// The right medicine adds its full 0.3, giving 0.675, and the disease is cleared.
		Assert.Equal(0.375 + 0.3, GameState.instance.Health, 6);
		Assert.Null(GameState.instance.Disease);
	}

	[Fact]
	public void BoughtFoodIsDraggedToBooAndEaten() {
		start(s => s.Food = 0.5);
		Game.Run("click Canvas/Main/TopMenu/Items/Food", "click Canvas/Food/Home/Sweets", "wait 1", "click Canvas/Food/Sweets/Item(Clone)#2");
		// Cookie is the second sweet, costing 8 coins for +10%. Feeding takes food from 0.5 to 0.6
		// and coins from 2000 to 1992.
		Assert.Equal("<b>Feed with Cookie?</b>\n<size=20>(8 coins, +10%)</size>", Game.Text("Canvas/Dialog/Content/Title"));
		Game.Run("click Canvas/Dialog/Content/Button1", "drag Canvas/Food/FoodDrag Canvas/Food/Mouth");
		Assert.Equal(0.6, GameState.instance.Food, 6);
		Assert.Equal(1992, coins);
		Assert.Equal("Cookie", ShopState.instance.LastFood);
		Assert.Equal("eat trigger", Game.Get<Animator>("Boo").LastTrigger);
		Assert.False(Game.Active("Canvas/Food/FoodDrag"));
		// Eaten, so no longer owned: the price shows again.
		Assert.Equal("8", Game.Text("Canvas/Food/Sweets/Item(Clone)#2/LongBadge/Text"));
	}

	[Fact]
	public void FoodIsPaidOnceAndNotEatenTwiceInARow() {
		start(s => s.Food = 0.5);
		// With Cookie as the last food, Boo refuses it: food stays at 0.5, but the cookie stays
		// owned.
		ShopState.instance.LastFood = "Cookie";
		const string cookie = "click Canvas/Food/Sweets/Item(Clone)#2", feed = "drag Canvas/Food/FoodDrag Canvas/Food/Mouth";
		Game.Run("click Canvas/Main/TopMenu/Items/Food", "click Canvas/Food/Home/Sweets", "wait 1", cookie, "click Canvas/Dialog/Content/Button1", feed);
		Assert.Equal("wont eat trigger", Game.Get<Animator>("Boo").LastTrigger);
		Assert.Equal(0.5, GameState.instance.Food, 6);
		// Still owned: served again without a dialog or a charge.
		Game.Run("wait 1", cookie);
		Assert.False(Game.Active("Canvas/Dialog"));
		Assert.True(Game.Active("Canvas/Food/FoodDrag"));
		// The first sweet is eaten (+0.05) without a charge, since coins stay at 1992. The cookie
		// is then no longer the last food, so it is eaten too (+0.1), giving 0.65.
		Game.Run("click Canvas/Food/Sweets/Item(Clone)#1", feed, cookie, feed);
		Assert.Equal(0.5 + 0.05 + 0.1, GameState.instance.Food, 6);
		Assert.Equal(1992, coins);
		// Once eaten, the cookie is no longer owned, so the buy dialog comes back.
		Game.Run(cookie);
		Assert.True(Game.Active("Canvas/Dialog"));
	}

	[Fact]
	public void PettingGivesPlayAndCoinsOncePerPlay() {
		start(s => s.Play = 0.5);
		Game.Run("click Canvas/Main/TopMenu/Items/Play");
		// The first Play visit pays 30 pocket money: 2000 becomes 2030.
		Assert.Equal("You just received 30 coins, pocket money for your BOO", Game.Text("Canvas/Dialog/Content/Title"));
		Assert.Equal(2030, coins);
		// Two toggle taps make one petting: play goes 0.5 to 0.55, and coins go up by 10 to 2040.
		Game.Run("click Canvas/Dialog/Content/Button1", "click Canvas/Play/PlayToggle", "click Canvas/Play/PlayToggle", "wait 0.5");
		Assert.Equal(0.55, GameState.instance.Play, 6);
		Assert.Equal(2040, coins);
		Button back = Game.Get<Button>("Canvas/Play/TopPanel/Back");
		// Back and the quiz stay locked until petting ends; two more seconds release them.
		Assert.False(back.interactable);
		Assert.False(Game.Active("Canvas/Play/QuizButton"));
		Game.Run("wait 2");
		Assert.True(back.interactable);
		Assert.True(Game.Active("Canvas/Play/QuizButton"));
	}

	[Fact]
	public void PocketMoneyComesOnceADay() {
		start(null);
		Game.Run("click Canvas/Main/TopMenu/Items/Play", "click Canvas/Dialog/Content/Button1", "click Canvas/Play/TopPanel/Back",
			"click Canvas/Main/TopMenu/Items/Play");
		Assert.Equal(2030, coins);
		Assert.False(Game.Active("Canvas/Dialog"));
		// A day away makes pocket money due again: 2030 + 30 = 2060.
		Game.Run("click Canvas/Play/TopPanel/Back", "away 24", "click Canvas/Main/TopMenu/Items/Play");
		Assert.Equal(2060, coins);
	}

	// Skips the pocket money and opens Play.
	static PlayScene play() {
		// Marking the Play section as just visited skips the pocket money dialog.
		start(s => { s.Play = 0.5; s.LastVisitedPlaySection = UnbiasedTime.UtcNow; });
		Game.Run("click Canvas/Main/TopMenu/Items/Play");
		return Game.Get<PlayScene>("Canvas/Play");
	}

	[Fact]
	public void QuizGivesThreeCoinsAndTwoPercentPlayPerRightAnswer() {
		PlayScene scene = play();
		Game.Run("click Canvas/Play/QuizButton");
		// Five questions are played. The first four are answered right and the last wrong, so 4 ×
		// 3 = 12 coins and 4 × 0.02 = 0.08 play are added.
		for (int k = 0; k < 5; k++) {
			Answer[] answers = ((Question)scene.GameQuestionList[k]).answers;
			int right = Array.FindIndex(answers, a => a.right);
			// A slot beyond the answers is hidden and takes no tap; the quiz goes on.
			if (answers.Length < 4)
				Assert.Equal("Canvas/Play/Quiz/Answer3 is not active", Game.Run("click Canvas/Play/Quiz/Answer3"));
			// Four right, the last wrong; a second tap on a question changes nothing.
			Game.Run("click Canvas/Play/Quiz/Answer" + (k < 4 ? right : (right + 1) % answers.Length),
				"click Canvas/Play/Quiz/Answer" + right, "click Canvas/Play/Quiz/OK");
		}
		Assert.False(Game.Active("Canvas/Play/Quiz"));
		Assert.Equal(2000 + 4 * 3, coins);
		Assert.Equal(0.5 + 4 * 0.02, GameState.instance.Play, 6);
	}

	[Fact]
	public void MemoryGameDismissesPairsTurnsMismatchesBackAndEnds() {
		play();
		Game.Run("click Canvas/Play/PexesoButton");
		Dictionary<string, List<string>> pairs = new Dictionary<string, List<string>>();
		// The twelve pieces are grouped by front sprite name into six pairs. Pair order follows
		// the dictionary's enumeration, and any pair serves.
		for (int i = 0; i < 12; i++) {
			string piece = "Canvas/Play/Pexeso/Piece" + i;
			string face = Game.Get<Image>(piece + "/Front").sprite.name;
			if (!pairs.ContainsKey(face)) pairs[face] = new List<string>();
			pairs[face].Add(piece);
		}
		List<string>[] p = new List<string>[6];
		pairs.Values.CopyTo(p, 0);
		// A mismatch: both turn up, a third tap meanwhile is ignored, then both turn back.
		Game.Run("click " + p[0][0], "click " + p[1][0], "click " + p[2][0], "wait 0.5");
		Assert.False(Game.Active(p[0][0] + "/Front/Back"));
		Assert.False(Game.Active(p[1][0] + "/Front/Back"));
		Assert.True(Game.Active(p[2][0] + "/Front/Back"));
		Game.Run("wait 1");
		Assert.True(Game.Active(p[0][0] + "/Front/Back"));
		Assert.True(Game.Active(p[1][0] + "/Front/Back"));
		// A match: both dismissed.
		Game.Run("click " + p[0][0], "click " + p[0][1]);
		Assert.True(Game.Get<PexesoPiece>(p[0][0]).isDismissed());
		Assert.True(Game.Get<PexesoPiece>(p[0][1]).isDismissed());
		// The game stays open until the last of the remaining five pairs is matched. Then it and
		// the blur close.
		for (int i = 1; i < 6; i++) {
			Assert.True(Game.Active("Canvas/Play/Pexeso"));
			Game.Run("click " + p[i][0], "click " + p[i][1]);
		}
		Assert.False(Game.Active("Canvas/Play/Pexeso"));
		Assert.False(Game.Active("Canvas/Play/Blur"));
	}
}
