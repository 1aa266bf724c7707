/*
 * Exercises the selfie screen, sharing, the in-app shop, achievements and the leaderboard by
 * clicking through the scenes. It then counts what reached AndroidCamera, AndroidSocialGate, the
 * billing client and the GooglePlayManager singleton. start clears that singleton's achievements
 * and scores before each game, and run fails a step when Game.Run returns any text. Coin checks
 * start from the 2000 a fresh shop holds, so a shared selfie gives 2001 and each paid pack is read
 * as a difference from 2000.
 */
using System;
using SA.Common.Pattern;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Selfie and sharing, the in-app shop, achievements and the leaderboard,
// the small parts the scenes use.
public class SocialTests {
	static GooglePlayManager play { get { return Singleton<GooglePlayManager>.Instance; } }

	// A fresh Main without the first-run hint; the Google Play stand-in lives across tests, so it is emptied.
	static void start(Action before = null) {
		Game.Start(before: () => {
			GameState.instance.FirstSpam = true;
			play.Achievements.Clear();
			play.Scores.Clear();
			if (before != null) before();
		});
	}

	/// <summary>
	/// Requiring an empty return makes any text Game.Run reports fail the test at the step that
	/// produced it.
	/// </summary>
	static void run(params string[] commands) { Assert.Equal("", Game.Run(commands)); }

	static void open(string item) { run("click Canvas/Main/TopMenu/Close", "click Canvas/Main/TopMenu/Items/" + item); }

	/// <summary>
	/// Only an entry in the unlocked state counts; an entry with the id in another state leaves
	/// this false.
	/// </summary>
	static bool unlocked(string id) { return play.Achievements.Exists(a => a.Id == id && a.State == GPAchievementState.STATE_UNLOCKED); }

	[Fact]
	public void SelfieShowsTheCameraSwitchesFramesAndSharesForACoin() {
		start();
		open("Selfie");
		SelfieScene selfie = Game.Get<SelfieScene>("Canvas/Selfie");
		WebCamTexture front = (WebCamTexture)selfie.CamImage.texture;
		Assert.Equal("Front Camera", front.name);
		Assert.True(front.isPlaying);

		run("click Canvas/Selfie/Buttons/Previous");
		// Previous from the opening frame goes to no frame at all: there is no background sprite,
		// the mask is off, and neither Polaroid nor Caption shows.
		Assert.Null(selfie.Background.sprite);
		Assert.False(selfie.Mask.enabled);
		Assert.False(Game.Active("Canvas/Selfie/Polaroid") || Game.Active("Canvas/Selfie/Caption"));
		run("click Canvas/Selfie/Buttons/Next");
		Assert.Same(selfie.Backgrounds[0], selfie.Background.sprite);
		Assert.True(selfie.Mask.enabled && Game.Active("Canvas/Selfie/Polaroid"));

		run("click Canvas/Selfie/Buttons/NextCamera");
		WebCamTexture back = (WebCamTexture)selfie.CamImage.texture;
		Assert.Equal("Back Camera", back.name);
		Assert.True(back.isPlaying && !front.isPlaying);
		Assert.Equal(-1f, selfie.CamImage.transform.localScale.y);

		// Both counters are static, so the checks compare against the values read here rather than
		// against zero.
		int saved = AndroidCamera.SaveCount, shared = AndroidSocialGate.ShareCount;
		run("click Canvas/Selfie/Buttons/Snap");
		Assert.Equal("Screenshot taken.", Game.Text("Canvas/Dialog/Content/Title"));
		Assert.True(Game.Active("Canvas/Selfie/Buttons"));
		run("click Canvas/Dialog/Content/Button2");
		Assert.Equal(saved + 1, AndroidCamera.SaveCount);
		Assert.False(Game.Active("Canvas/Dialog"));

		run("click Canvas/Selfie/Buttons/Snap", "click Canvas/Dialog/Content/FbButton");
		Assert.True(Game.Active("Canvas/Dialog/Loading"));
		// The share finishes only after the Loading view, so six seconds pass before the share
		// count, the coin and FacebookShare are read.
		run("wait 6");
		Assert.Equal(shared + 1, AndroidSocialGate.ShareCount);
		Assert.False(Game.Active("Canvas/Dialog"));
		Assert.Equal(2001, ShopState.instance.Coins);
		Assert.Equal(1, ShopState.instance.FacebookShare);
		// Both snaps count as selfies, the saved one and the shared one, giving 2.
		Assert.Equal(2, ShopState.instance.SelfieCount);

		run("click Canvas/Selfie/Buttons/Back");
		Assert.False(back.isPlaying);
		// Main's screenshot of the camera view is no selfie.
		run("click Canvas/Main/Screenshot", "click Canvas/Dialog/Content/Button2");
		Assert.Equal(saved + 2, AndroidCamera.SaveCount);
		Assert.Equal(2, ShopState.instance.SelfieCount);
	}

	[Fact]
	public void ShopOpensInItsThreeModesAndOnlyAPaidPurchaseAddsCoins() {
		// Over three days since the shop started: the simulation opens the special offer on Main.
		start(() => ShopState.instance.ShopStarted = UnbiasedTime.UtcNow.AddDays(-4));
		run("wait 5");
		Assert.True(Game.Active("Canvas/InApp/SpecialOffer"));
		Assert.False(Game.Active("Canvas/InApp/AllItems") || Game.Active("Canvas/InApp/Restore"));
		// Without this call a purchase is not paid, as the later clicks on Coins15000 and
		// UnlockAll show: the coins stay at 12000 and nothing unlocks.
		AndroidInAppPurchaseManager.Client.PayNextPurchaseForTest();
		run("click Canvas/InApp/SpecialOffer/Offer");
		// The offer adds 10000 to the starting 2000.
		Assert.Equal(12000, ShopState.instance.Coins);
		Assert.Equal("12000", Game.Text("Canvas/Coins/Value"));

		run("click Canvas/InApp/Back");
		open("Shop");
		Assert.True(Game.Active("Canvas/InApp/AllItems"));
		Assert.False(Game.Active("Canvas/InApp/SpecialOffer") || Game.Active("Canvas/InApp/Restore"));
		run("click Canvas/InApp/AllItems/Coins15000", "click Canvas/InApp/AllItems/UnlockAll");
		Assert.Equal(12000, ShopState.instance.Coins);
		Assert.False(ShopState.instance.UnlockAllItems);

		run("click Canvas/InApp/Back");
		open("More");
		run("click Canvas/More/Restore");
		Assert.True(Game.Active("Canvas/InApp/Restore"));
		Assert.False(Game.Active("Canvas/InApp/AllItems") || Game.Active("Canvas/InApp/SpecialOffer"));
		run("click Canvas/InApp/Restore/Restore");
		Assert.Equal(12000, ShopState.instance.Coins);
	}

	// The billing handlers are static: a Main loaded again (Restart) must not pay a purchase twice.
	[Fact]
	public void APaidPurchaseAddsItsCoinsOnceAfterMainIsLoadedAgain() {
		start();
		open("More");
		// Restart loads Main again while the static billing handlers stay registered; eight
		// seconds give the reload time to reach Main.
		run("click Canvas/More/Restart", "wait 8");
		Assert.StartsWith("[Main]", Game.Show());
		AndroidInAppPurchaseManager.Client.PayNextPurchaseForTest();
		open("Shop");
		run("click Canvas/InApp/AllItems/Coins2000");
		// The 2000 start plus the pack's 2000 gives 4000; paid twice, it would read 6000.
		Assert.Equal(4000, ShopState.instance.Coins);
		// The paid purchase is consumed, so no purchase is left in the inventory.
		Assert.Empty(AndroidInAppPurchaseManager.Client.Inventory.Purchases);
	}

	// Unlock All held in the inventory is granted once: at the billing check on start, not again on restore.
	[Fact]
	public void UnlockAllInTheInventoryIsGrantedOnce() {
		start();
		AndroidInAppPurchaseManager.Client.Inventory.AddPurchaseForTest(InAppManager.ProductIdUnlockAllItems);
		open("More");
		run("click Canvas/More/Restore", "click Canvas/InApp/Restore/Restore");
		Assert.True(ShopState.instance.UnlockAllItems);
		// Unlock All brings 24000 coins on top of the 2000 start, 26000 in all.
		Assert.Equal(26000, ShopState.instance.Coins);
		Assert.False(Game.Get<Button>("Canvas/InApp/Restore/Restore").interactable);

		// Restore is called on the component, past the disabled button, and Main is then
		// restarted; the coins still read 26000.
		Game.Get<InAppScene>("Canvas/InApp").Restore();
		run("click Canvas/InApp/Back", "click Canvas/More/Restart", "wait 8");
		Assert.Equal(26000, ShopState.instance.Coins);
	}

	[Fact]
	public void AchievementsCountAndTheBestScoreReachTheLeaderboard() {
		start();
		run("away 2", "wait 3");
		open("More");
		run("wait 1");
		Assert.Equal("1", Game.Text("Canvas/More/Achievements/Count"));
		Assert.True(unlocked(BooGameCenterManager.ACHIEVEMENT_HAPPY_OWNER));
		// The leaderboard holds the score times ten as a whole number, so a score of 3.2 is
		// submitted as 32.
		Assert.Equal((long)(GameState.instance.Score * 10), play.Scores[BooGameCenterManager.ANDROID_LEADERBOARD_ID]);
		Assert.True(play.Scores[BooGameCenterManager.ANDROID_LEADERBOARD_ID] > 0);
		run("click Canvas/More/Achievements", "click Canvas/More/Leaderboard");
		Assert.False(Game.Active("Canvas/Dialog"));
	}

	[Fact]
	public void NotSignedInAsksToSignInAndSubmitsNothing() {
		// With RefuseForTest set, sign-in does not succeed, so each button asks to sign in instead
		// of opening its view.
		start(() => GooglePlayConnection.RefuseForTest = true);
		run("away 2", "wait 3");
		open("More");
		foreach (string button in new[] { "Achievements", "Leaderboard" }) {
			run("click Canvas/More/" + button);
			Assert.Equal("Please sign in to Google Play.", Game.Text("Canvas/Dialog/Content/Title"));
			run("click Canvas/Dialog/Content/Button1");
			Assert.False(Game.Active("Canvas/Dialog"));
		}
		Assert.Empty(play.Achievements);
		Assert.Empty(play.Scores);
		Assert.Equal("0", Game.Text("Canvas/More/Achievements/Count"));
	}

	// For each achievement a rule unlocks, the call (1, 2, ...) on which it was unlocked.
	static string unlocks(Action rule, int calls) {
		// Clearing the list lets an id unlocked by an earlier run be recorded again.
		play.Achievements.Clear();
		string result = "";
		for (int i = 1; i <= calls; i++) {
			int count = play.Achievements.Count;
			rule();
			// A call's new entries are those past the count taken before it, with the id prefix
			// dropped: a CUTIE unlocked on the third call adds " 3:CUTIE", and Trim removes the
			// leading space.
			for (int k = count; k < play.Achievements.Count; k++) result += " " + i + ":" + play.Achievements[k].Id.Replace("YOUR_ACHIEVEMENT_ID_", "");
		}
		return result.Trim();
	}

	[Fact]
	public void CountedAchievementsUnlockAtTheirThresholds() {
		start();
		Assert.Equal("3:CUTIE 6:HANDSOME 10:STAR", unlocks(AchievementHelper.SelfieMade, 12));
		Assert.Equal("1:SOCIAL_DOGGIE 4:SOCIAL_FREAK 7:SOCIAL_CELEBRITY", unlocks(AchievementHelper.FacebookPost, 8));
		Assert.Equal("5:BOO_LOVER 10:DOGS_DREAM 20:BOO_LOVES_YOU", unlocks(AchievementHelper.PlayedWithBoo, 25));
		// Playing with Boo counts a day at a time.
		UnbiasedTime.Offset += TimeSpan.FromDays(1);
		Assert.Equal("5:BOO_LOVER", unlocks(AchievementHelper.PlayedWithBoo, 5));
	}

	[Fact]
	public void DialogFloatingTextAndAnimationSpeed() {
		start();
		open("More");
		run("slide Canvas/More/AnimationSpeed 1.5");
		Assert.Equal(1.5f, Game.Get<Animator>("Boo").speed);
		Assert.Equal(Game.Get<ToggleImageColor>("Canvas/More/Notifications/Checked").ColorOff, Game.Get<Image>("Canvas/More/Notifications/Checked").color);

		run("click Canvas/More/Back");
		open("Play");
		Assert.Equal("You just received 30 coins, pocket money for your BOO", Game.Text("Canvas/Dialog/Content/Title"));
		Assert.True(Game.Active("Canvas/DialogBlur"));
		Assert.False(Game.Get<UnityStandardAssets.ImageEffects.Blur>("Main Camera").enabled);
		run("click Canvas/Dialog/Content/Button1");
		Assert.False(Game.Active("Canvas/Dialog") || Game.Active("Canvas/DialogBlur"));

		run("wait 1", "click Canvas/Play/PlayToggle");
		// The toggle spawns a floating text for the Play gain, which is gone two seconds later.
		Assert.Contains("Canvas/FloatingTexts/FloatingText(Clone): + 5 % | (", Game.Show());
		run("wait 2");
		Assert.DoesNotContain("FloatingText(Clone)", Game.Show());
	}

	[Fact]
	public void DrawLineRestoresTheGuiState() {
		Matrix4x4 matrix = GUI.matrix;
		GUI.color = Color.green;
		Drawing.DrawLine(new Vector2(10, 10), new Vector2(50, 80), Color.red, 3f);
		// The GUI matrix and colour are the same after the call as before it, so drawing done
		// after a line is not rotated or tinted.
		Assert.Equal(matrix, GUI.matrix);
		Assert.Equal(Color.green, GUI.color);
		// The texture the line is drawn with is left in the static lineTex.
		Assert.NotNull(Drawing.lineTex);
	}
}
