using Xunit;
using static Player;

public class HomeTests
{
	// B_Start slides in the choose-level page with the total score; a locked level does nothing, Back closes the page,
	// an unlocked level starts the Game scene on that level
	[Fact]
	public void ChooseLevel()
	{
		// o[i] is the output of the i-th command, so o[3] is the first show and o[11] the last.
		string[] o = new Player().Run("click B_Start", "wait 1", "show W_LEVELS", "click B_Level2", "prefs", "click W_LEVELS/B_Back", "wait 1", "show W_LEVELS", "click B_Level1", "wait 0.5", "show");
		Assert.Contains("pos=(0, 2.19, -8)", Shown(o[3], "W_LEVELS"));
		Assert.Contains("text=\"0\"", Shown(o[3], "TotalScore"));
		// Clicking the locked Level2 must not save a current level.
		Assert.DoesNotContain("currentLevel", o[5]);
		Assert.Contains("pos=(0, 11.5, -8)", Shown(o[8], "W_LEVELS"));
		Assert.Contains("gameState: welcome", o[11]);
		Assert.Contains("material=Level1_materialDJ", Shown(o[11], "Brick_DJ"));

		// Level 1 passed unlocks Level2; the total score must read 300 from these prefs.
		o = new Player("Bootzilla-lastLevelPassed=1", "Bootzilla-Score-Level0=300", "Bootzilla-Score-Level1=9999999").Run("click B_Start", "click B_Level2", "wait 0.5", "show");
		Assert.Contains("TOTAL SCORE: 300", o[1]);
		Assert.Contains("material=Level2_materialDJ", Shown(o[4], "Brick_DJ"));
	}

	// B_Help and B_Info slide their pages in; their B_Back slides them out and clears the flags, so Esc quits again
	[Fact]
	public void HelpAndInfoPages()
	{
		// The outputs checked are o[3], o[6], o[9] and o[12] for the shows, and o[13] for Escape.
		string[] o = new Player().Run("click B_Help", "wait 1", "show W_HELP", "click W_HELP/B_Back", "wait 1", "show W_HELP",
			"click B_Info", "wait 1", "show W_INFO", "click W_INFO/B_Back", "wait 1", "show W_INFO", "key Escape");
		Assert.Contains("pos=(0, 0.96, -9)", Shown(o[3], "W_HELP"));
		Assert.Contains("pos=(0, 11.51, -9)", Shown(o[6], "W_HELP"));
		Assert.Contains("pos=(0, 0.96, -9)", Shown(o[9], "W_INFO"));
		Assert.Contains("pos=(0, 11.51, -9)", Shown(o[12], "W_INFO"));
		Assert.Contains("Application.Quit", o[13]);
	}

	// the mute buttons toggle music and effects, change their texture, are saved, and are applied at the start of both scenes;
	// B_Back closes the page, and Esc in the game
	[Fact]
	public void Options()
	{
		Player player = new Player();
		// With no prefs the start scene plays muted, so toggling both buttons here unmutes them.
		string[] o = player.Run("show StartController", "click B_Options", "wait 1", "click B_Mute_BG", "click B_Mute_FX", "wait 1", "show", "click W_OPTIONS/B_Back", "wait 1", "show W_OPTIONS", "prefs");
		Assert.Contains("playing muted", Shown(o[1], "StartController"));
		Assert.DoesNotContain("muted", Shown(o[7], "StartController"));
		Assert.DoesNotContain("muted", Shown(o[7], "B_Start"));
		Assert.Contains("texture=MusicON", Shown(o[7], "B_Mute_BG"));
		Assert.Contains("texture=FxON", Shown(o[7], "B_Mute_FX"));
		Assert.Contains("pos=(0, 11.51, -10)", Shown(o[10], "W_OPTIONS"));
		Assert.Contains("Bootzilla-fx = true", o[11]);
		Assert.Contains("Bootzilla-music = true", o[11]);

		// The same Player shares its prefs file, so the unmuted settings saved above apply at the
		// start of the Game scene.
		o = player.Run(Then(Play, "show", "click Btn_Pause", "click W_PAUSE/B_Options", "wait 1", "click W_OPTIONS/B_Mute_BG", "key Escape", "wait 1", "show", "prefs"));
		Assert.DoesNotContain("muted", Shown(o[5], "Audio_BG"));
		Assert.DoesNotContain("muted", Shown(o[5], "Audio_FX"));
		Assert.Contains("texture=MusicON", Shown(o[5], "B_Mute_BG"));
		// o[12] follows Escape, so the page has closed and only music was muted again.
		Assert.Contains("muted", Shown(o[12], "Audio_BG"));
		Assert.Contains("texture=MusicOFF", Shown(o[12], "B_Mute_BG"));
		Assert.Contains("pos=(0, 11.51, -10)", Shown(o[12], "W_OPTIONS"));
		Assert.Contains("Bootzilla-music = false", o[13]);
	}

	// the info page's logo and link open their web pages
	[Fact]
	public void InfoLinks()
	{
		string[] o = new Player().Run("click B_Info", "wait 1", "click Ellelio_Logo", "click djs_link");
		Assert.Contains("OpenURL http://www.studio.example/", o[3]);
		Assert.Contains("OpenURL http://www.band.example/", o[4]);
	}

	// Esc with a page open does not quit; with no page open it quits and ends the game
	[Fact]
	public void EscapeQuitsOnlyWithNoPageOpen()
	{
		// The player quits at the second Escape, so the final show gets no output segment and only
		// five remain.
		string[] o = new Player().Run("click B_Options", "key Escape", "click W_OPTIONS/B_Back", "key Escape", "show");
		Assert.DoesNotContain("Application.Quit", o[2]);
		Assert.Contains("Application.Quit", o[4]);
		Assert.Equal(5, o.Length);
	}
}
