/*
 * Drives each button on the options page, choosing its behaviour by the name of the game object it
 * is attached to. Pressing the back button shrinks it, and releasing it or pressing Escape while
 * the page is marked active restores its scale and slides the parent page back to its start
 * position. The music and effects buttons flip a "true"/"false" string in PlayerPrefs, mute
 * through MainController when that object exists or through StartController otherwise, and swap
 * their texture. Start finds whichever controller is present, and Awake records the resting scale
 * that closing restores.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

[System.Serializable]
public class GUI_OPTIONSpage : MonoBehaviour
{
	
	/// <summary>
	/// Textures for the music button's on and off states, picked both when it is pressed and by
	/// ChangeMusicTex.
	/// </summary>
	public Texture2D MusicON;
	public Texture2D MusicOFF;
	public Texture2D FxON;
	public Texture2D FxOFF;
	
	/// <summary>
	/// Shared by every instance; each Start writes the same value, and CloseOptionsWindow tweens
	/// the parent page back to it.
	/// </summary>
	[System.NonSerialized]
	public static Vector3 OptionsPageInitPos;
	
	/// <summary>
	/// Null when no object with that name exists; when it is set, OnMouseDown mutes through it
	/// instead of startController.
	/// </summary>
	private GameObject mainController;
	private GameObject startController;
	/// <summary>
	/// If both controllers exist, StartController's press scale wins because its check in Start
	/// runs second.
	/// </summary>
	private float buttonScale;
	/// <summary>
	/// Taken in Awake, before any press tween has run, so closing returns the button to its true
	/// size; it stays zero for objects not tagged "Button".
	/// </summary>
	private Vector3 ButtonLocalScale;
	private CL_Options OptionsPageComp;
	
	/// <summary>
	/// Raised by the pause page when it slides this page in; Escape closes the page only while it
	/// is true.
	/// </summary>
	[System.NonSerialized]
	public static bool iAmActive;
	
	public virtual void OnMouseUp(){
		if(gameObject.name == "B_Back"){
			CloseOptionsWindow();
		}
	}
	
	/// <summary>
	/// Each branch plays the click sound and waits for the clip's length.
	/// </summary>
	public virtual IEnumerator OnMouseDown(){
	
		if(gameObject.name == "B_Back"){
			Vector3 scd = new Vector3(gameObject.transform.localScale.x * buttonScale, gameObject.transform.localScale.y * buttonScale, gameObject.transform.localScale.z * buttonScale);
			HOTween.To (gameObject.transform, 0.1f, "localScale", scd, false);
			audio.Play();
			yield return new WaitForSeconds(audio.clip.length);
		}
	
		if(gameObject.name == "B_Mute_BG"){
			
			// Any value other than "true", including a missing key, takes the else branch and
			// turns music on.
			string musicVar = PlayerPrefs.GetString("Bootzilla-music");
			if(musicVar == "true"){
				if(mainController){
					MainController mainControllerComp = mainController.GetComponent("MainController") as MainController;
					mainControllerComp.MuteBGAudio(true);
				}
				else startController.audio.mute = true;
				
				gameObject.renderer.material.mainTexture = MusicOFF;
				PlayerPrefs.SetString("Bootzilla-music", "false");
				PlayerPrefs.Save();
			}
			else{
				if(mainController){
					MainController mainControllerComp = mainController.GetComponent("MainController") as MainController;
					mainControllerComp.MuteBGAudio(false);
				}
				else startController.audio.mute = false;
				
				PlayerPrefs.SetString("Bootzilla-music", "true");
				PlayerPrefs.Save();
				
				gameObject.renderer.material.mainTexture = MusicON;
			}
			audio.Play();
			yield return new WaitForSeconds(audio.clip.length);
		}
		
		if(gameObject.name == "B_Mute_FX"){
		
			// The click plays before the effects state flips, so it is heard even when this press
			// mutes effects.
			audio.Play();	
			
			yield return new WaitForSeconds(audio.clip.length);
			
			if(PlayerPrefs.GetString("Bootzilla-fx") == "true"){
				if(mainController){
				MainController mainControllerComp = mainController.GetComponent("MainController") as MainController;
				mainControllerComp.MuteFXAudio(true);
				
				// Static flag kept in step with the mute call so MainController code can read the
				// effects state.
				MainController.soundsFX = false;
				}
				else{
					StartController startControllerComp = startController.GetComponent("StartController") as StartController;
					startControllerComp.StartMuteFXAudio(true);
				}
				
				PlayerPrefs.SetString("Bootzilla-fx", "false");
				PlayerPrefs.Save();

				gameObject.renderer.material.mainTexture = FxOFF;
			}
			else{
				if(mainController){
				MainController mainControllerComp = mainController.GetComponent("MainController") as MainController;
				mainControllerComp.MuteFXAudio(false);
				
				MainController.soundsFX = true;
				}
				else{
					StartController startControllerComp = startController.GetComponent("StartController") as StartController;
					startControllerComp.StartMuteFXAudio(false);
				}
				
				PlayerPrefs.SetString("Bootzilla-fx", "true");
				PlayerPrefs.Save();
				
				gameObject.renderer.material.mainTexture = FxON;
			}	
		}				
	}
	
	public virtual void Start(){
		// Parks the parent page at this fixed position as soon as the scene starts.
		OptionsPageInitPos = new Vector3(0,11.50747f, -10.0f);
		gameObject.transform.parent.transform.position = OptionsPageInitPos;
	
		if (GameObject.Find ("MainController")) {
			mainController = GameObject.Find ("MainController");
			buttonScale = MainController.buttonPressScale;
		}
		
		if (GameObject.Find ("StartController")){
			startController = GameObject.Find ("StartController");
			buttonScale =  StartController.buttonPressScale;
		}
		
		// OptionsPageComp is set only when the parent carries CL_Options, and CloseOptionsWindow
		// clears CL_Options.iAmActive only in that case.
		if(gameObject.transform.parent.gameObject.GetComponent("CL_Options"))
			OptionsPageComp = gameObject.transform.parent.gameObject.GetComponent("CL_Options") as CL_Options;
	}
	
	public virtual void Awake()
	{
		if(gameObject.tag == "Button")
		ButtonLocalScale =  gameObject.transform.localScale;
	}
	
	public virtual void Update () {
		if (Input.GetKeyUp(KeyCode.Escape) && iAmActive == true){
			CloseOptionsWindow();
		}
	}
	
	/// <summary>
	/// Sets the music texture from a given state without touching PlayerPrefs.
	/// </summary>
	public virtual void ChangeMusicTex(bool b){
		if(b == true)
			gameObject.renderer.material.mainTexture = MusicON;
		else
			gameObject.renderer.material.mainTexture = MusicOFF;
	}
	
	public virtual void ChangeFxTex(bool b){
		if(b == true)
			gameObject.renderer.material.mainTexture = FxON;
		else
			gameObject.renderer.material.mainTexture = FxOFF;
	}
	
	public virtual void CloseOptionsWindow(){
		// Restores the button's size over 0.1s and slides the whole page back over 0.5s.
		Vector3 sc = new Vector3(ButtonLocalScale.x, ButtonLocalScale.y, ButtonLocalScale.z);
		HOTween.To (gameObject.transform, 0.1f, "localScale", sc, false);
		HOTween.To(gameObject.transform.parent.transform, 0.5f, "position", OptionsPageInitPos, false);
			
		if(OptionsPageComp)
			CL_Options.iAmActive = false;
	}
	
}
