/*
 * Each test starts the game through Game, acts as a player would with clicks, typing and waits,
 * and then checks the notification controller, the settings and the shop state. The reminder times
 * are checked against Simulation.FirstWarning. The account tests create an account, buy a cap,
 * start again with a fresh data folder on the same server, and log in to get the cap back.
 */
using System.Linq;
using Xunit;

// The reminders of the settings, and the account.
public class AccountTests {
	[Fact]
	public void PausingSchedulesTheRemindersOnlyWhenSwitchedOn() {
		Game.Start();
		ISN_LocalNotificationsController notifications = ISN_LocalNotificationsController.Instance;
		// The expected delays are read before pausing, and each reminder is measured from before,
		// which is taken just ahead of the pause; the five-second window either way allows for
		// that gap.
		SimulationResult expected = Simulation.FirstWarning();
		System.DateTime before = System.DateTime.Now;
		Game.Run("away 0");
		Assert.Equal(3, notifications.Scheduled.Count);
		int[] seconds = { expected.ParamTime, expected.DeathWarningTime, expected.DeathTime };
		for (int i = 0; i < 3; i++)
			Assert.InRange((notifications.Scheduled[i].Date - before).TotalSeconds, seconds[i] - 5, seconds[i] + 5);
		// Button1 closes the dialog that is open at start. Restarting then takes back all three
		// reminders.
		Game.Run("click Canvas/Dialog/Content/Button1", "click Canvas/Main/TopMenu/Items/More", "click Canvas/More/Restart");
		Assert.Empty(notifications.Scheduled);
		// Waits out the restart. The Notifications tap then turns the setting off, as the next
		// assert shows, so pausing schedules nothing.
		Game.Run("wait 6", "click Canvas/Main/TopMenu/Items/More", "click Canvas/More/Notifications", "away 0");
		Assert.False(GameSettings.instance.Notifications);
		Assert.Empty(notifications.Scheduled);
	}

	static void openLogin() {
		Game.Run("click Canvas/Dialog/Content/Button1", "click Canvas/Main/TopMenu/Items/More", "click Canvas/More/Login");
	}

	/// <summary>
	/// Returns the screen dump; when it starts with "[Main]", the login screen has closed and the
	/// action succeeded.
	/// </summary>
	static string account(string button, string email, string password) {
		Game.Run("type Canvas/Login/Email " + email, "type Canvas/Login/Password " + password, "click Canvas/Login/" + button);
		return Game.Show();
	}

	[Fact]
	public void BoughtClothesComeBackFromTheServerOnLogin() {
		Game.Start();
		openLogin();
		Assert.StartsWith("[Main]", account("CreateAccount", "boo@example.com", "secret"));
		Assert.Equal("boo@example.com", ShopState.instance.User);
		Game.Run("click Canvas/Dialog/Content/Button1", "click Canvas/Main/TopMenu/Items/Wear", "click Canvas/Wear/Home/head", "wait 1",
			"click Canvas/Wear/head/Item(Clone)#1", "click Canvas/Dialog/Content/Button2");
		Assert.True(ShopState.instance.WearItems.ContainsKey("Baseball Cap"));
		Game.Run("quit");
		// Another phone: its own data folder, the same server.
		Game.Start(sameServer: true);
		// The new data folder starts with no clothes, so after login the cap can only come from
		// the server.
		Assert.Empty(ShopState.instance.WearItems);
		openLogin();
		Assert.StartsWith("[Main]", account("Login", "boo@example.com", "secret"));
		Assert.Equal("head", ShopState.instance.WearItems["Baseball Cap"]);
	}

	[Fact]
	public void TakenEmailsAndWrongPasswordsAreRefused() {
		Game.Start();
		openLogin();
		account("CreateAccount", "boo@example.com", "secret");
		Game.Run("click Canvas/Main/TopMenu/Items/More", "click Canvas/More/Login");
		// Differs from the registered email only in case, yet it is refused as taken.
		Assert.Contains("Canvas/Login/Message: Email is already registered, try different", account("CreateAccount", "Boo@example.com", "other"));
		Assert.Contains("Canvas/Login/Message: Wrong email or password", account("Login", "boo@example.com", "wrong"));
		SimpleFirebaseUnity.Firebase.OfflineForTest = true;
		Assert.Contains("Canvas/Login/Message: Connection error", account("Login", "boo@example.com", "secret"));
		Game.Run("click Canvas/Login/Back");
		Assert.StartsWith("[Main]", Game.Show());
	}
}
