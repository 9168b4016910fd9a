/*
 * Handles the lose screen's buttons. Enabling the screen sets MainController.loseScreenOpen.
 * B_Again and B_AgainSpecial set MainController's retry flags and hide the panel, while B_Main and
 * Escape show Loader and load sceneName asynchronously. Update also rewrites the remaining-help
 * text every frame.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class GUI_LOSEpage : MonoBehaviour
{	
	private float buttonScale = 0f;
	public GameObject Loader;
	public string sceneName;

	public IEnumerator loaderAnimation ()
	{
		Loader.SetActive(true);
		AsyncOperation async = Application.LoadLevelAsync(sceneName);
		yield return async;
	}

	private Vector3 ButtonLocalScale;
	private bool ButtonPressed;
	static public bool iAmActive = false;
	
	public void Start () 
	{
		// Prefers the start scene's press scale and falls back to the main scene's when it is 0.
		if(StartController.buttonPressScale != 0)
			buttonScale = StartController.buttonPressScale;
		else
		buttonScale = MainController.buttonPressScale;
	}

	public void Awake()
	{
		if(gameObject.tag == "Button")
			ButtonLocalScale = gameObject.transform.localScale;
	}

	public void OnEnable ()
	{
		MainController.loseScreenOpen = true;
		Debug.Log("iAmActive: "+iAmActive);
	}

	public GameObject textHelpLeft;
	public void Update () 
	{
		// With 3 helps stored, the text reads "2 helps left!"; at 2 or fewer, or with no key
		// saved, the last-help message shows instead.
		if(textHelpLeft && PlayerPrefs.GetInt("Bootzilla-helpLeft") > 2)
			textHelpLeft.GetComponent<TextMesh>().text = (PlayerPrefs.GetInt("Bootzilla-helpLeft")-1)+" helps left!";
		else if(textHelpLeft)
		textHelpLeft.GetComponent<TextMesh>().text = "Last help from Mars!";
		if(Input.GetKeyUp(KeyCode.Escape) && iAmActive == true)
		{
			// StartCoroutine runs loaderAnimation up to its first yield at once, so Loader is
			// shown and the load is begun before the parent panel is deactivated.
			StartCoroutine(loaderAnimation());
			MainController.loseScreenOpen = false;
			gameObject.transform.parent.gameObject.SetActive(false);
			iAmActive = false;
		}
	}

	public IEnumerator OnMouseUp()
	{	
		Vector3 scu = new Vector3(ButtonLocalScale.x, ButtonLocalScale.y, ButtonLocalScale.z);
		HOTween.To(gameObject.transform, 0.1f, "localScale", scu, false);
		// Waits just past the 0.1 s scale tween so the button is back to size before the panel
		// reacts.
		yield return new WaitForSeconds (0.12f);
		if(gameObject.name == "B_Again")
		{
			MainController.tryAgain = true;
			MainController.tryAgainSpecial = false;
			gameObject.transform.parent.gameObject.SetActive(false);
			// Only the panel with this name resets the try-again count; on any other panel,
			// B_Again leaves the count unchanged.
			if(gameObject.transform.parent.gameObject.name == "LoseTryAgain_Panel")
			{
				Debug.Log("AGAIN, TRY AG SPECIAL");
				MainController.TryAgainNumber = 0;
			}
			
		}
		if(gameObject.name == "B_AgainSpecial")
		{
			MainController.tryAgain = true;
			MainController.tryAgainSpecial = true;
			MainController.TryAgainNumber = 0;
			gameObject.transform.parent.gameObject.SetActive(false);
		}
		if(gameObject.name == "B_Main")
			yield return StartCoroutine(loaderAnimation());
		MainController.loseScreenOpen = false;
		iAmActive = false;
	}

	public IEnumerator OnMouseDown()
	{
		Vector3 scd = new Vector3(gameObject.transform.localScale.x * buttonScale, gameObject.transform.localScale.y * buttonScale, gameObject.transform.localScale.z * buttonScale);
		HOTween.To(gameObject.transform, 0.1f, "localScale", scd, false);
		audio.Play();
		yield return new WaitForSeconds (audio.clip.length);
	}
    
}
