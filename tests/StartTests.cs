/*
 * Boots the game from its first screen and checks where it lands. It shows the tutorial when the
 * tutorial has not been seen, Main when a state is saved, and Main again after a quit and reboot
 * once the four tutorial pages have been clicked through.
 */
using System.IO;
using Xunit;

// The start opens the tutorial on a first run and Main once a state is saved.
public class StartTests {
	[Fact]
	public void FirstRunShowsTheTutorial() {
		Game.Start(tutorialSeen: false);
		Assert.StartsWith("[TutorialIos]", Game.Show());
		Assert.Contains("Meet Boo", Game.Show());
	}

	[Fact]
	public void SavedStateOpensMainWithItsCoins() {
		Game.Start(before: () => {
			ShopState.instance.Coins = 1234;
			ShopState.instance.Save();
			GameSettings.instance.Save();
			Game.Reload();
		});
		string screen = Game.Show();
		Assert.StartsWith("[Main]", screen);
		Assert.Contains("Canvas/Coins/Value: 1234", screen);
	}

	[Fact]
	public void TheTutorialIsShownUntilItHasBeenGoneThrough() {
		Game.Start(tutorialSeen: false);
		Game.Run("wait 1", "click Canvas/Tutorial/Page1", "wait 1", "click Canvas/Tutorial/Page2", "wait 1",
			"click Canvas/Tutorial/Page3", "wait 1", "click Canvas/Tutorial/Page4", "wait 6");
		Assert.StartsWith("[Main]", Game.Show());
		// Quit, Reload and Boot read the saved state from disk, so landing on Main again shows
		// that finishing the tutorial was stored.
		Host.Quit();
		Game.Reload();
		Host.Boot();
		Game.Run("wait 6");
		Assert.StartsWith("[Main]", Game.Show());
	}
}
