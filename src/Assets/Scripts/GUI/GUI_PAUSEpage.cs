/*
 * Drives each button on the pause page, choosing its behaviour by the name of its game object. A
 * press shrinks the button and plays a click; a release restores its size and then closes the
 * pause window, slides the help or options page into view, restarts the game, or loads the scene
 * named in sceneName behind a loader. Escape closes the window while the static iAmActive is true.
 * Closing plays the W_PAUSE exit animation, waits 0.2s, then unfreezes the bricks and clears
 * MainController.inPause.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

[System.Serializable]
public class GUI_PAUSEpage : MonoBehaviour
{

	public MainController mainControllerComp;
	public GameObject HelpPage;
	public GameObject OptionsPage;
		
	private float buttonScale;
	public GameObject Loader;
	public string sceneName;
	private Vector3 ButtonLocalScale;

	[System.NonSerialized]
	public static bool iAmActive;

	public virtual void Start() {
		mainControllerComp = GameObject.Find ("MainController").GetComponent("MainController") as MainController;
		// StartController's press scale is used when it is non-zero; a zero value falls back to
		// MainController's.
		if(StartController.buttonPressScale != 0)
			buttonScale = StartController.buttonPressScale;
		else
			buttonScale = MainController.buttonPressScale;
	}
	
	public virtual void Awake()
	{
		if(gameObject.tag == "Button")
			ButtonLocalScale =  gameObject.transform.localScale;
	}
	
	public virtual void Update () {
		if (Input.GetKeyUp(KeyCode.Escape) && iAmActive == true){
			StartCoroutine(ClosePauseWindow());
		}
	}
	
	public virtual IEnumerator OnMouseUp() {
		
		// The size is restored before the name check, so every button springs back whatever it
		// does.
		Vector3 sc = new Vector3(ButtonLocalScale.x, ButtonLocalScale.y, ButtonLocalScale.z);
		HOTween.To (gameObject.transform, 0.1f, "localScale", sc, false);
		
		if(gameObject.name == "B_Back"){
			StartCoroutine(ClosePauseWindow());
		}
		
		if(gameObject.name == "B_Help"){
			// Only the y coordinate changes; the help and options pages both slide to the same
			// height.
			HOTween.To(HelpPage.transform, 0.5f, "position", new Vector3(HelpPage.transform.position.x,0.9599994f, HelpPage.transform.position.z), false);
			GUI_HELPpage.iAmActive = true;
		}
		
		if(gameObject.name == "B_Options"){
			HOTween.To(OptionsPage.transform, 0.5f, "position", new Vector3(OptionsPage.transform.position.x,0.9599994f, OptionsPage.transform.position.z), false);
			// Marks the options page active so that its Escape handler can close it.
			GUI_OPTIONSpage.iAmActive = true;
		}
		
		if(gameObject.name == "B_Restart"){
			Animator animatorComponent = (Animator) GameObject.Find("W_PAUSE").GetComponent(typeof(Animator));
			animatorComponent.Play("BG_Pause_Exit");
			// The 0.2s wait lets the exit animation play before the game restarts.
			yield return new WaitForSeconds(0.2f);
			MainController.inPause = false;
			mainControllerComp.InitGame();
			mainControllerComp.UnfreezeBricks();
		}
		
		if(gameObject.name == "B_Menu"){
			
			Debug.LogError("DA COMPLETARE!");
			yield return StartCoroutine(loaderAnimation());
		}
		
		// Runs after every release, including those that open help or options, and for restart and
		// menu only once their waits finish.
		iAmActive = false;
		
	}
	
	public virtual IEnumerator loaderAnimation() {
		// The loader is shown before loading starts so that it stays visible until the load
		// finishes.
		Loader.SetActive(true);
		AsyncOperation async = Application.LoadLevelAsync(sceneName);
		yield return async;
	}
	
	public virtual IEnumerator OnMouseDown() {
		Vector3 sc = new Vector3(gameObject.transform.localScale.x * buttonScale, gameObject.transform.localScale.y * buttonScale, gameObject.transform.localScale.z * buttonScale);
		HOTween.To (gameObject.transform, 0.1f, "localScale", sc, false);
		
		audio.Play();
		yield return new WaitForSeconds(audio.clip.length);
	}
	
	public virtual IEnumerator ClosePauseWindow() {
		Animator animatorComponent = (Animator) GameObject.Find("W_PAUSE").GetComponent(typeof(Animator));
		animatorComponent.Play("BG_Pause_Exit");
		yield return new WaitForSeconds(0.2f);
		// Bricks unfreeze only after the 0.2s exit animation has played.
		mainControllerComp.UnfreezeBricks();
		MainController.inPause = false;
		iAmActive = false;
	}
}
