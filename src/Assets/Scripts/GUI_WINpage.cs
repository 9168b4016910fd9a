/*
 * Runs the buttons and panel of a level-end screen. On press a button shrinks by a press-scale
 * factor and plays its sound. On release it tweens back to the scale saved at Awake or OnEnable,
 * then acts by its object name: retry, advance the level, load the menu scene asynchronously, or
 * show the final screen. Escape also loads the scene and hides the panel while the static
 * iAmActive flag is set. Level and retry state is shared through static fields on MainController,
 * and the press scale is read from StartController or MainController.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using System;

[Serializable]
public class GUI_WINpage : MonoBehaviour
{

	/// <summary>
	/// Scale multiplier used on press; StartController's value is used when it is nonzero,
	/// otherwise MainController's.
	/// </summary>
	private float buttonScale;
	public GameObject NextlevelButton;
	public GameObject ContinueButton;
	public GameObject Loader;
	public GameObject FinalWinScreen;
	public string sceneName;
	
	/// <summary>
	/// Static, so one flag is shared by every instance; Update clears it after handling Escape so
	/// the scene load starts once.
	/// </summary>
	[NonSerialized()]
	public static bool iAmActive;
	
	/// <summary>
	/// The unpressed scale, which OnMouseUp restores.
	/// </summary>
	private Vector3 ButtonLocalScale;

	public GameObject AudioBG;

	/// <summary>
	/// Shows the loader, then yields the async load of sceneName, so the coroutine resumes only
	/// once loading completes.
	/// </summary>
	public virtual IEnumerator loaderAnimation ()
	{
		Loader.SetActive (true);
		AsyncOperation async = Application.LoadLevelAsync (sceneName);
		yield return async;
	}

	public virtual void Start ()
	{
		if (StartController.buttonPressScale != 0) {
			buttonScale = StartController.buttonPressScale;
		} else {
			buttonScale = MainController.buttonPressScale;
		}
	}

	
	public virtual void OnEnable ()
	{
		
		
		// On the last level (for example currentLevel 9 with numberOfLevels 10), the win panel
		// hides the next button and moves the continue button to z -0.5.
		if (MainController.currentLevel == MainController.numberOfLevels - 1 && gameObject.name == "Win_Panel") {
			Vector3 v = ContinueButton.transform.localPosition;
			v.z = -0.5f;
			ContinueButton.transform.localPosition = v;
			NextlevelButton.SetActive (false);
		}
		
		// Re-captured on each enable so the restore target is the scale from before any press.
		if (gameObject.tag == "Button")
			ButtonLocalScale = gameObject.transform.localScale;
	}

	public virtual void Awake ()
	{
		if (gameObject.tag == "Button")
			ButtonLocalScale = gameObject.transform.localScale;
	}

	public virtual void Update ()
	{
		if (Input.GetKeyUp (KeyCode.Escape) && iAmActive == true) {
			StartCoroutine (loaderAnimation ());
			GameObject.Find ("Win_Panel").SetActive (false);
			iAmActive = false;
		}
	}

	public virtual IEnumerator OnMouseUp ()
	{
		
		// The 0.2 second waits let the 0.1 second scale tween finish before the parent panel is
		// disabled.
		if (gameObject.tag == "Button") {
			Vector3 scu = new Vector3 (ButtonLocalScale.x, ButtonLocalScale.y, ButtonLocalScale.z);
			HOTween.To (gameObject.transform, 0.1f, "localScale", scu);
			if (gameObject.name == "B_Again") {
				MainController.tryAgain = true;
				MainController.GoToNextLevel = true;
				yield return new WaitForSeconds (0.2f);
				gameObject.transform.parent.gameObject.SetActive (false);
			}
			
			if (gameObject.name == "B_Next") {
				MainController.levelNumber = (MainController.levelNumber + 1);
				MainController.GoToNextLevel = true;
				MainController.tryAgain = false;
				yield return new WaitForSeconds (0.2f);
				gameObject.transform.parent.gameObject.SetActive (false);
			}
			
			if (gameObject.name == "B_Menu")
				yield return StartCoroutine (loaderAnimation ());
			if (gameObject.name == "B_Continue") {
				FinalWinScreen.SetActive (true);
				AudioBG.audio.Stop ();
				// An ID is generated only when none is stored, so later wins keep the first code.
				if (string.IsNullOrEmpty (PlayerPrefs.GetString ("Bootzilla-DownloadCode"))) {
					PlayerPrefs.SetString ("Bootzilla-DownloadCode", GetUniqueID ());
					PlayerPrefs.SetString ("Bootzilla-CodePanel", "true");
					PlayerPrefs.Save ();
				}
			}
		}
	}

	public virtual IEnumerator OnMouseDown ()
	{
		
		if (gameObject.tag == "Button") {
			// Example: with buttonScale 0.9, a scale of (1,1,1) tweens to (0.9,0.9,0.9) over 0.1
			// seconds.
			Vector3 scd = new Vector3 (gameObject.transform.localScale.x * buttonScale, gameObject.transform.localScale.y * buttonScale, gameObject.transform.localScale.z * buttonScale);
			HOTween.To (gameObject.transform, 0.1f, "localScale", scd);
			audio.Play ();
			yield return new WaitForSeconds (audio.clip.length);
		}
	}


	public virtual string GetUniqueID ()
	{
		double timestamp = ConvertToTimestamp (DateTime.Now);
		int n = UnityEngine.Random.Range (1000, 9999);
		// Hex of a random int from 1000 to 9998 (the upper bound is exclusive) followed by hex of
		// the rounded timestamp; for example, n = 4096 gives the prefix "1000".
		string str = Convert.ToString (n, 16) + string.Empty + Convert.ToString (Convert.ToInt64 (timestamp), 16);
		Debug.Log (Convert.ToString (Convert.ToInt64 (timestamp), 16) + " | " + Convert.ToInt64 (timestamp) + " * " + timestamp);
		Debug.Log (Convert.ToString (n, 16) + " * " + n);
		Debug.Log (str);
		return str;
	}

	public virtual double ConvertToTimestamp (DateTime d)
	{
		// Both DateTime.Now and the epoch are local time, so the result is seconds since 1970
		// without a time-zone offset.
		TimeSpan span = d - new DateTime (1970, 1, 1, 0, 0, 0, 0).ToLocalTime ();
		return span.TotalSeconds;
	}
}
