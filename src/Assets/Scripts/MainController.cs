/*
 * Runs a brick-stacking puzzle level in Unity. It loads one level's materials and brick layout,
 * spawns the bricks, and moves a string state machine in Update through "initGame", "welcome",
 * "play", "winIntro" or "lose", then "win", with "editor" and "solveGame" as side paths. Many
 * fields are static, so other components can read or set them, among them victoryStatus,
 * possibleVictory, baseTriggerOn, tryAgain and loseScreenOpen. During play, the CheckVictory
 * coroutine sets victoryStatus once every brick is asleep, and Update then starts winSequence or
 * opens a lose screen. Progress, scores and help counts persist in PlayerPrefs. Start must run
 * before InitGame, because it caches the audio objects and the level number that Load and
 * winSequence use.
 */
using UnityEngine;
using System;
using System.Collections;
using Holoville.HOTween;

[Serializable]
public class MainController : MonoBehaviour{ 

	/// <summary>
	/// Start overwrites this with prefabScaling.x / 4, so a prefab width of 0.8 gives a step of
	/// 0.2.
	/// </summary>
	public static float discreteTraslationBricks = 0.2f;
	public static int discreteRotationBricks = 5;
	/// <summary>
	/// Start uses this to pick the first state: true enters "initGame" and the normal play flow,
	/// false enters "initEditor".
	/// </summary>
	public bool autorun = false;

	/// <summary>
	/// Tracks whether music is on and is updated by MuteBGAudio and the M key; winSequence plays
	/// the victory clip only while it is true.
	/// </summary>
	public static bool soundsBG = true;
	public static bool soundsFX = true;

	/// <summary>
	/// The x value is the width of one brick unit, which AddBrick multiplies by the brick size. The
	/// y value sets the height of the consolle trigger and the height the DJ is tweened to above
	/// the consolle.
	/// </summary>
	public Vector3 prefabScaling;
	
	/// <summary>
	/// Used by Load only when the level has no embedded layout, and by the editor Save/Load window.
	/// It is resolved under Application.dataPath/Saves.
	/// </summary>
	public string nameFile = "LivelloBrick.xml";
	public GameObject brickPrefab;	
	/// <summary>
	/// Lets the editor A key add a DJ brick only once, since adding one clears this flag.
	/// </summary>
	public static bool addDJ = true;
	public static int helpPageOn = 1;
	
	/// <summary>
	/// These are inspector defaults. Load replaces each one the current level defines and leaves
	/// the rest as they are, so an override from an earlier level stays in effect for a later level
	/// that leaves that slot empty. The 2x to 6x suffix matches the brick size chosen in AddBrick.
	/// </summary>
	public Material materialDJ;
	public Material materialDJSmile;
	public Material materialBase;
	public Material materialNormal;
	public Material materialNormal2x;
	public Material materialNormal3x;
	public Material materialNormal4x;
	public Material materialNormal5x;
	public Material materialNormal6x;
	public Material materialExplode;
	public Material materialFixed;
	public Material materialFixed2x;
	public Material materialFixed3x;
	public Material materialFixed4x;
	public Material materialFixed5x;
	public Material materialFixed6x;
	public Material materialEternal;
	public Material materialEternal2x;
	public Material materialEternal3x;
	public Material materialEternal4x;
	public Material materialEternal5x;
	public Material materialEternal6x;
	
	/// <summary>
	/// Every new brick gets the normal material; winSequence swaps the rubber one onto the DJ so it
	/// bounces when it lands.
	/// </summary>
	public PhysicMaterial PhysicMaterialNormal;
	public PhysicMaterial PhysicMaterialRubber;
	
	public static Material particleMaterial;

	/// <summary>
	/// AddRigidBody copies this into each brick's sleepVelocity. A lower value means bricks must be
	/// almost still before they sleep, which delays the all-sleeping test in CheckVictory.
	/// </summary>
	public static float velocityMagnitudeLimit = 0.051f;

	public string backgroundFile = "background.jpg";
	public string titleFile = "title.png";
	public string imgInitFile = "img_init.png";
	public int initialAnimationDuration = 10;

	/// <summary>
	/// Either flag makes OnGUI draw the editor Save/Load window; Escape or a finished save or load
	/// clears it.
	/// </summary>
	private bool saving = false;
	private bool loading = false;
	public static bool firstPlay = true;
	
	public static bool push = false;
	
	/// <summary>
	/// Refreshed every frame in Update. TryAgainSpecialAnimation walks this array to schedule each
	/// brick's destruction.
	/// </summary>
	public GameObject[] totalBricksArray;
	public static int totalBricks;
	/// <summary>
	/// Count of "Brick"-tagged objects, minus any named Brick_DJ, Brick_Base, Brick_Eternal or
	/// Brick_Fixed. Zero means all removable bricks are gone.
	/// </summary>
	public static int totalBricksToVictory;	
	public static bool win;
	public static bool gameOver;
	public static bool victoryMode;
	public static bool iAmTouching;
	
	private Vector3 cameraPosition = new Vector3(0, 1, -10);
	
	private Vector3 BGPanelScale = new Vector3(7.6f, 10.1f, 1.0f);
	private Vector3 BGPanelPosition = new Vector3(0.0f, 0.0f, 19.0f);
	public static int levelNumber;
	
	/// <summary>
	/// Drives the branch chain in Update; any value not tested there does nothing.
	/// </summary>
	public static string gameState = "init";
	
	private GameObject BG, Title, ImgInit;
	
	public static bool inPause = false;
	
	public static int scoreLevel;
	public static int scoreTotal;
	
	public TextMesh LevelTextScore;
	public TextMesh BricksCounterText;
	public TextMesh WinLevelTextScore;
	public TextMesh WinBonusTextScore;
	public TextMesh WinFinalTextScore;
	public static bool totalSleepingBricks;
	/// <summary>
	/// InitGame resets both of these to false. CheckVictory counts a win only if one of them is
	/// true.
	/// </summary>
	public static bool possibleVictory = false;
	public static bool baseTriggerOn = false;
	
	public GameObject wellcomeScreen;
	public GameObject wellcomeTitle;
	public GameObject wellcomeButton;
	/// <summary>
	/// Indexed by levelNumber - 1, so level 1 uses element 0.
	/// </summary>
	public LevelDataController[] levels;
	public static int numberOfLevels;

	/// <summary>
	/// True while a CheckVictory coroutine is running. Update returns early during that time, so
	/// only one check runs at a time and no stale victoryStatus is acted on.
	/// </summary>
	public bool checkV = false;
	/// <summary>
	/// tryAgain makes the next "initGame" skip the welcome screen and keep the music playing.
	/// tryAgainSpecial routes it to the help-driven "solveGame" sequence instead.
	/// </summary>
	public static bool tryAgain = false;
	public static bool tryAgainSpecial = false;
	
	public GameObject winScreen;
	public GameObject loseScreen;
	public GameObject loseTryAgainScreen;
	public static bool loseScreenOpen = false;

	/// <summary>
	/// 1 means won, -1 means lost and 0 means undecided. CheckVictory writes it and Update's "play"
	/// branch reads it.
	/// </summary>
	public static int victoryStatus = 0;
	
	public GameObject AudioBG;
	public GameObject AudioFX;
	public GameObject AudioDJSpecial;
	public AudioSource winScreenAudio;
	public GameObject planePieces1x;
	public GameObject planePieces2x;
	public GameObject planePieces3x;
	public GameObject planePieces4x;
	public GameObject planePieces5x;
	public GameObject planePieces6x;
	public GameObject DjBrick;
	public GameObject Consolle;
	private float loopingTimeVictorySeq = 2f;

	public GameObject TryAgainBtnWinPanel;
	
	private bool getBonusScore = false;
	public int bonusScore = 0;
	
	/// <summary>
	/// Zero-based index of the highest unlocked level, read from PlayerPrefs in Start. Reaching a
	/// new level in CheckVictory or solveGame bumps it.
	/// </summary>
	public static int lastLevelPassed = 0;
	/// <summary>
	/// Zero-based index set by Load from levelNumber - 1.
	/// </summary>
	public static int currentLevel = 0;
	public int previousLevelScore = 0;
	public GameObject PausePage;
	public static float minPausePageX = 0;
	public static float maxPausePageX = 0;
	private AudioFxController fx;
	
	public GameObject newRecordIcon;
	
	public static bool GoToNextLevel = false;
	public GameObject BreakScorePanel;
	/// <summary>
	/// A lost attempt offers the special retry once TryAgainNumber reaches this limit. The welcome
	/// state sets TryAgainNumber to 1, and each ordinary lose raises it by one.
	/// </summary>
	public int TryAgainLimit = 3;
	public static int TryAgainNumber = 0;
	
	public GameObject DJSpecial;
	public GameObject DJAsteroids;
	public bool WinDJSpecial = false;
	
	/// <summary>
	/// Keeps the "solveGame" branch from starting its steps again while a sequence is running.
	/// </summary>
	private bool DJSpecialSequenceON = false;
	public int maxNumberOfHelps = 5;
	
	public GameObject Btns;
	public string sceneName;
	public GameObject Loader;
	
	private GUI_PAUSEpage GUI_PAUSEpageComp;

	public static float buttonPressScale = 0.95f;

	// Use this for initialization
	void Awake(){

		// Deattiva voci del menu
		((GUI_WINpage)winScreen.GetComponent(typeof(GUI_WINpage))).GetUniqueID();

		// The stored help count is one more than the helps left: the lose branch needs a value
		// above 1, and "solveGame" lowers it but never below 1. A missing key reads 0, and both
		// that and an out-of-range value are reset to maxNumberOfHelps + 1. With 5 this stores 6,
		// which allows five helps, at the stored values 6, 5, 4, 3 and 2.
		if(PlayerPrefs.GetInt("Bootzilla-helpLeft") == 0 || PlayerPrefs.GetInt("Bootzilla-helpLeft") > maxNumberOfHelps){
			Debug.Log("helpLeft: " + PlayerPrefs.GetInt("Bootzilla-helpLeft"));
			PlayerPrefs.SetInt("Bootzilla-helpLeft", maxNumberOfHelps + 1);
			PlayerPrefs.Save();
		}
	}
	
	// Use this for initialization
	void Start () {

		// The scene needs objects named B_Mute_FX and B_Mute_BG that carry GUI_OPTIONSpage;
		// otherwise GameObject.Find returns null and these lines throw.
		GUI_OPTIONSpage OptionPageFx = (GUI_OPTIONSpage)GameObject.Find("B_Mute_FX").GetComponent("GUI_OPTIONSpage");
		GUI_OPTIONSpage OptionPageMusic = (GUI_OPTIONSpage)GameObject.Find("B_Mute_BG").GetComponent("GUI_OPTIONSpage");

		GUI_PAUSEpageComp = (GUI_PAUSEpage)PausePage.GetComponentInChildren(typeof(GUI_PAUSEpage));
		
		// Initialize Options Setting
		if(PlayerPrefs.GetString("Bootzilla-music") == "true"){
			// Only the exact stored string "true" enables music; any other stored value, or a
			// missing key, mutes it and shows the muted texture.
			MuteBGAudio(false);
			OptionPageMusic.ChangeMusicTex(true);
		}else{
			MuteBGAudio(true);
			OptionPageMusic.ChangeMusicTex(false);
		}

		// The same "true"-only rule applies to sound effects, and soundsFX is kept in step with
		// the mute state.
		if(PlayerPrefs.GetString("Bootzilla-fx") == "true"){
			MuteFXAudio(false);
			soundsFX = true;
			OptionPageFx.ChangeFxTex(true);
		}else{
			MuteFXAudio(true);
			soundsFX = false;
			OptionPageFx.ChangeFxTex(false);
		}
		
		// check if there is some tryAgain from middle level sequence
		tryAgain = false;
		tryAgainSpecial = false;

		// One translation step is a quarter of the brick unit width.
		discreteTraslationBricks = prefabScaling.x / 4;
		// Hides the template objects. AddBrick activates its pieces copies explicitly, because
		// templates such as planePieces1x are inactive once Start has run.
		GameObject.Find("Cube1X_Base").SetActive(false);
		planePieces1x.SetActive(false);
		
		checkV = false;
		// Copied to a static field so other components can read the level count.
		numberOfLevels = levels.Length;

		if(autorun){
			gameState = "initGame";
		}else{
			gameState = "initEditor";
		}
		
		AudioBG = GameObject.Find("Audio_BG");
		AudioFX = GameObject.Find("Audio_FX");
		// Needs an AudioFxController on Audio_FX; winSequence calls it for the spin sound.
		fx = (AudioFxController)GameObject.Find("Audio_FX").GetComponent(typeof(AudioFxController));

		// Get level ID
		levelNumber = PlayerPrefs.GetInt("Bootzilla-currentLevel");
		
		
		// Get level last pass to unlock
		lastLevelPassed = PlayerPrefs.GetInt("Bootzilla-lastLevelPassed", 0);

	}
	
	// Init or re-init some level parameters
	public void InitGame(){
		// Resets per-attempt state before Load rebuilds the bricks. A stale victoryStatus or flag
		// left here would end the new attempt at once.
		victoryStatus = 0;
		possibleVictory = false;
		baseTriggerOn = false;
		loopingTimeVictorySeq = 2f;
		
		scoreLevel = 0;
		getBonusScore = false;
		GoToNextLevel = false;
		DJSpecialSequenceON = false;

		WinDJSpecial = false;
		
		inPause = false;
		
		Load ();
		// Read after Load, because Load is what sets currentLevel.
		previousLevelScore = PlayerPrefs.GetInt("Bootzilla-Score-Level" + currentLevel);
		
		// Initialize as frozen all PHYSIC elements
		FreezeBricks();
		
	}

	public void InitEditor(){
		FreezeBricks();
	}
	
	//  Update is called once per frame
	void Update () {
		
		// Editor hotkeys: S and L open the save or load window, P toggles push, A adds the single
		// DJ, B adds a base, and 1 to 7 add brick types. Each new brick spawns at (0, 5) with no
		// rotation.
		if (gameState == "editor") {
			if (Input.GetKeyDown(KeyCode.S)) {
				saving = true;
				FreezeBricks();
			}
			if (Input.GetKeyDown(KeyCode.L)) {
				loading = true;
				FreezeBricks();
			}
			if (Input.GetKeyDown(KeyCode.P))
				push = !push;
			
			if (Input.GetKeyDown(KeyCode.A) && addDJ == true) {
				AddBrick("dj", 1, 0.0f, 5.0f, 0.0f);
				addDJ = false;
			}
			if (Input.GetKeyDown(KeyCode.B))
				AddBrick("base", 1, 0.0f, 5.0f, 0.0f);
			
			if (Input.GetKeyDown(KeyCode.Alpha1))
				AddBrick("normal", 1, 0.0f, 5.0f, 0.0f);
			if (Input.GetKeyDown(KeyCode.Alpha2))
				AddBrick("explode", 1, 0.0f, 5.0f, 0.0f);
			if (Input.GetKeyDown(KeyCode.Alpha3))
				AddBrick("fixed", 1, 0.0f, 5.0f, 0.0f);
			if (Input.GetKeyDown(KeyCode.Alpha4))
				AddBrick("twin", 1, 0.0f, 5.0f, 0.0f);
			if (Input.GetKeyDown(KeyCode.Alpha5))
				AddBrick("slippery", 1, 0.0f, 5.0f, 0.0f);
			if (Input.GetKeyDown(KeyCode.Alpha6))
				AddBrick("electric", 1, 0.0f, 5.0f, 0.0f);
			if (Input.GetKeyDown(KeyCode.Alpha7))
				AddBrick("eternal", 1, 0.0f, 5.0f, 0.0f);	
			
			
			if (Input.GetKeyDown(KeyCode.Escape)) {
				saving = false;
				loading = false;
			}
		
		}else if(gameState == "initGame"){
			
			// The music keeps playing on an ordinary retry and stops on a fresh start.
			if(AudioBG.audio.isPlaying && tryAgain == false) AudioBG.audio.Stop();
			if(winScreenAudio.isPlaying) winScreenAudio.Stop();
			
			newRecordIcon.SetActive(false);
			winScreen.SetActive(false);
			loseScreen.SetActive(false);
			loseTryAgainScreen.SetActive(false);
			
			InitGame();
			
			// There are three entry paths. A fresh start shows the welcome screen. An ordinary
			// retry goes straight to play. A special retry goes to "solveGame", and if this level
			// is the frontier it is marked passed with 9999999 and the next level is unlocked.
			if(tryAgain == false){
				wellcomeScreen.SetActive(true);
				gameState = "welcome";
			}else if(tryAgainSpecial == false){
				UnfreezeBricks();
				gameState = "play";
				tryAgain = false;
			}else if(tryAgainSpecial == true){
				gameState = "solveGame";
				if(currentLevel == lastLevelPassed){
					// The value 9999999 marks a level passed with help. GetTotalScore skips it,
					// and CheckVictory lets any later real score replace it.
					PlayerPrefs.SetInt("Bootzilla-Score-Level" + lastLevelPassed, 9999999);
					lastLevelPassed++;
					PlayerPrefs.SetInt("Bootzilla-lastLevelPassed", lastLevelPassed);
					PlayerPrefs.Save();
				}
				tryAgain = false;
				tryAgainSpecial = false;
			}
		}else if(gameState == "initEditor"){
			
			InitEditor();
			gameState = "editor";
			
		}else if(gameState == "welcome"){	

			// Every visit to the welcome state resets the attempt counter to 1.
			TryAgainNumber = 1;
			tryAgainSpecial = false;
			
			if(AudioBG.audio.isPlaying) AudioBG.audio.Stop();
			
			// Another component hides the welcome screen; once it is hidden, play starts.
			if(wellcomeScreen.activeSelf == false){
				UnfreezeBricks();
				gameState = "play";
			}
			
			// Escape on the welcome screen loads sceneName in the background and shows the loader.
			if(Input.GetKeyUp(KeyCode.Escape)){
				Debug.Log("--- Quit");
				StartCoroutine(loaderAnimation());
			}
			
		}else if(gameState == "play"){	

			if(!AudioBG.audio.isPlaying){
				AudioBG.audio.Play();
			}
			if(Input.GetKeyUp(KeyCode.Escape)){
				StartCoroutine(OpenPausePage());
			}
			
			// The W debug key forces a win without CheckVictory. When effects are off it unmutes
			// every audio source first, so the win screen can be heard.
			if(Input.GetKeyDown(KeyCode.W)){
				winScreen.SetActive(true);
				
				if(soundsFX == false){
					int index = 0;
					AudioSource[] audioSources = (AudioSource[]) FindObjectsOfType(typeof(AudioSource));
					while (index < audioSources.Length){
						audioSources[index].mute = false;
						index++;
					}
				}
				
				FreezeBricks();
				PlayerPrefs.SetInt("Bootzilla-playedGame", PlayerPrefs.GetInt ("Bootzilla-playedGame") + 1);
				PlayerPrefs.Save();
				gameState = "win";
			}
			
			// Check if player lose
			if(checkV == true) return;

			// The checkV return above also skips the brick count, the global keys and the HUD
			// update on any frame when a check is running. A win is not accepted while paused;
			// victoryStatus stays 1 and is handled after the pause ends.
			if(victoryStatus > 0 && inPause == false){
				
				StartCoroutine(winSequence());
				
				gameState = "winIntro";
				
			}else if(victoryStatus < 0){
				
				// The special retry needs at least one help left (a stored value above 1) and an
				// attempt count at the limit. With a limit of 3, the third and later failures
				// offer it.
				if(PlayerPrefs.GetInt("Bootzilla-helpLeft") > 1 && TryAgainNumber > (TryAgainLimit - 1) ){
					GUI_LOSEpage.iAmActive = true;
					loseTryAgainScreen.SetActive(true);
					tryAgainSpecial = true;
				}else{
					GUI_LOSEpage.iAmActive = true;
					loseScreen.SetActive(true);
				}
				
				FreezeBricks();
				gameState = "lose";
				Debug.Log("GameState: " + gameState + " " + TryAgainNumber);
			
			}else{
				
				// Nothing is decided yet, so another check starts; checkV keeps it from
				// overlapping the last one.
				victoryStatus = 0;
				StartCoroutine(CheckVictory());
				
			}
			
		}else if(gameState == "winIntro"){
			
		}else if(gameState == "win"){

			// Waits for another component to set GoToNextLevel. The score text is rewritten every
			// frame until then.
			if(GoToNextLevel == true) gameState = "initGame";
			
			WinLevelTextScore.text = scoreLevel.ToString();
			
			WinFinalTextScore.text = scoreTotal.ToString();

		}else if(gameState == "lose"){
			
			// Both branches wait until loseScreenOpen is false. Only the first one counts the
			// failed attempt.
			if(loseScreen.activeSelf == false && loseScreenOpen == false){
				gameState = "initGame";
				TryAgainNumber++;
				Debug.Log("LOSE GS " + TryAgainNumber);
			}else if(loseTryAgainScreen.activeSelf == false && loseScreenOpen == false){ // sequenza tryAgain normale
				gameState = "initGame";
			}
			
		}else if(gameState == "solveGame"){
			
			// Audio normale
			if(!AudioDJSpecial.audio.isPlaying && !DJSpecialSequenceON){
				// Uses one help each time the special music starts: a stored value of 4 becomes 3,
				// and a stored value of 2 or less becomes 1.
				int helpLeftValue = PlayerPrefs.GetInt("Bootzilla-helpLeft");
				if(helpLeftValue > 2){
					PlayerPrefs.SetInt("Bootzilla-helpLeft", helpLeftValue -1);
				}else{
					// Default 1
					PlayerPrefs.SetInt("Bootzilla-helpLeft", 1);
				}
				PlayerPrefs.Save();
				AudioDJSpecial.audio.Play();
			}

			// Se non ci sono spaziali segui la sequenza classica, else attendi collider con consolle
			if(!DJSpecialSequenceON && totalBricksToVictory != 0) {
				// While removable bricks remain, this starts the shake-and-destroy sequence. That
				// sequence sets DJSpecialSequenceON at once, so the next frame does not start it
				// again.
				StartCoroutine(TryAgainSpecialAnimation());
			}else if(!DJSpecialSequenceON && totalBricksToVictory == 0){
				DJSpecialSequenceON = true;
				Consolle.rigidbody.isKinematic = false;
				DjBrick.rigidbody.isKinematic = false;
				((BrickUserInteraction)Consolle.GetComponent(typeof(BrickUserInteraction))).SparkleFX.SetActive(true);

				// Deactivate Particle
				int index = 0;
				Component[] particleComponents = DJAsteroids.GetComponentsInChildren(typeof(ParticleSystem));
				while (index < particleComponents.Length){
					((ParticleSystem)particleComponents[index]).enableEmission = false;
					index ++ ;
				}      

				AudioDJSpecial.audio.Stop();
				
				StartCoroutine(winSequence());
			}
		
		}

		// Recounted every frame, so the HUD counter and CheckVictory see bricks that were
		// destroyed or added this frame.
		totalBricksArray = GameObject.FindGameObjectsWithTag("Brick");
		totalBricks = totalBricksArray.Length;
		totalBricksToVictory = totalBricks;
		
		// Loop totalBricksArray to Victory, subtract no need bricks
		for(int i=0; i<GameObject.FindGameObjectsWithTag("Brick").Length; i++){
			// Example: 10 tagged bricks, among them the DJ, the base and two fixed bricks, leave 6
			// to clear. Twin, explode and slippery bricks count.
			if(GameObject.FindGameObjectsWithTag("Brick")[i].name == "Brick_DJ" || GameObject.FindGameObjectsWithTag("Brick")[i].name == "Brick_Base" || GameObject.FindGameObjectsWithTag("Brick")[i].name == "Brick_Eternal" || GameObject.FindGameObjectsWithTag("Brick")[i].name == "Brick_Fixed" ) totalBricksToVictory--;
		}
		
		//Replay when dj falls on consolle
		if(Input.GetKeyDown(KeyCode.G)){
			// The G key starts play from any state and saves the current layout to
			// Saves/autosave.xml.
			UnfreezeBricks();
			gameState = "play";
			Save("autosave.xml");
		}
		
		// From editor mode gamestate
		if(Input.GetKeyDown(KeyCode.E)){
			gameState = "initEditor";
		}

		if(Input.GetKeyDown(KeyCode.Q)){
			Application.Quit();
		}

		// M toggles only the music source and keeps soundsBG in step with it.
		if(Input.GetKeyDown(KeyCode.M)){
			if(soundsBG == true){
				AudioBG.audio.mute = true;
				soundsBG = false;
			}else{
				AudioBG.audio.mute = false;
				soundsBG = true;
			}
		}

		LevelTextScore.text = scoreLevel.ToString();
		BricksCounterText.text = totalBricksToVictory.ToString();

		
		// Deattiva voci del menu
		if(Input.GetKeyDown(KeyCode.O)){
			((GUI_WINpage)winScreen.GetComponent(typeof(GUI_WINpage))).GetUniqueID();
		}
	}

	// WIN SEQUENCE
	public IEnumerator winSequence(){
		GameObject[] totalBricks;

		// Removes every brick except the DJ and the base. Destroy takes effect at the end of the
		// frame.
		totalBricks = GameObject.FindGameObjectsWithTag("Brick");
		for ( int i = 0; i < totalBricks.Length; i++ )
		{
			if(totalBricks[i].name != "Brick_DJ" && totalBricks[i].name != "Brick_Base") GameObject.Destroy(totalBricks[i]);
		}

		// Frees the DJ's rotation about Y and Z so the tween can spin it, and keeps it in the Z
		// plane.
		DjBrick.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX;
		// Brick_DJ rotate 360 sec
		float victoryAnimation = 2;
		fx.PlaySpinDj();
		// Turns the DJ a relative 720 degrees about Y over 2 seconds. After a third of that, about
		// 0.67 s, an upward impulse of 7 is applied along this controller's up vector.
		HOTween.To(DjBrick.transform, victoryAnimation, new TweenParms().Prop("rotation", new Vector3(0,720,0),true).Ease(EaseType.EaseInOutQuad));
		yield return new WaitForSeconds(victoryAnimation/3);

		// After 1/3 of victoryAnimation Spinning DJ jumps
		DjBrick.rigidbody.AddForce(transform.up * 7, ForceMode.Impulse);

		// Deactivate sparkle rising
		int index = 0;
		// Needs an object named "Sparkle Rising"; the loop stops every legacy ParticleEmitter
		// under it.
		Component[] particleComponents = GameObject.Find("Sparkle Rising").GetComponentsInChildren(typeof(ParticleEmitter));
		while (index < particleComponents.Length){
			((ParticleEmitter)particleComponents[index]).emit = false;
			index ++ ;
		}
		
		// DJ Looking Ahead Animation
		DjBrick.collider.material = PhysicMaterialRubber;
		DjBrick.renderer.material = materialDJSmile;
		
		Consolle.GetComponent<BrickUserInteraction>().ShowFireFX();
		Consolle.GetComponent<BrickUserInteraction>().SpinFireFX();
		
		// DJ moving to Consolle
		float step = 0;
		// Step grows by deltaTime / 2.5, so the move lasts about 2.5 seconds. Each frame lerps
		// from the current x toward the consolle with a growing t, which eases out, and Lerp
		// clamps t, so the last frame lands exactly on the consolle. Only x is driven; physics
		// keeps y.
		float lerpTime = 2.5f;
		float rate = 1.0f / lerpTime;
		
		// DJ Moving Toward Consolle
		while(step < 1f){
			step += Time.deltaTime * rate;
			Vector3 djPosition = DjBrick.transform.position;
			djPosition.x = Mathf.Lerp(DjBrick.transform.position.x, Consolle.transform.position.x, step);
			DjBrick.transform.position = djPosition;
			DjBrick.transform.rotation = Quaternion.Lerp(DjBrick.transform.rotation, Quaternion.identity, step);
			yield return null;
		}
		
		// Locks everything except Y position, so the DJ can only settle vertically onto the
		// consolle.
		DjBrick.rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
		
		if(AudioBG.audio.isPlaying) AudioBG.audio.Stop();
		
		// AudioSource victory START
		if(soundsBG == true) winScreenAudio.Play();

		yield return new WaitForSeconds(1.6f);
				
		// Print Win
		scoreTotal = GetTotalScore(lastLevelPassed);
		winScreen.SetActive(true);
		
		GUI_WINpage.iAmActive = true;
		
		Vector3 btnsPosition = Btns.transform.localPosition;
		// Shifts the buttons up 0.07 when no new-record icon is shown; CheckVictory turns the icon
		// on for a beaten record.
		if(newRecordIcon.activeSelf == false){
			btnsPosition.y = 0.07f;
		}else{
			btnsPosition.y = 0;
		}
		Btns.transform.localPosition = btnsPosition;
		
		Consolle.GetComponent<BrickUserInteraction>().HideFireFX();

		PlayerPrefs.SetInt("Bootzilla-playedGame", PlayerPrefs.GetInt ("Bootzilla-playedGame") + 1);
		PlayerPrefs.Save();
		gameState = "win";

		if(DJAsteroids.activeSelf == true) DJAsteroids.SetActive(false);

	}
	
	
	// Check Victory
	public IEnumerator CheckVictory(){
		
		// Set first so Update does not start a second check during the wait below.
		checkV = true;
		
		// Attendi un po
		if(totalBricksToVictory == 0) yield return new WaitForSeconds(0.5f);
		
		// The DJ is looked up by name; losing it during play is an immediate loss. This runs after
		// the half-second wait above, which happens only when no counted bricks remain.
		if(gameState == "play" && GameObject.Find("Brick_DJ") == null){
			Debug.Log("Perso: DJ Morto");
			victoryStatus = -1;
			checkV = false;
			yield break;
		}
		
		// All bricks are sleeping, if so look for possibility or vicotry
		totalSleepingBricks = true;
		// Every tagged brick needs a BrickUserInteraction. If any brick is still awake, the result
		// stays undecided and Update starts a new check on a later frame.
		for ( int slp = 0; slp < GameObject.FindGameObjectsWithTag("Brick").Length; slp++ ) {
			if(GameObject.FindGameObjectsWithTag("Brick")[slp].GetComponent<BrickUserInteraction>().iAmSleeping == false){
				totalSleepingBricks = false;
				victoryStatus = 0;
				checkV = false;
				yield break;
			}
		}
		
		// Se TUTTI TOTAL sono in condizione di Sleeping
		if(totalSleepingBricks == true){
			
			// A win needs zero counted bricks plus one of the two flags that other components set.
			if(possibleVictory == true || baseTriggerOn == true){

				if(totalBricksToVictory == 0){ // Victory Resolved
					victoryStatus = 1;
					
					// *** Save information on best score for levels and last level unlocked ***
					// - Save high score
					// - Save last level passed
					if(currentLevel == lastLevelPassed){
						PlayerPrefs.SetInt("Bootzilla-Score-Level" + lastLevelPassed, scoreLevel);
						lastLevelPassed++;
						PlayerPrefs.SetInt("Bootzilla-lastLevelPassed", lastLevelPassed);
						PlayerPrefs.Save();
						Debug.Log("passed new: "+ lastLevelPassed);
					}else{
						if(scoreLevel > previousLevelScore || previousLevelScore == 9999999){
							newRecordIcon.SetActive(true);
							PlayerPrefs.SetInt("Bootzilla-Score-Level" + currentLevel, scoreLevel);
							PlayerPrefs.Save();
						}
					}
					
					checkV = false;
					yield break;
					
				}
			}

			// No counted bricks remain but neither flag is set, so the DJ came to rest somewhere
			// other than the consolle.
			if(totalBricksToVictory == 0){ // Lose Condition DJ Dropped Besides Consolle
				Debug.Log("Perso: DJ non sulla consolle");
				victoryStatus = -1;
				checkV = false;
				yield break;
			}
			
		}
		
		checkV = false;
	}
	
	// Main Debug Function
	void OnGUI(){
		if (saving == true || loading == true) {
			Rect windowRect = new Rect(100, 100, 160, 100);
			// Window id 0; DoMyWindow draws its contents every OnGUI pass.
			windowRect = GUI.Window (0, windowRect, DoMyWindow, "Save/Load Level");
		}
	}
	
	public void DoMyWindow(int windowID) {
		// The text field accepts at most 25 characters. The button runs whichever action opened
		// the window; Load ignores the name when the level has embedded data.
		nameFile = GUI.TextField(new Rect(10, 30, 140, 20), nameFile, 25);
		if (GUI.Button(new Rect(10, 60, 140, 20), "Save/Load")){	
			if (saving == true){	
				Save(nameFile);
				saving = false;
			}else if (loading == true){	
				Load();
				loading = false;
			}
		}
	}
	
	public void Save(string file) {	
		Debug.Log("Saving...");
		
		// Collects every "Brick"-tagged object, wherever it is, into one collection.
		// "LivelloBrick.xml" is written to Application.dataPath/Saves/LivelloBrick.xml.
		BrickCollection collection = new BrickCollection();
		
		// Save all bricks
		GameObject[] bricks = GameObject.FindGameObjectsWithTag("Brick");

		for (int i = 0; i < bricks.Length; i++) {
			collection.AddBrick(bricks[i]);
		}
		
		nameFile = file;
		string path = System.IO.Path.Combine(Application.dataPath, "Saves/" + file);
		collection.Save(path);
		
		Debug.Log("Saved in " + path);
	}

	// Load file Map Data
	public void Load() {
		// currentLevel = Level Ingame ID
		currentLevel = levelNumber - 1;

		// Get Data from current Level
		LevelDataController levelData = levels[currentLevel];
		
		// Assign Material Properties loaded from level levelData
		if (levelData.materialExplode) materialExplode = levelData.materialExplode;
		
		// Example: levelNumber 3 loads levels[2]. Only the slots this level sets are replaced.
		if (levelData.materialFixed) materialFixed = levelData.materialFixed;
		if (levelData.materialFixed2x) materialFixed2x = levelData.materialFixed2x;
		if (levelData.materialFixed3x) materialFixed3x = levelData.materialFixed3x;
		if (levelData.materialFixed4x) materialFixed4x = levelData.materialFixed4x;
		if (levelData.materialFixed5x) materialFixed5x = levelData.materialFixed5x;
		if (levelData.materialFixed6x) materialFixed6x = levelData.materialFixed6x;
		
		if (levelData.materialDJ) materialDJ = levelData.materialDJ;
		
		if (levelData.materialBase) materialBase = levelData.materialBase;
		
		if (levelData.materialEternal) materialEternal = levelData.materialEternal;
		if (levelData.materialEternal2x) materialEternal2x = levelData.materialEternal2x;
		if (levelData.materialEternal3x) materialEternal3x = levelData.materialEternal3x;
		if (levelData.materialEternal4x) materialEternal4x = levelData.materialEternal4x;
		if (levelData.materialEternal5x) materialEternal5x = levelData.materialEternal5x;
		if (levelData.materialEternal6x) materialEternal6x = levelData.materialEternal6x;
		
		if (levelData.materialNormal) materialNormal = levelData.materialNormal;
		if (levelData.materialNormal2x) materialNormal2x = levelData.materialNormal2x;
		if (levelData.materialNormal3x) materialNormal3x = levelData.materialNormal3x;
		if (levelData.materialNormal4x) materialNormal4x = levelData.materialNormal4x;
		if (levelData.materialNormal5x) materialNormal5x = levelData.materialNormal5x;
		if (levelData.materialNormal6x) materialNormal6x = levelData.materialNormal6x;
		
		// Background
		GameObject MainBackground = GameObject.Find("Background_Quad_max");
		// The scene needs an object named Background_Quad_max.
		if (levelData.backgroundImage) MainBackground.renderer.material = levelData.backgroundImage;

		// Wellcome Screen
		if(levelData.wellcomeBackground) wellcomeScreen.renderer.material = levelData.wellcomeBackground;
		if(levelData.wellcomeSound) wellcomeScreen.audio.clip = levelData.wellcomeSound;
		if(levelData.wellcomeButton) wellcomeButton.renderer.material = levelData.wellcomeButton;
		if(levelData.wellcomeTitle) wellcomeTitle.renderer.material = levelData.wellcomeTitle;
		
		// Play background music // Skip audio if we wanna try again
		if (levelData.BGSound && !tryAgain) AudioBG.audio.clip = levelData.BGSound;
		
		// Victory
		if (levelData.VictoryAudio) winScreenAudio.clip = levelData.VictoryAudio;
		
		Debug.Log("LOADED LEVEL " + currentLevel);
		
		
		// Destroy remaining bricks
		GameObject[] gameObjDestr;
		
		// Find all game objects
		gameObjDestr = GameObject.FindGameObjectsWithTag("Brick");
		
		// Iterate through them and find the ones that match
		for ( int itDestr = 0; itDestr < gameObjDestr.Length; itDestr++ )
		{
			// Clears the old layout before the new one is added. Destroy is deferred, so old and
			// new bricks both exist until the frame ends.
			if(gameObjDestr[itDestr].name != "Cube1X_Base") GameObject.Destroy(gameObjDestr[itDestr]);
		}
		
		
		// Retrieve Level Data from external file in Saves folder
		BrickCollection data = null;
		// If present internal data, otherwise load save file
		if (levelData.levelData){
			// An embedded TextAsset takes priority; otherwise the XML file named by nameFile is
			// read from Saves.
			data = BrickCollection.LoadFromTextAsset(levelData.levelData);
			
		}else{
			string file = System.IO.Path.Combine("Saves", nameFile);
			data = BrickCollection.Load(System.IO.Path.Combine(Application.dataPath, file));
			
		}
		
		// Set up bricks retrieved from external file
		Brick[] bricks = data.ToArray();
		foreach (Brick b in bricks) {
			// Each saved brick goes through AddBrick, and its length is cast to int to select the
			// size.
			AddBrick(b.Type, (int)b.Length, b.PositionX, b.PositionY, b.RotateZ);
		}
	}
	
	// Add Rigidbody to Objects when level start
	public void AddRigidBody() {		
		GameObject[] gameObjectsRB;
		
		
		gameObjectsRB = GameObject.FindGameObjectsWithTag("Brick");
		for ( int itRB = 0; itRB < gameObjectsRB.Length; itRB++ )
		{
			// Continue exclude face with rigidbody
			if( gameObjectsRB[itRB].name != "Brick_Eternal")
			{
				// Adds a Rigidbody if one is missing and limits it to motion in the XY plane with
				// rotation about Z only. Eternal bricks are skipped, so they stay static.
				if(!gameObjectsRB[itRB].rigidbody) gameObjectsRB[itRB].AddComponent("Rigidbody");
				gameObjectsRB[itRB].rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
				
				// Apply a forceLimit based sleep condition
				gameObjectsRB[itRB].rigidbody.sleepVelocity = velocityMagnitudeLimit;
			}
			
			// AntiG case
			if(gameObjectsRB[itRB].name == "Brick_AntiG") gameObjectsRB[itRB].rigidbody.useGravity = false;
		}
	}
	
	public void RemoveRigidBody() {
		GameObject[] gameObjects;
		
		gameObjects = GameObject.FindGameObjectsWithTag("Brick");
		for ( int it = 0; it < gameObjects.Length; it++ )
		{
			// Removes each brick's Rigidbody component.
			GameObject.Destroy(gameObjects[it].rigidbody);
		}
		
	}
	
	// Add Brick to scene
	public void AddBrick(string type, int size, float posX, float posY, float rotZ) {

		// Width scales with size: size 3 with a unit width of 0.4 gives 1.2.
		GameObject brick = (GameObject) Instantiate(brickPrefab);

		// Struct BrickUserInteraction -> scaleStep
		((BrickUserInteraction)brick.GetComponent(typeof(BrickUserInteraction))).scaleStep = prefabScaling.x;

		brick.transform.localScale = new Vector3(size * prefabScaling.x, prefabScaling.y, prefabScaling.z);

		brick.SetActive(true);
		brick.collider.material = PhysicMaterialNormal;
		
		// Editor bricks are kinematic so they stay where they are placed.
		if(gameState == "editor") brick.rigidbody.isKinematic = true;
		
		// Pieces texturing
		GameObject planePieces = null;
		
		// SIZE 1
		if(type == "normal"){
			brick.name = "Brick_Normal";
			if(size == 1){
				brick.renderer.material = materialNormal;
				
				planePieces = (GameObject) Instantiate(planePieces1x, brick.transform.position, Quaternion.Euler(brick.transform.eulerAngles.x + 90, brick.transform.eulerAngles.y - 180, brick.transform.eulerAngles.z));
				
				int index = 0;
				Component[] pieceComponents = planePieces.GetComponentsInChildren(typeof(MeshRenderer));
				while (index < pieceComponents.Length){
					((MeshRenderer)pieceComponents[index]).material = materialNormal;
					index ++ ;
				}      
			}
			
			// SIZE 2
			if(size == 2){
				brick.renderer.material = materialNormal2x;
				planePieces = (GameObject) Instantiate(planePieces2x);
				planePieces.transform.position = brick.transform.position;
				
				int index = 0;
				Component[] pieceComponents = planePieces.GetComponentsInChildren(typeof(MeshRenderer));
				while (index < pieceComponents.Length){
					((MeshRenderer)pieceComponents[index]).material = materialNormal2x;
					index ++ ;
				}
				
			}
			
			// SIZE 3
			if(size == 3){
				brick.renderer.material = materialNormal3x;
				planePieces = (GameObject) Instantiate(planePieces3x);
				planePieces.transform.position = brick.transform.position;
				
				int index = 0;
				Component[] pieceComponents = planePieces.GetComponentsInChildren(typeof(MeshRenderer));
				while (index < pieceComponents.Length){
					((MeshRenderer)pieceComponents[index]).material = materialNormal3x;
					index ++ ;
				}
				
			}
			
			// SIZE 4
			if(size == 4){
				brick.renderer.material = materialNormal4x;
				planePieces = (GameObject) Instantiate(planePieces4x);
				planePieces.transform.position = brick.transform.position;
				
				int index = 0;
				Component[] pieceComponents = planePieces.GetComponentsInChildren(typeof(MeshRenderer));
				while (index < pieceComponents.Length){
					((MeshRenderer)pieceComponents[index]).material = materialNormal4x;
					index ++ ;
				}
				
			}
			
			// SIZE 5
			if(size == 5){
				brick.renderer.material = materialNormal5x;
				planePieces = (GameObject) Instantiate(planePieces5x);
				planePieces.transform.position = brick.transform.position;
				
				int index = 0;
				Component[] pieceComponents = planePieces.GetComponentsInChildren(typeof(MeshRenderer));
				while (index < pieceComponents.Length){
					((MeshRenderer)pieceComponents[index]).material = materialNormal5x;
					index ++ ;
				}
				
			}
			
			// SIZE 6
			if(size == 6){
				brick.renderer.material = materialNormal6x;
				planePieces = (GameObject) Instantiate(planePieces6x);
				planePieces.transform.position = brick.transform.position;
				
				int index = 0;
				Component[] pieceComponents = planePieces.GetComponentsInChildren(typeof(MeshRenderer));
				while (index < pieceComponents.Length){
					((MeshRenderer)pieceComponents[index]).material = materialNormal6x;
					index ++ ;
				}
				
			}
			
			// The copy is activated explicitly because the templates can be inactive, as
			// planePieces1x is after Start.
			planePieces.SetActive(true);
			planePieces.transform.parent = brick.transform;
			
		}else if(type == "explode"){
			brick.renderer.material = materialExplode;
			brick.name = "Brick_Explode";
			((BrickUserInteraction)brick.GetComponent(typeof(BrickUserInteraction))).brickType = "explode";
			
		}else if(type == "fixed"){
			brick.name = "Brick_Fixed";
			// Struct BrickUserInteraction -> Brick Type
			((BrickUserInteraction)brick.GetComponent(typeof(BrickUserInteraction))).brickType = "fixed";
			
			if(size == 1) brick.renderer.material = materialFixed;
			else if(size == 2) brick.renderer.material = materialFixed2x;
			else if(size == 3) brick.renderer.material = materialFixed3x;
			else if(size == 4) brick.renderer.material = materialFixed4x;
			else if(size == 5) brick.renderer.material = materialFixed5x;
			else if(size == 6) brick.renderer.material = materialFixed6x;
			
		}else if(type == "twin"){
			// The first twin found becomes Brick_Twin1 and any later twin becomes Brick_Twin2.
			brick.name = GameObject.Find("Brick_Twin1") ? "Brick_Twin2" : "Brick_Twin1";
			// Struct BrickUserInteraction -> Brick Type
			((BrickUserInteraction)brick.GetComponent(typeof(BrickUserInteraction))).brickType = "twin";
			
		}else if(type == "slippery"){
			brick.name = "Brick_Slippery";
			// Struct BrickUserInteraction -> Brick Type
			((BrickUserInteraction)brick.GetComponent(typeof(BrickUserInteraction))).brickType = "slippery";
			
		}else if(type == "dj"){
			brick.renderer.material = materialDJ;
			brick.name = "Brick_DJ";
			// Stores the newest DJ, which winSequence and TryAgainSpecialAnimation then move.
			DjBrick = brick;
			// Struct BrickUserInteraction -> Brick Type
			((BrickUserInteraction)brick.GetComponent(typeof(BrickUserInteraction))).brickType = "dj";
			
		}else if(type == "base"){
			brick.renderer.material = materialBase;
			brick.name = "Brick_Base";
			// Struct BrickUserInteraction -> Brick Type
			((BrickUserInteraction)brick.GetComponent(typeof(BrickUserInteraction))).brickType = "base";
			
			// Consolle Global Var Assignation
			Consolle = brick;
			
			// Add Consolle Trigger
			GameObject Trigger = new GameObject();
			// The trigger becomes a child of the base so it follows the base's final placement. It
			// is pushed forward in Z by a tenth of the height and up by half the height: with a
			// height of 0.4 that is +0.04 in Z and +0.2 in Y.
			Trigger.transform.parent = Consolle.transform;
			Trigger.name = "Base_Trigger";
			
			Trigger.transform.position = new Vector3(Consolle.transform.position.x, Consolle.transform.position.y, Consolle.transform.position.z + prefabScaling.y/10); // Zdelta for View
			
			// Y + half mesh height, spawning as children of consolle, transform is altered
			float triggerPosY = Trigger.transform.position.y + prefabScaling.y/2;
			Vector3 chgPos = Trigger.transform.position;
			chgPos.y = triggerPosY;
			Trigger.transform.position = chgPos;
			
			// Add collider Component
			BoxCollider triggerCollider = (BoxCollider)Trigger.AddComponent(typeof(BoxCollider));
			
			// Change trigger size with consolle width reduced by 5%
			float sizeX = Consolle.transform.localScale.x * 0.95f;
			// Sets the box width to 95% of the base's X scale (1.6 gives 1.52) and its depth to
			// the base's Z scale. Both values are in the trigger's local space.
			Vector3 chgSizeCollider = triggerCollider.size;
			chgSizeCollider.x = sizeX;
			triggerCollider.size = chgSizeCollider;
			
			// Change trigger depth
			float sizeZ = Consolle.transform.localScale.z;
			chgSizeCollider = triggerCollider.size;
			chgSizeCollider.z = sizeZ;
			triggerCollider.size = chgSizeCollider;
			
			// As a trigger it reports overlaps and does not block the DJ.
			triggerCollider.isTrigger = true;
			
		}else if(type == "eternal"){
			brick.name = "Brick_Eternal";
			// Struct BrickUserInteraction -> Brick Type
			((BrickUserInteraction)brick.GetComponent(typeof(BrickUserInteraction))).brickType = "eternal";
			
			// Destroy Rigidbody Component from Pions, so default case pions will never falldown or become fallen
			Destroy(brick.rigidbody);
			
			if(size == 1) brick.renderer.material = materialEternal;
			else if(size == 2) brick.renderer.material = materialEternal2x;
			else if(size == 3) brick.renderer.material = materialEternal3x;
			else if(size == 4) brick.renderer.material = materialEternal4x;
			else if(size == 5) brick.renderer.material = materialEternal5x;
			else if(size == 6) brick.renderer.material = materialEternal6x;
		}

		// Placement comes last, so every child created above moves with the brick. Z is always 0
		// and rotation is about Z only.
		brick.transform.position = new Vector3(posX, posY, 0.0f);
		brick.transform.rotation = Quaternion.Euler(0, 0, rotZ);

	}
	
	public void FreezeBricks(){	
		GameObject[] gameObjectsFD;
		
		
		gameObjectsFD = GameObject.FindGameObjectsWithTag("Brick");
		for ( int itFD = 0; itFD < gameObjectsFD.Length; itFD++ ) {
			// Every tagged brick must carry BrickUserInteraction; otherwise this cast returns null
			// and the call throws.
			BrickUserInteraction freeze = (BrickUserInteraction)gameObjectsFD[itFD].GetComponent("BrickUserInteraction");
			freeze.FreezeMe();
		}
		
		Debug.Log("Freezed bricks!");
	}
	
	public void UnfreezeBricks(){	
		GameObject[] gameObjectsUFD;
		
		
		gameObjectsUFD = GameObject.FindGameObjectsWithTag("Brick");
		for ( int itUFD = 0; itUFD < gameObjectsUFD.Length; itUFD++ ) {
			BrickUserInteraction freeze = (BrickUserInteraction)gameObjectsUFD[itUFD].GetComponent("BrickUserInteraction");
			freeze.UnfreezeMe();
		}
		
		Debug.Log("Unfreezed bricks!");
	}
	
	
	public int GetTotalScore(int maxLevel){
		int total = 0;
		
		// The bound is inclusive. With maxLevel 2 and scores 120, 9999999 and an unsaved 0, the
		// total is 120.
		for(int i = 0; i <= maxLevel; i++){
			if(PlayerPrefs.GetInt("Bootzilla-Score-Level" + i) != 9999999){
				Debug.Log(PlayerPrefs.GetInt("Bootzilla-Score-Level" + i));
				total += PlayerPrefs.GetInt("Bootzilla-Score-Level" + i);
			}
		}
		Debug.Log ("TOTAL SCORE: " + total);
		return total;
	}
	
	// AUDIO HELPER
	
	public void MuteBGAudio(bool m){
		Debug.Log("MUTE MUSIC: " + m);
		AudioBG.audio.mute = m;
		soundsBG = !m;
	}
	
	public void MuteFXAudio(bool m){
		int index = 0;
		AudioSource[] audioSources = (AudioSource[]) FindObjectsOfType(typeof(AudioSource));
		while (index < audioSources.Length){
			// Mutes every source that exists now except the one named Audio_BG; sources created
			// later keep their own setting.
			if(audioSources[index].name != "Audio_BG") audioSources[index].mute = m;
			index++;
		}
		soundsFX = !m;
	}
	
	
	// TryAgainSpecialseq
	public IEnumerator TryAgainSpecialAnimation(){
		
		// Makes the DJ and the base kinematic so they hold still while the other bricks vanish.
		// The camera needs an Animator with a Camera_Shaking state.
		DJSpecialSequenceON = true;
		DjBrick.rigidbody.isKinematic = true;
		Consolle.rigidbody.isKinematic = true;
		
		Animator animComp = (Animator)GameObject.Find("Main Camera").GetComponent(typeof(Animator));
		
		animComp.Play("Camera_Shaking");
		
		// If the asteroids are already active, the shake is the only effect and the flag is
		// cleared right away.
		if(!DJAsteroids.activeSelf){
			
			yield return new WaitForSeconds(2);
			
			DJAsteroids.SetActive(true);
			
			// Start Particle
			int index = 0;
			Component[] particleComponents = DJAsteroids.GetComponentsInChildren(typeof(ParticleSystem));
			while (index < particleComponents.Length){
				((ParticleSystem)particleComponents[index]).enableEmission = true;
				((ParticleSystem)particleComponents[index]).Clear();
				index ++ ;
			}      
			// End Start Particle
			
			UnfreezeBricks();

			for(int i = 0; i<totalBricksArray.Length; i++){
				// Staggers destruction: the first ten entries go at 1.0, 1.2 and so on up to 2.8
				// seconds, and every later entry at 3 seconds.
				if(i < 10) StartCoroutine(((BrickUserInteraction)totalBricksArray[i].GetComponent(typeof(BrickUserInteraction))).SelfDestroy(0.2f*i + 1));
				else StartCoroutine(((BrickUserInteraction)totalBricksArray[i].GetComponent(typeof(BrickUserInteraction))).SelfDestroy(3));
			}

			yield return new WaitForSeconds(0.3f);

			// Absolute tween over 1 second to one brick height above the base, at Z 0.
			HOTween.To(DjBrick.transform, 1, "position", new Vector3(Consolle.transform.position.x,Consolle.transform.position.y + prefabScaling.y,0), false);

		}
		DJSpecialSequenceON = false;
	}
	
	/// <summary>
	/// Debug helper that logs the names of sleeping bricks; it assumes each one has a Rigidbody.
	/// </summary>
	public void SomeBricksSleeping(){
		
		string sleepingString = string.Empty;
		
		foreach(GameObject b in GameObject.FindGameObjectsWithTag("Brick")){
			if(b.rigidbody.IsSleeping()) sleepingString += (b.name + ", ");
		}
		
		if(sleepingString != string.Empty) Debug.Log("Bricks Sleeping: " + sleepingString);
		
	}
	
	
	public IEnumerator loaderAnimation(){

		Loader.SetActive(true);

		// Shows the loader and yields until the scene named sceneName has loaded.
		AsyncOperation async = Application.LoadLevelAsync(sceneName);
		
		yield return async;

	}
	
	
	// Open Pause Page
	public IEnumerator OpenPausePage(){
		// inPause keeps a win from being accepted, and freezing stops the bricks. After 0.1 s of
		// the enter animation, the pause board is marked active.
		inPause = true;
		FreezeBricks();
		// Play elastic animation
		Animator pauseBoxAnimator = (Animator)GameObject.Find("W_PAUSE").GetComponent(typeof(Animator));
		
		pauseBoxAnimator.Play("BG_Pause_Enter");
		// Attendi 0,1 sec
		yield return new WaitForSeconds(0.1f);
		// Board on
		GUI_PAUSEpage.iAmActive = true;
		
		
	}
}
