using UnityEngine;
using Xunit;

// Moving about between the screens of Main.
public class MovingTests {
	[Fact]
	public void ScreensOpenFromMainAndGoBackThroughTheStack() {
		Game.Start();
		Game.Run("click Canvas/Dialog/Content/Button1", "click Canvas/Main/TopMenu/Items/Wear");
		Assert.True(Game.Active("Canvas/Wear"));
		Assert.False(Game.Active("Canvas/Main"));
		Assert.Equal("wear", Game.Get<UnityEngine.UI.Image>("Canvas/Background").sprite.name);
		Game.Run("click Canvas/Wear/Home/Back");
		Assert.True(Game.Active("Canvas/Main"));
		Game.Run("click Canvas/Main/TopMenu/Items/More", "click Canvas/More/Restore");
		Assert.True(Game.Active("Canvas/InApp/Restore"));
		Game.Run("click Canvas/InApp/Back");
		Assert.True(Game.Active("Canvas/More"));
		Game.Run("click Canvas/More/Back", "click Canvas/Main/Days");
		Assert.Contains("Canvas/Days/Count: 0", Game.Show());
		// Back from a stack that holds only Main, then from an empty one: Main both times.
		Game.Run("click Canvas/Days/Back", "click Canvas/Main/Days", "click Canvas/Days/Back");
		Assert.True(Game.Active("Canvas/Main"));
	}

	[Fact]
	public void MenuTapsAndEscape() {
		Game.Start();
		Game.Run("click Canvas/Main/TopMenu/Close");
		Assert.True(TopMenuAnim.mShow);
		Game.Run("click Canvas/Main/TouchArea");
		Assert.Equal("bark", Game.Get<Animator>("Boo").LastTrigger);
		Assert.Contains("not active", Game.Run("click Canvas/Wear/Home/Back"));
		Game.Run("key escape");
		Assert.True(Engine.QuitRequested);
	}

	// The first-run hint names the lowest need; ties go to clothes first.
	[Fact]
	public void TheFirstHintSpeaksOfTheLowestNeed() {
		string[][] cases = {
			new[] { "food", "Boo is hungry, give him something tasty !" },
			new[] { "fashion", "Boo needs some new clothes !" },
			new[] { "tie", "Boo needs some new clothes !" },
		};
		foreach (string[] c in cases) {
			Game.Start(before: () => {
				GameState s = GameState.instance;
				s.Food = s.Travel = s.Play = s.Fashion = s.Health = 0.8;
				// A last step in the future holds the needs still, so a tie stays a tie.
				s.LastSimulationStepDate = s.LastSimulationStepDate.AddDays(1);
				if (c[0] == "food") s.Food = 0.4;
				else s.Fashion = 0.4;
				if (c[0] == "tie") s.Food = 0.4;
			});
			Game.Run("wait 3");
			Assert.Equal(c[1], Game.Text("Canvas/Dialog/Content/Title"));
		}
	}
}
