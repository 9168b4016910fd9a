using System.Linq;
using Xunit;
using static Player;

public class EffectsTests
{
	// a GUI button spawns its effect, which DeadTime removes; StopCAM stops and restarts the camera animation; VisibleBG hides and shows the background
	[Fact]
	public void SampleScene()
	{
		// o[0] comes before the first step; o[n] is the output of step n, counting from 1.
		string[] o = new Player().RunScene("Sample", "gui Coin", "wait 1", "show", "wait 1.5", "show", "click StopCAM", "show Main Camera", "click StopCAM", "show Main Camera",
			"click VisibleBG", "show", "click VisibleBG", "show Background");
		Assert.Contains("pos=(0, 1.5, 0)", Shown(o[3], "effect04(Clone)"));
		// 2.5 s after the click, the Coin clone is gone.
		Assert.Null(Shown(o[5], "effect04(Clone)"));
		Assert.Contains("animation=stopped", Shown(o[7], "Main Camera"));
		Assert.Contains("animation=playing", Shown(o[9], "Main Camera"));
		Assert.Null(Shown(o[11], "Background"));
		Assert.NotNull(Shown(o[13], "Background"));
	}

	// the scrolling and sprite-sheet textures move; the welcome sound plays unmuted with the effects on;
	// the click sound of each brick kind, and the falling sound once within its threshold
	[Fact]
	public void Effects()
	{
		string[] o = new Player().RunScene("Sample", "gui AuraStream --- With 4 color pattern", "gui AuraWave --- With 4 color pattern", "wait 0.5", "show", "wait 0.5", "show");
		foreach (string effect in new[] { "effect01(Clone)", "effect02(Clone)" })
		{
			Assert.Contains("offset=", Shown(o[4], effect));
			Assert.NotEqual(Shown(o[4], effect), Shown(o[6], effect));
		}

		// The player starts with the effects pref on.
		o = new Player("Bootzilla-fx=true").Run("click B_Start", "click B_Level1", "wait 0.5", "show W_WELLCOME", "click WellcomeBtn", "click Brick_Explode", "show Audio_FX",
			"collide Brick_Normal Brick_DJ", "collide Brick_Normal Brick_DJ", "show", "click Brick_Fixed", "show Audio_FX", "wait 1", "click Brick_Normal", "show Audio_FX", "click Brick_DJ", "show Audio_FX");
		Assert.DoesNotContain("muted", Shown(o[4], "W_WELLCOME"));
		Assert.Contains("playing", Shown(o[4], "W_WELLCOME"));
		Assert.Contains("audio=clickExplodeAudio playing", Shown(o[7], "Audio_FX"));
		// Two collisions within the falling threshold give only one one-shot sound.
		Assert.Single(o[10].Split('\n'), l => l.StartsWith("One shot audio "));
		Assert.Contains("audio=clickFixedAudio", Shown(o[12], "Audio_FX"));
		Assert.Contains("audio=clickNormalAudio", Shown(o[15], "Audio_FX"));
		Assert.Contains("audio=clickAudio", Shown(o[17], "Audio_FX"));
	}
}
