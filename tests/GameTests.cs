using System;
using System.IO;
using System.Linq;
using Xunit;
using static Player;

public class GameTests
{
	/// <summary>
	/// The wait gives the lose page time to come up.
	/// </summary>
	static readonly string[] DJLost = { "trigger Brick_DJ Ground_Death", "wait 1" };

	static int Count(string output, string name)
	{
		// The trailing space keeps out names that merely start with the given one.
		return output.Split('\n').Count(l => l.StartsWith(name + " "));
	}

	// the chosen level's layout and materials are loaded, the welcome screen shows and plays; its button starts play
	[Fact]
	public void StartLevel()
	{
		string[] o = new Player().Run("click B_Start", "click B_Level1", "wait 0.5", "show", "click WellcomeBtn", "wait 0.5", "show");
		Assert.Contains("gameState: welcome", o[4]);
		Assert.Equal(7, o[4].Split('\n').Count(l => l.Contains("[Brick]")));
		Assert.Contains("material=Level1_materialNormal2x", Shown(o[4], "Brick_Normal"));
		Assert.Contains("material=Level1_materialEternal2x", Shown(o[4], "Brick_Eternal"));
		Assert.Contains("audio=Level1_wellcomeSound playing muted", Shown(o[4], "W_WELLCOME"));
		Assert.Contains("Unfreezed bricks!", o[5]);
		Assert.Contains("gameState: play", o[7]);
		Assert.Null(Shown(o[7], "W_WELLCOME"));
		Assert.Contains("audio=Level1_BGSound playing", Shown(o[7], "Audio_BG"));
	}

	// a normal brick breaks into pieces (a second tap while it breaks does nothing) and an explode brick pushes its neighbours,
	// each for 100; fixed, eternal, base and DJ bricks do not break; the score and bricks-left texts follow; a brick on the death plane is destroyed
	[Fact]
	public void BreakBricks()
	{
		// Each break or explosion scores 100. The normal brick lost to the death plane brings
		// BricksLeft to 0 but adds nothing, so the score stays 200.
		string[] o = new Player().Run(Then(Play, "show BricksLeft", "click Brick_Normal", "show Brick_Normal", "click Brick_Normal", "wait 1", "show", "click Brick_Explode", "wait 2", "show",
			"click Brick_Fixed", "click Brick_Eternal", "click Brick_Base", "click Brick_DJ", "trigger Brick_Normal Ground_Death", "wait 0.1", "show"));
		Assert.Contains("text=\"3\"", Shown(o[5], "BricksLeft"));
		Assert.Contains("animator=BreakBricsAnimation", Shown(o[7], "planePieces1x(Clone)"));
		Assert.Contains("text=\"100\"", Shown(o[10], "Score"));
		Assert.Contains("text=\"2\"", Shown(o[10], "BricksLeft"));
		Assert.Equal(1, Count(o[10], "Brick_Normal"));
		Assert.Contains("text=\"200\"", Shown(o[13], "Score"));
		Assert.Null(Shown(o[13], "Brick_Explode"));
		// The explosion pushed the fixed brick to x 1.89.
		Assert.Contains("pos=(1.89, -3.5, 0)", Shown(o[13], "Brick_Fixed"));
		Assert.Null(Shown(o[20], "Brick_Normal"));
		foreach (string brick in new[] { "Brick_Fixed", "Brick_Eternal", "Brick_Base", "Brick_DJ" })
			Assert.NotNull(Shown(o[20], brick));
		Assert.Contains("text=\"200\"", Shown(o[20], "Score"));
		Assert.Contains("text=\"0\"", Shown(o[20], "BricksLeft"));
	}

	// twin bricks go together, or in the push flavour are both pushed; a slippery brick pushes sideways a brick landing on it;
	// both kinds keep their kind in a saved layout
	[Fact]
	public void TwinAndSlipperyBricks()
	{
		Player player = new Player();
		string[] o = player.Run(Then(Play, "key E", "key Alpha4", "key Alpha4", "key Alpha5", "drag Brick_Slippery 320 0", "key G", "show",
			"click Brick_Twin2", "collide Brick_Slippery Brick_Explode", "wait 0.5", "show"));
		Assert.NotNull(Shown(o[11], "Brick_Twin1"));
		Assert.NotNull(Shown(o[11], "Brick_Twin2"));
		Assert.Contains("pos=(1, -4, 0)", Shown(o[11], "Brick_Slippery"));
		Assert.DoesNotContain("Brick_Twin", o[15]);
		Assert.DoesNotContain("pos=(1, -3.5, 0)", Shown(o[15], "Brick_Explode"));
		// The layout is saved to autosave.xml when G starts play.
		Assert.Equal(new[] { "slippery", "twin", "twin" }, BrickCollection.Load(Path.Combine(player.Data, "Saves", "autosave.xml")).ToArray()
			.Select(b => b.Type).Where(t => t == "twin" || t == "slippery").OrderBy(t => t));

		o = new Player().Run(Then(Play, "key E", "key P", "key Alpha4", "key Alpha4", "key G", "click Brick_Twin1", "wait 0.5", "show"));
		Assert.DoesNotContain("pos=(0, 5, 0)", Shown(o[12], "Brick_Twin1"));
		Assert.DoesNotContain("pos=(0, 5, 0)", Shown(o[12], "Brick_Twin2"));
	}

	// with no breakable brick left and the DJ on the console the win sequence plays and the win page shows the scores;
	// the first pass stores the score, unlocks the next level and counts one played game
	[Fact]
	public void Win()
	{
		// Only the first six steps of Break are used here.
		string[] o = new Player().Run(Then(Play, Break.Take(6).ToArray(), "wait 2.5", "show", "wait 5", "show", "prefs"));
		Assert.Contains("audio=spinningDJ", Shown(o[12], "Audio_FX"));
		Assert.NotNull(Shown(o[12], "FireFX1"));
		Assert.Contains("material=materialDJSmile", Shown(o[12], "Brick_DJ"));
		Assert.DoesNotContain("pos=(0, -3, 0)", Shown(o[12], "Brick_DJ"));
		Assert.Contains("gameState: win", o[14]);
		Assert.Contains("text=\"300\"", Shown(o[14], "WinLevelScore"));
		Assert.Contains("text=\"300\"", Shown(o[14], "WinFinalScore"));
		Assert.Null(Shown(o[14], "NewRecord"));
		// The score key for the first level ends in 0, while lastLevelPassed becomes 1.
		Assert.Contains("Bootzilla-Score-Level0 = 300", o[15]);
		Assert.Contains("Bootzilla-lastLevelPassed = 1", o[15]);
		// Matched against whole lines, so "= 1" cannot match a longer count such as "= 10".
		Assert.Contains("Bootzilla-playedGame = 1", o[15].Split('\n'));
	}

	// a replay stores its score and shows the new-record icon only when the score is better
	[Fact]
	public void NewRecordOnlyWhenBetter()
	{
		// This path scores 200, because one normal brick is lost to the death plane without
		// points.
		string[] lower = { "trigger Brick_Normal Ground_Death", "wait 0.5", "click Brick_Explode", "wait 2", "collide Brick_Base Brick_DJ", "click Brick_Normal", "wait 7" };
		string[] o = new Player().Run(Then(Play, lower, "prefs", "click B_Again", "wait 0.5", Break, "show Win_Panel", "prefs", "click B_Again", "wait 0.5", lower, "show Win_Panel", "prefs"));
		Assert.Contains("Bootzilla-Score-Level0 = 200", o[12]);
		Assert.NotNull(Shown(o[22], "NewRecord"));
		Assert.Contains("Bootzilla-Score-Level0 = 300", o[23]);
		Assert.NotNull(Shown(o[33], "WinLevelScore"));
		// A replay scoring 200 after a best of 300 keeps 300 and shows no NewRecord.
		Assert.Null(Shown(o[33], "NewRecord"));
		Assert.Contains("Bootzilla-Score-Level0 = 300", o[34]);
	}

	// the DJ lost on the death plane or beside the console shows the lose page, whose Again replays without the welcome
	// screen; the third loss with helps left shows the try-again-special page with the helps left
	[Fact]
	public void Lose()
	{
		string[] o = new Player().Run(Then(Play, DJLost, "show Lose_Panel", "click Lose_Panel/B_Again", "wait 0.5", "collide Brick_DJ Base_Panel", "wait 1", "show Lose_Panel",
			"click Lose_Panel/B_Again", "wait 0.5", DJLost, "show"));
		Assert.Contains("Perso: DJ Morto", o[6]);
		Assert.NotNull(Shown(o[7], "Lose_Panel"));
		Assert.Contains("Unfreezed bricks!", o[9]);
		Assert.DoesNotContain("W_WELLCOME", o[9]);
		Assert.NotNull(Shown(o[12], "Lose_Panel"));
		// On the third loss with helps left, the lose page stays hidden.
		Assert.Null(Shown(o[17], "Lose_Panel"));
		Assert.Contains("text=\"5 helps left!\"", Shown(o[17], "HelpsLeft"));
	}

	// Again special brings the asteroids, blows the bricks away and wins, marks the level passed and spends a help
	[Fact]
	public void AgainSpecial()
	{
		string[] again = { "click Lose_Panel/B_Again", "wait 0.5" };
		string[] o = new Player().Run(Then(Play, DJLost, again, DJLost, again, DJLost, "click B_AgainSpecial", "wait 3", "show DJAsteroids", "wait 9", "show", "prefs"));
		Assert.NotNull(Shown(o[17], "DJAsteroids"));
		Assert.Contains("gameState: win", o[19]);
		Assert.NotNull(Shown(o[19], "Win_Panel"));
		Assert.Null(Shown(o[19], "Brick_Normal"));
		// Again special stores 9999999 as the level score.
		Assert.Contains("Bootzilla-Score-Level0 = 9999999", o[20]);
		Assert.Contains("Bootzilla-lastLevelPassed = 1", o[20]);
		Assert.Contains("Bootzilla-helpLeft = 5", o[20]);
	}

	// Esc or Main on the lose page goes to the Home scene
	[Fact]
	public void LoseToHome()
	{
		string[] o = new Player().Run(Then(Play, DJLost, "key Escape", "wait 0.5", "show B_Start", Play, DJLost, "click Lose_Panel/B_Main", "wait 0.5", "show B_Start"));
		Assert.NotNull(Shown(o[9], "B_Start"));
		Assert.NotNull(Shown(o[18], "B_Start"));
	}

	// Continue shows the final screen and stores a download code once; Again replays, Next starts the next level,
	// whose win page has no Next; Menu and Esc go Home
	[Fact]
	public void WinPage()
	{
		string[] o = new Player().Run(Then(Play, Break, "click B_Continue", "show Win_Panel", "prefs", "click B_Continue", "prefs", "click B_Again", "wait 0.5", "show W_WELLCOME",
			Break, "click B_Next", "wait 0.5", "show W_WELLCOME", "click WellcomeBtn", Break, "show Win_Panel", "click B_Menu", "wait 0.5", "show B_Start",
			"click B_Start", "click B_Level2", "wait 0.5", "click WellcomeBtn", Break, "key Escape", "wait 0.5", "show B_Start"));
		Assert.NotNull(Shown(o[13], "FinalWinScreen"));
		Assert.NotNull(Shown(o[13], "B_Next"));
		string code = o[14].Split('\n').Single(l => l.StartsWith("Bootzilla-DownloadCode = "));
		// The second Continue shows the same code, so it was stored only once.
		Assert.Contains(code, o[16]);
		Assert.Contains("LOADED LEVEL 0", o[18]);
		Assert.Contains("no active object W_WELLCOME", o[19]);
		Assert.Contains("LOADED LEVEL 1", o[28]);
		Assert.NotNull(Shown(o[29], "W_WELLCOME"));
		Assert.NotNull(Shown(o[38], "B_Again"));
		Assert.Null(Shown(o[38], "B_Next"));
		Assert.NotNull(Shown(o[41], "B_Start"));
		Assert.NotNull(Shown(o[55], "B_Start"));
	}

	// Esc or Btn_Pause pauses, Esc or Back resumes; Help and Options slide their pages in, HelpDrag flips the help pages;
	// Restart reloads the level and Menu goes Home
	[Fact]
	public void Pause()
	{
		string[] o = new Player().Run(Then(Play, "key Escape", "wait 0.5", "show W_PAUSE", "key Escape", "wait 0.5", "show W_PAUSE", "click Btn_Pause", "wait 0.5", "click W_PAUSE/B_Back", "wait 0.5",
			"click W_PAUSE/B_Help", "wait 1", "show W_HELP", "click HelpDrag", "wait 0.5", "show HelpDrag", "click HelpDrag", "wait 0.5", "show HelpDrag",
			"click W_PAUSE/B_Options", "wait 1", "show W_OPTIONS", "click W_PAUSE/B_Restart", "wait 0.5", "click W_PAUSE/B_Menu", "wait 0.5", "show B_Start"));
		Assert.Contains("Freezed bricks!", o[5]);
		Assert.Contains("animator=BG_Pause_Enter", Shown(o[7], "W_PAUSE"));
		Assert.Contains("Unfreezed bricks!", o[9]);
		Assert.Contains("animator=BG_Pause_Exit", Shown(o[10], "W_PAUSE"));
		Assert.Contains("Freezed bricks!", o[11]);
		Assert.Contains("Unfreezed bricks!", o[14]);
		Assert.Contains("pos=(0, 0.96, -9)", Shown(o[17], "W_HELP"));
		Assert.Contains("pos=(-0.88, 0.96, -9)", Shown(o[20], "HelpDrag"));
		Assert.Contains("pos=(0, 0.96, -9)", Shown(o[23], "HelpDrag"));
		Assert.Contains("pos=(0, 0.96, -10)", Shown(o[26], "W_OPTIONS"));
		Assert.Contains("LOADED LEVEL 0", o[28]);
		Assert.NotNull(Shown(o[31], "B_Start"));
	}

	// the editor adds bricks (the DJ once), moves them on the grid, rotates, resizes, clones and deletes them (both twins),
	// saves and reloads the layout through the Save/Load window, which Esc closes, and G plays it and saves autosave.xml
	[Fact]
	public void LevelEditor()
	{
		Player player = new Player();
		string[] o = player.Run(Then(Play, "key E", "key A", "key A", "key B", "key Alpha1", "key Alpha2", "key Alpha3", "key Alpha6", "key Alpha7", "key Alpha4", "key Alpha4",
			"drag Brick_Twin1 0 0 D", "drag Brick_Explode 320 480", "drag Brick_Explode 320 480 T", "drag Brick_Explode 320 480 Plus", "drag Brick_Explode 320 480 C",
			"drag Brick_Fixed 0 0 D", "key S", "type test.xml", "gui Save/Load", "key L", "key Escape", "gui Save/Load", "key L", "gui Save/Load", "show", "key G", "show MainController"));
		Brick[] bricks = BrickCollection.Load(Path.Combine(player.Data, "Saves", "test.xml")).ToArray();
		Assert.Equal(2, bricks.Count(b => b.Type == "dj"));
		Assert.Equal(2, bricks.Count(b => b.Type == "base"));
		Assert.Equal(1, bricks.Count(b => b.Type == "fixed"));
		Assert.DoesNotContain(bricks, b => b.Type == "twin");
		foreach (float x in new[] { 1, 1.5f })
			Assert.Contains(bricks, b => b.Type == "explode" && b.PositionX == x && b.PositionY == 2 && b.Length == 2 && Math.Abs(b.RotateZ - 90) < 0.01);
		// Escape closed the Save/Load window, so its button is gone.
		Assert.Contains("no GUI button Save/Load", o[27]);
		Assert.Contains("LOADED LEVEL 0", o[29]);
		Assert.Equal(1, Count(o[30], "Brick_DJ"));
		Assert.Contains("autosave.xml", o[31]);
		Assert.Contains("gameState: play", o[32]);
	}

	// M toggles the music, O logs a new download code, W forces the win page, Q quits and ends the game
	[Fact]
	public void OtherKeys()
	{
		string[] o = new Player().Run(Then(Play, "key M", "show Audio_BG", "key O", "key W", "show", "key Q", "show"));
		Assert.DoesNotContain("muted", Shown(o[6], "Audio_BG"));
		Assert.Contains(" | ", o[7]);
		Assert.Contains("gameState: win", o[9]);
		Assert.NotNull(Shown(o[9], "Win_Panel"));
		Assert.Contains("Application.Quit", o[10]);
		// Quit ends the run, so the show after it adds no entry.
		Assert.Equal(11, o.Length);
	}
}
