/*
 * Handles clicks on GUI buttons: one component sits on several button objects and branches on the
 * clicked object's name or identity. Each branch sets static MainController state or hides the
 * button's parent panel. Start must run before any click, since the welcome and pause branches use
 * the references it finds.
 */
using UnityEngine;
using System;
using System.Collections;
using Holoville.HOTween;
using System.Collections.Generic;

[Serializable()]
public class GUI_Script : MonoBehaviour {

	public Texture2D ImgAudioBgON;
	public Texture2D ImgAudioBgOFF;
	public Texture2D ImgAudioFxON;
	public Texture2D ImgAudioFxOFF;
	public MainController mainControllerComp;
	public Vector3 dragOffset;
	public Vector3 screenPointDist;
	/// <summary>
	/// Tracks which of the two help pages is shown; each instance has its own copy.
	/// </summary>
	private int HelpPage = 1;
	private GUI_PAUSEpage GUI_PAUSEpageComp;

	void Start () {
		mainControllerComp = GameObject.Find("MainController").GetComponent("MainController") as MainController;
		GUI_PAUSEpageComp = (GUI_PAUSEpage)GameObject.Find("W_PAUSE/B_Back").GetComponent("GUI_PAUSEpage");
	}
	
	void Awake () {
	
	}
	
	void Update () {
	
	}

	IEnumerator OnMouseUp () {

		if (gameObject.name == "TryAgainBtn") {
			((Animator)gameObject.GetComponent(typeof(Animator))).Play ("Btn_Released");
			MainController.tryAgain = true;
			gameObject.transform.parent.gameObject.SetActive(false);
		}
		if (gameObject.name == "NextLevelBtn") {
			((Animator)gameObject.GetComponent(typeof(Animator))).Play ("Btn_Released");
			// The counter wraps to 0 after the last level; with 5 levels, index 4 goes back to 0.
			if (MainController.levelNumber == MainController.numberOfLevels-1) {
				MainController.levelNumber = 0;
				Debug.LogError("# QUI SERVE SCHERMATA DI DOWNLOAD DEL DISCO!!!");
			} else
			MainController.levelNumber++;
			gameObject.transform.parent.gameObject.SetActive(false);
		}
		if (gameObject == mainControllerComp.wellcomeButton) {
			gameObject.transform.parent.gameObject.SetActive(false);
		}
		

		if (gameObject.name == "HelpDrag") {
			// Each click toggles the pane between x -0.88 and 0.88.
			if (HelpPage == 1){
				HOTween.To(gameObject.transform, 0.1f, "localPosition", new Vector3(-0.88f, 0, 0), true);
				HelpPage = 2;
			} else if (HelpPage == 2){
				HOTween.To(gameObject.transform, 0.1f, "localPosition", new Vector3(0.88f, 0, 0), true);
				HelpPage = 1;
			}
		}


		if (MainController.gameState == "play" && gameObject.name == "Btn_Pause") {
			MainController.inPause = true;
			mainControllerComp.FreezeBricks();
			((Animator)GameObject.Find("W_PAUSE").GetComponent(typeof(Animator))).Play ("BG_Pause_Enter");

			// The pause page's flag is set only after this 0.1 s delay, once its enter animation
			// has started.
			yield return new WaitForSeconds (0.1f);
			GUI_PAUSEpage.iAmActive = true;


		}

	}

	void OnMouseDown() {

	}
}
