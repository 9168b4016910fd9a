// The three scenes of the game, built in code as Unity's scene files would hold them: objects named as the
// scripts look them up, fields wired as the inspector would, blank placeholders for materials, textures and clips.
using System.IO;
using System.Reflection;
using UnityEngine;

static class Scenes
{
	/// <summary>
	/// The position is set after parenting, so x, y and z are offsets from the parent when one is
	/// given.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject(name);
		if (parent != null)
			g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static T Add<T>(GameObject g) where T : Component
	{
		return g.AddComponent<T>();
	}

	// Every Material, Texture2D and AudioClip field gets a blank placeholder named after it
	static T Fill<T>(T c, string prefix = "") where T : Component
	{
		// Only public instance fields whose declared type is exactly one of these three are
		// filled. The prefix keeps the two levels' placeholders apart, as in Level1_ plus the
		// field name. Each clip gets a length of 1, so a source playing it counts as playing for
		// one second.
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
			if (f.FieldType == typeof(Material))
				f.SetValue(c, new Material { name = prefix + f.Name });
			else if (f.FieldType == typeof(Texture2D))
				f.SetValue(c, new Texture2D { name = prefix + f.Name });
			else if (f.FieldType == typeof(AudioClip))
				f.SetValue(c, new AudioClip { name = prefix + f.Name, length = 1 });
		return c;
	}

	/// <summary>
	/// The clip's length sets how long isPlaying stays true after Play: the 0.1 s button click
	/// lasts about six frames.
	/// </summary>
	static AudioSource Audio(GameObject g, string clip, float length)
	{
		AudioSource audio = Add<AudioSource>(g);
		audio.clip = new AudioClip { name = clip, length = length };
		return audio;
	}

	static GameObject Look(GameObject g, string material)
	{
		Add<MeshRenderer>(g).material = new Material { name = material };
		return g;
	}

	/// <summary>
	/// The text object also gets a renderer whose material has the same name.
	/// </summary>
	static TextMesh Text(string name, GameObject parent)
	{
		return Add<TextMesh>(Look(Obj(name, parent), name));
	}

	/// <summary>
	/// Every button gets the Button tag and a short click clip, and sits y units from its parent.
	/// </summary>
	static GameObject Button(string name, GameObject parent, float y = 0)
	{
		GameObject g = Look(Obj(name, parent, 0, y), name);
		g.tag = "Button";
		Audio(g, "click", 0.1f);
		return g;
	}

	/// <summary>
	/// Deactivate only after the children are attached. LoadScene wakes only active objects, so
	/// Awake and OnEnable for this subtree wait until it is activated.
	/// </summary>
	static GameObject Inactive(GameObject g)
	{
		g.SetActive(false);
		return g;
	}

	/// <summary>
	/// Camera.main looks up the first object tagged MainCamera, and ScreenToWorldPoint measures
	/// from this camera's position.
	/// </summary>
	static GameObject MainCamera()
	{
		GameObject g = Obj("Main Camera", null, 0, 1, -10);
		g.tag = "MainCamera";
		Add<Camera>(g);
		return g;
	}

	/// <summary>
	/// StartController.Start finds B_Mute_FX and B_Mute_BG by name, so these button names must stay
	/// as they are.
	/// </summary>
	static GameObject OptionsPage()
	{
		GameObject page = Obj("W_OPTIONS");
		foreach (string name in new[] { "B_Back", "B_Mute_BG", "B_Mute_FX" })
			Fill(Add<GUI_OPTIONSpage>(Button(name, page)));
		return page;
	}

	public static void Home()
	{
		MainCamera();
		// The menu music source is StartController's own audio, the one it leaves out when it
		// mutes the effects.
		Add<StartController>(Audio(Obj("StartController"), "menu_music", 120).gameObject);
		GameObject loader = Inactive(Obj("Loader"));
		GameObject levels = Obj("W_LEVELS", null, 0, 11.5f, -8);
		// The page itself gets a level 0 controller. Its OnMouseUp does nothing, because the
		// object isn't named B_Back and its level isn't above 0.
		Add<ChooseLevelController>(levels);
		for (int i = 1; i <= 2; i++)
		{
			// B_Level1 and B_Level2 sit at y -1 and -2 below the page. Level 2 opens only once
			// Bootzilla-lastLevelPassed is at least 1.
			ChooseLevelController level = Add<ChooseLevelController>(Button("B_Level" + i, levels, -i));
			level.level = i;
			level.Loader = loader;
			level.sceneName = "Game";
		}
		// Its Start records the page's position, (0, 11.5, -8), as the place that B_Back slides
		// the page back to.
		Add<ChooseLevelController>(Button("B_Back", levels, -3));
		TextMesh total = Text("TotalScore", levels);
		GameObject help = Obj("W_HELP");
		Add<CL_Help>(help);
		Add<GUI_HELPpage>(Button("B_Back", help));
		GameObject options = OptionsPage();
		Add<CL_Options>(options);
		GameObject info = Obj("W_INFO");
		Add<CL_Info>(info);
		Add<GUI_HELPpage>(Button("B_Back", info));
		Add<INFO>(Button("Ellelio_Logo", info, 1));
		Add<INFO>(Button("djs_link", info, 2));
		Add<CL_Download>(Obj("W_DOWNLOAD_OFF"));
		Add<CL_Download>(Obj("W_DOWNLOAD_ON"));
		string[] buttons = { "B_Start", "B_Help", "B_Options", "B_Info" };
		for (int i = 0; i < buttons.Length; i++)
		{
			// The four home buttons stack at y 0 to -3, and each gets every page it may open.
			GUI_HOMEpage page = Add<GUI_HOMEpage>(Button(buttons[i], null, -i));
			page.CLPage = levels;
			page.HelpPage = help;
			page.OptionsPage = options;
			page.InfoPage = info;
			page.totalScore = total.gameObject;
		}
	}

	public static void Game()
	{
		Add<Animator>(MainCamera());
		GameObject loader = Inactive(Obj("Loader"));
		GameObject templates = Inactive(Obj("Templates"));
		GameObject main = Obj("MainController");
		MainController mc = Fill(Add<MainController>(main));
		mc.autorun = true;
		mc.prefabScaling = new Vector3(0.5f, 0.25f, 0.5f);
		mc.PhysicMaterialNormal = new PhysicMaterial { name = "PhysicMaterialNormal" };
		mc.PhysicMaterialRubber = new PhysicMaterial { name = "PhysicMaterialRubber" };
		mc.levels = new[] { Fill(Add<LevelDataController>(Obj("Level1", main)), "Level1_"), Fill(Add<LevelDataController>(Obj("Level2", main)), "Level2_") };
		// Only the first level gets data, read from Saves/LivelloBrick.xml under the data path. If
		// that file is missing, building the scene throws.
		mc.levels[0].levelData = new TextAsset(File.ReadAllText(Path.Combine(Application.dataPath, "Saves", "LivelloBrick.xml"))) { name = "LivelloBrick" };
		mc.sceneName = "Home";
		mc.Loader = loader;

		// The brick that AddBrick clones, and the pieces a normal brick breaks into
		GameObject brick = Look(Obj("Cube1X_Base"), "Cube1X_Base");
		brick.tag = "Brick";
		Add<Rigidbody>(brick);
		Add<BoxCollider>(brick);
		BrickUserInteraction bricks = Fill(Add<BrickUserInteraction>(brick));
		bricks.BreakScorePanel = Inactive(Look(Obj("BreakScorePanel", brick), "BreakScorePanel"));
		bricks.BreakScoreText = Text("BreakScoreText", brick).gameObject;
		bricks.BreakScoreText.GetComponent<TextMesh>().text = "+100";
		bricks.SparkleFX = Inactive(Obj("SparkleFX", brick));
		bricks.FireFX = new[] { Obj("FireFX1", brick), Obj("FireFX2", brick) };
		mc.brickPrefab = brick;
		for (int i = 1; i <= 6; i++)
		{
			// planePieces1x stays an active root, while the other five sit under the inactive
			// Templates object.
			GameObject pieces = Obj("planePieces" + i + "x", i == 1 ? null : templates);
			pieces.tag = "PlanePiece";
			Add<Animator>(pieces);
			BreakBrics breakBrics = Add<BreakBrics>(pieces);
			for (int p = 1; p <= 4; p++)
				typeof(BreakBrics).GetField("P" + p).SetValue(breakBrics, Look(Obj("P" + p, pieces, p * 0.1f), "piece"));
			typeof(MainController).GetField("planePieces" + i + "x").SetValue(mc, pieces);
		}

		// A trigger collider at y -6, below the solid Base_Panel at y -5.
		Add<BoxCollider>(Obj("Ground_Death", null, 0, -6)).isTrigger = true;
		Add<BoxCollider>(Obj("Base_Panel", null, 0, -5));
		GameObject music = mc.AudioBG = Audio(Obj("Audio_BG"), "music", 60).gameObject;
		mc.AudioFX = Audio(Obj("Audio_FX"), "click", 0.5f).gameObject;
		Fill(Add<AudioFxController>(mc.AudioFX)).fallingBoxTimeThresold = 0.5f;
		mc.AudioDJSpecial = Audio(Obj("Audio_DJSpecial"), "dj_special", 10).gameObject;
		Look(Obj("Background_Quad_max", null, 0, 0, 19), "Background");
		Add<ParticleEmitter>(Obj("Sparkle Rising"));
		mc.DJAsteroids = Obj("DJAsteroids");
		Add<ParticleSystem>(mc.DJAsteroids);
		Inactive(mc.DJAsteroids);
		Add<GUI_Script>(Button("Btn_Pause", null, 5));
		mc.LevelTextScore = Text("Score", null);
		mc.BricksCounterText = Text("BricksLeft", null);

		GameObject help = Obj("W_HELP");
		Add<GUI_HELPpage>(Button("B_Back", help));
		Add<GUI_Script>(Button("HelpDrag", help));
		GameObject options = OptionsPage();
		mc.PausePage = Obj("W_PAUSE");
		Add<Animator>(mc.PausePage);
		foreach (string name in new[] { "B_Back", "B_Help", "B_Options", "B_Restart", "B_Menu" })
		{
			GUI_PAUSEpage page = Add<GUI_PAUSEpage>(Button(name, mc.PausePage));
			page.HelpPage = help;
			page.OptionsPage = options;
			page.Loader = loader;
			page.sceneName = "Home";
		}

		mc.wellcomeScreen = Look(Obj("W_WELLCOME"), "wellcomeScreen");
		Audio(mc.wellcomeScreen, "wellcome", 2);
		Add<AudioFXMute>(mc.wellcomeScreen);
		mc.wellcomeTitle = Look(Obj("WellcomeTitle", mc.wellcomeScreen), "wellcomeTitle");
		mc.wellcomeButton = Button("WellcomeBtn", mc.wellcomeScreen);
		Add<GUI_Script>(mc.wellcomeButton);
		// Deactivated only after its title and button are in place, so the whole screen starts
		// hidden.
		Inactive(mc.wellcomeScreen);

		mc.winScreen = Obj("Win_Panel");
		mc.winScreenAudio = Audio(mc.winScreen, "victory", 3);
		GameObject final = Inactive(Obj("FinalWinScreen", mc.winScreen));
		// The order matters. pages[2] is B_Next and pages[4] is B_Continue, and every page,
		// including the panel's own, is pointed at them.
		GUI_WINpage[] pages = { Add<GUI_WINpage>(mc.winScreen), Add<GUI_WINpage>(Button("B_Again", mc.winScreen)), Add<GUI_WINpage>(Button("B_Next", mc.winScreen)),
			Add<GUI_WINpage>(Button("B_Menu", mc.winScreen)), Add<GUI_WINpage>(Button("B_Continue", mc.winScreen)) };
		foreach (GUI_WINpage page in pages)
		{
			page.NextlevelButton = pages[2].gameObject;
			page.ContinueButton = pages[4].gameObject;
			page.FinalWinScreen = final;
			page.AudioBG = music;
			page.Loader = loader;
			page.sceneName = "Home";
		}
		mc.WinLevelTextScore = Text("WinLevelScore", mc.winScreen);
		mc.WinBonusTextScore = Text("WinBonusScore", mc.winScreen);
		mc.WinFinalTextScore = Text("WinFinalScore", mc.winScreen);
		mc.newRecordIcon = Look(Obj("NewRecord", mc.winScreen), "newRecordIcon");
		mc.Btns = Obj("Btns", mc.winScreen);
		Inactive(mc.winScreen);

		mc.loseScreen = Obj("Lose_Panel");
		mc.loseTryAgainScreen = Obj("LoseTryAgain_Panel");
		TextMesh helps = Text("HelpsLeft", mc.loseTryAgainScreen);
		foreach (GameObject button in new[] { Button("B_Again", mc.loseScreen), Button("B_Main", mc.loseScreen),
			Button("B_Again", mc.loseTryAgainScreen), Button("B_AgainSpecial", mc.loseTryAgainScreen), Button("B_Main", mc.loseTryAgainScreen) })
		{
			GUI_LOSEpage page = Add<GUI_LOSEpage>(button);
			page.Loader = loader;
			page.sceneName = "Home";
			// Only the three buttons on the try-again panel get the HelpsLeft text; the two on the
			// lose panel do not.
			if (button.transform.parent.gameObject == mc.loseTryAgainScreen)
				page.textHelpLeft = helps.gameObject;
		}
		Inactive(mc.loseScreen);
		Inactive(mc.loseTryAgainScreen);
	}

	// The effects demo: a GUI button for each effect, the camera's animation and the background to switch
	public static void Sample()
	{
		Animation animation = Add<Animation>(MainCamera());
		animation.Play();
		GameObject background = Look(Obj("Background", null, 0, 0, 19), "Background");
		GameObject templates = Inactive(Obj("Templates"));
		SampleSceneGUI gui = Add<SampleSceneGUI>(Obj("SampleSceneGUI"));
		for (int i = 1; i <= 30; i++)
		{
			// The names run from effect01 to effect30, and SampleSceneGUI must have a public field
			// for each name.
			GameObject effect = Look(Obj("effect" + i.ToString("00"), templates), "effect" + i.ToString("00"));
			Add<DeadTime>(effect).deadTime = 2;
			// Every third effect starting from the first gets a sprite sheet (effect01, effect04
			// and so on). Every third starting from the second gets a scrolling texture, and the
			// rest get neither.
			if (i % 3 == 1)
				Add<AnimationSpriteSheet>(effect);
			else if (i % 3 == 2)
				Add<AnimationScrollTexture>(effect).Speed_X = 0.5f;
			typeof(SampleSceneGUI).GetField(effect.name).SetValue(gui, effect);
		}
		Add<StopCAM>(Button("StopCAM", null, 1)).camAnim = animation;
		Add<VisibleBG>(Button("VisibleBG", null, 2)).BG = background;
	}
}
