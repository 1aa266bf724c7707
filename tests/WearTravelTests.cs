/*
 * Clicks through the wardrobe and travel screens, and calls FashionManager and TravelShopManager
 * directly, to check buying, previewing, day locks, once-a-day wear effects, slot conflicts and
 * the warmth check. Start seeds Health 1, Fashion 0.5, Travel 0.2 and a coin count. Wear and Place
 * load an item by name from the lists under Resources. Meshes and Worn read what Boo has on from
 * tagged objects and from GameState.CurrentWear. The asserts are read as differences from these
 * seeds: a free hat worn first adds 0.05 Fashion.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The wardrobe and travelling, and the rules they rest on.
public class WearTravelTests {
	/// <summary>
	/// Item rows are numbered clones, so Head plus an index names one row of the head list.
	/// </summary>
	const string Head = "Canvas/Wear/head/Item(Clone)#", Dlg = "Canvas/Dialog/Content/";

	static GameState State { get { return GameState.instance; } }
	static ShopState Shop { get { return ShopState.instance; } }

	static void Start(int coins) {
		Game.Start(before: () => {
			State.Health = 1; State.Fashion = 0.5; State.Travel = 0.2;
			State.FirstSpam = true;
			Shop.Coins = coins;
		});
	}

	static void OpenWear(string list) {
		Game.Run("click Canvas/Main/TopMenu/Close", "click Canvas/Main/TopMenu/Items/Wear", "wait 1", "click Canvas/Wear/Home/" + list, "wait 1");
	}

	static void OpenTravel() {
		Game.Run("click Canvas/Main/TopMenu/Close", "click Canvas/Main/TopMenu/Items/Travel", "wait 1");
	}

	static WearItem Wear(string list, string name) {
		// First throws when no item has the name, so a renamed entry fails the test at this
		// lookup.
		return WearItems.Load(Resources.Load<TextAsset>("Wear/" + list)).items.First(i => i.name == name);
	}

	static TravelItem Place(string list, string name) {
		return TravelItems.Load(Resources.Load<TextAsset>("Travel/" + list)).items.First(i => i.name == name);
	}

	static int Meshes(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }

	static string Worn(string slot) { return State.CurrentWear.ContainsKey(slot) ? State.CurrentWear[slot].name : null; }

	// The head list marks new items, wears and takes off a free hat, previews and buys a cap.
	[Fact]
	public void WardrobeWearsTakesOffPreviewsAndBuys() {
		Start(100);
		OpenWear("head");
		string screen = Game.Show();
		Assert.Contains(Head + "1/NotSeen/Text: new", screen);
		Assert.Contains(Head + "4/Badge/Text: locked", screen);

		// Clicking a free hat's row wears it at once, with no buy dialog.
		Game.Run("click " + Head + "0");
		Assert.Equal("Party Hat", Worn("head"));
		Assert.Equal(0.55, State.Fashion, 3);
		GameObject hat = GameObject.FindGameObjectWithTag("head");
		// The hat mesh hangs under the object named skin_head.
		Assert.Equal("skin_head", hat.transform.parent.name);

		Game.Run("click " + Head + "0");
		Assert.Null(Worn("head"));
		Assert.Equal(0, Meshes("head"));

		// Button3 previews: the mesh is put on without the item being worn, and four seconds later
		// it is taken off with no coins spent.
		Game.Run("click " + Head + "1", "click " + Dlg + "Button3");
		Assert.Equal(1, Meshes("head"));
		Assert.Null(Worn("head"));
		Game.Run("wait 4");
		Assert.Equal(0, Meshes("head"));
		Assert.Equal(100, Shop.Coins);

		// Button2 buys: the cap costs 30 of the 100 coins, is worn and recorded as owned, and the
		// dialog closes.
		Game.Run("click " + Head + "1", "click " + Dlg + "Button2");
		Assert.Equal(70, Shop.Coins);
		Assert.Equal("Baseball Cap", Worn("head"));
		Assert.True(Shop.WearItems.ContainsKey("Baseball Cap"));
		Assert.False(Game.Active("Canvas/Dialog"));

		// A hat bought while previewed stays on after the next preview.
		Game.Run("click " + Head + "2", "click " + Dlg + "Button3", "click " + Head + "2", "click " + Dlg + "Button2",
			"click " + Head + "3", "click " + Dlg + "Button3", "wait 4");
		Assert.Equal("Sun Hat", Worn("head"));

		// Seen once: the next build of the list shows no new mark.
		Game.Run("click Canvas/Wear/head/Home(Clone)", "click Canvas/Wear/Home/head", "wait 1");
		Assert.DoesNotContain("NotSeen", Game.Show());
	}

	// A bought trip walks the paws to Paris, shows its info page and comes home.
	[Fact]
	public void TravelBuysATripAndComesHome() {
		Start(100);
		State.CurrentWear["body"] = Wear("body", "Hoodie");
		OpenTravel();
		Game.Run("click Canvas/Travel/Bottom panel/Europe");
		Assert.Equal("Paris", Game.Text("Canvas/Travel/ListDialog/Scroll/List/Destination(Clone)#1/Text"));
		Assert.Equal("50", Game.Text("Canvas/Travel/ListDialog/Scroll/List/Destination(Clone)#1/Price"));

		// Button1 buys the 50-coin trip and applies its reward at once, taking Travel from 0.2 to
		// 0.4 before the walk starts.
		Game.Run("click Canvas/Travel/ListDialog/Scroll/List/Destination(Clone)#1", "click " + Dlg + "Button1");
		Assert.Equal(50, Shop.Coins);
		Assert.True(Shop.TravelItems.ContainsKey("Paris"));
		Assert.Equal(0.4, State.Travel, 3);
		// The paws show half a second in, and three seconds later the arrival panel and the
		// destination background are up.
		Game.Run("wait 0.5");
		Assert.True(Game.Active("Canvas/Travel/Paws"));
		Game.Run("wait 3");
		Assert.True(Game.Active("Canvas/Travel/Top panel 2"));
		Assert.Equal("paris", Game.Get<UnityEngine.UI.Image>("Canvas/Background").sprite.name);
		Game.Run("click Canvas/Travel/Bottom panel 2/Info");
		Assert.Contains("Eiffel Tower", Game.Text("Canvas/Travel/InfoDialog/Scroll/Text"));

		Game.Run("click Canvas/Travel/InfoDialog/Close", "click Canvas/Travel/Bottom panel 2/Home");
		// The health dialog on return is optional here; when it shows, it must carry the hunger
		// message and is closed before the checks.
		if (Game.Active("Canvas/Travel/HealthDialog")) {
			Assert.Equal("Boo got hungry. Something tasty to eat?", Game.Text("Canvas/Travel/HealthDialog/Text"));
			Game.Run("click Canvas/Travel/HealthDialog/OK");
		}
		Assert.True(Game.Active("Canvas/Travel/Top panel"));
		Assert.Null(State.Disease);
		Assert.Equal("travel", Game.Get<UnityEngine.UI.Image>("Canvas/Background").sprite.name);
	}

	// Too few coins and a day lock both lead to the in-app shop, and nothing is bought.
	[Fact]
	public void LockedItemsAndShortCoinsOpenTheShop() {
		Start(10);
		OpenWear("head");
		// Ten coins are short of the cap's 30, so Button2 opens the shop over the dialog and buys
		// nothing.
		Game.Run("click " + Head + "1", "click " + Dlg + "Button2");
		Assert.True(Game.Active("Canvas/InApp"));
		Assert.True(Game.Active("Canvas/Dialog"));
		Assert.Equal(10, Shop.Coins);
		Assert.Null(Worn("head"));
		Assert.Empty(Shop.WearItems);

		Game.Run("click Canvas/InApp/Back", "click Canvas/Dialog/Close", "click " + Head + "4");
		Assert.Equal("Item is locked until Boo is 2 days old.", Game.Text(Dlg + "Title"));
		Game.Run("click " + Dlg + "Button1");
		Assert.True(Game.Active("Canvas/InApp"));

		Game.Run("click Canvas/InApp/Back", "click Canvas/Wear/head/Home(Clone)", "click Canvas/Wear/Home/Back");
		OpenTravel();
		Game.Run("click Canvas/Travel/Bottom panel/Europe");
		Assert.True(Game.Active("Canvas/Travel/ListDialog/Scroll/List/Destination(Clone)#3/Image"));
		Game.Run("click Canvas/Travel/ListDialog/Scroll/List/Destination(Clone)#3");
		Assert.Equal("Item is locked until Boo is 3 days old.", Game.Text(Dlg + "Title"));
		Game.Run("click " + Dlg + "Button1");
		Assert.True(Game.Active("Canvas/InApp"));
		Assert.Empty(Shop.TravelItems);
	}

	// The full effect the first time, nothing again within the day, a fifth once a day has passed.
	[Fact]
	public void WearEffectCountsOnceADay() {
		Start(0);
		OpenWear("head");
		string click = "click " + Head + "0";
		Game.Run(click);
		Assert.Equal(0.55, State.Fashion, 3);
		DateTime first = Shop.WearItemLastEffect["Party Hat"];
		// Two clicks take the hat off and put it back on within the day: Fashion stays 0.55 and
		// the effect time does not move.
		Game.Run(click, click);
		Assert.Equal(0.55, State.Fashion, 3);
		Assert.Equal(first, Shop.WearItemLastEffect["Party Hat"]);

		// Moving the last effect 1.1 days back makes the next wearing count again at a fifth:
		// 0.05/5 = 0.01, so 0.55 becomes 0.56.
		Shop.WearItemLastEffect["Party Hat"] = first.AddDays(-1.1);
		Game.Run(click, click);
		Assert.Equal(0.56, State.Fashion, 3);
		Assert.True(Shop.WearItemLastEffect["Party Hat"] > first);
	}

	// Wearing takes off what the new item removes, and what removes the new item's slot.
	[Fact]
	public void FashionConflictsTakeOffBothWays() {
		Start(0);
		FashionManager fashion = Game.Get<FashionManager>("Boo");
		fashion.Wear(Wear("face", "Round Glasses"));
		fashion.Wear(Wear("head", "Space Helmet"));
		// A short wait lets the removed meshes be destroyed before they are counted.
		Game.Run("wait 0.1");
		Assert.Null(Worn("face"));
		Assert.Equal(0, Meshes("face"));
		Assert.Equal(1, Meshes("head"));

		// Ski Mask removes the head slot, and Party Hat in turn removes the face slot, so each
		// pair conflicts from both sides.
		fashion.Wear(Wear("face", "Ski Mask"));
		Assert.Null(Worn("head"));
		fashion.Wear(Wear("head", "Party Hat"));
		Assert.Null(Worn("face"));
		Assert.Equal("Party Hat", Worn("head"));

		fashion.Wear(Wear("neck", "Red Collar"));
		fashion.Wear(Wear("body", "Turtleneck Sweater"));
		Assert.Null(Worn("neck"));
		fashion.Wear(Wear("neck", "Red Collar"));
		Game.Run("wait 0.1");
		Assert.Null(Worn("body"));
		// Taking off the sweater brings back the bare body mesh under the body tag.
		Assert.Equal("body_mesh", GameObject.FindGameObjectWithTag("body").name);
		Assert.Equal(1, Meshes("neck"));

		// A preview over a running one that takes off the glasses ends on the outfit worn.
		fashion.Wear(Wear("face", "Round Glasses"));
		fashion.Preview(Wear("head", "Baseball Cap"));
		fashion.Preview(Wear("head", "Space Helmet"));
		Game.Run("wait 4");
		Assert.Equal("Round Glasses", Worn("face"));
		Assert.Equal("Party Hat", Worn("head"));
	}

	// Warmth: too warm and too cold warn; fine goes straight with the full reward; going anyway
	// halves it and Boo comes home ill.
	[Fact]
	public void WarmthCheckWarnsHalvesAndMakesIll() {
		Start(0);
		OpenTravel();
		// Select is called on the manager directly with 0 coins, so each trip here starts without
		// the destination list.
		TravelShopManager manager = Game.Get<TravelShopManager>("Canvas/Travel");
		const string weather = "Canvas/Travel/WeatherDialog";
		State.CurrentWear["body"] = Wear("body", "Winter Coat");
		State.CurrentWear["head"] = Wear("head", "Wool Beanie");
		manager.Select(Place("Africa", "Cairo"));
		Assert.Equal("Warning! Destination is quite warm, BOO might get overheated", Game.Text(weather + "/Text"));
		Game.Run("click " + weather + "/Cancel");

		State.CurrentWear.Clear();
		State.CurrentWear["body"] = Wear("body", "Hoodie");
		manager.Select(Place("Polar", "Arctic Village"));
		Assert.False(Game.Active(weather));
		// The Hoodie is warm enough for the Arctic, so no warning shows and the full reward of 0.1
		// takes Travel from 0.2 to 0.3.
		Assert.Equal(0.3, State.Travel, 3);
		Game.Run("wait 3", "click Canvas/Travel/Bottom panel 2/Home", "click Canvas/Travel/HealthDialog/OK");
		Assert.Null(State.Disease);

		State.CurrentWear.Clear();
		manager.Select(Place("Polar", "Arctic Village"));
		Assert.Equal("Warning! Destination is quite cold, BOO might get ill.", Game.Text(weather + "/Text"));
		double health = State.Health;
		Game.Run("click " + weather + "/Go");
		// Going anyway halves the reward: 0.3 plus 0.05 gives 0.35.
		Assert.Equal(0.35, State.Travel, 3);
		Game.Run("wait 3", "click Canvas/Travel/Bottom panel 2/Home");
		Assert.NotNull(State.Disease);
		Assert.NotNull(State.Treatment);
		// Falling ill costs 0.2 Health, measured from the value read before the trip.
		Assert.Equal(health - 0.2, State.Health, 3);
		Assert.Equal("Boo got ill, please visit the Doc", Game.Text("Canvas/Travel/HealthDialog/Text"));
	}
}
