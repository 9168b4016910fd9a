/*
 * Drives the home menu buttons. Start reads the highest passed level from PlayerPrefs and caches
 * the panel components, and Awake keeps each button's scale. Pressing a button shrinks it and
 * plays its sound. On release, the scale is restored and, depending on the button's name, one
 * panel slides to a fixed height and its static iAmActive flag is set. Update checks those flags,
 * so Escape quits the application only while no panel flag is set.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class GUI_HOMEpage : MonoBehaviour
{	
	public GameObject HelpPage = null;
	public GameObject OptionsPage = null;
	public GameObject InfoPage = null;
	public GameObject CLPage = null;
	private ChooseLevelController CLPageComp = null;
	private CL_Help	HelpPageComp = null; 
	private CL_Options	OptionsPageComp = null; 
	private CL_Info	InfoPageComp = null; 
	
	private Vector3 ButtonLocalScale;
	private int maxPassedLevel;
	public GameObject totalScore;
	private CL_Download CL_NoDownloadPageComp = null; 
	private CL_Download CL_DownloadPageComp = null; 

	public void Start () 
	{
		// A missing key reads as 0, so with no progress saved the total covers level 0 only.
		maxPassedLevel = PlayerPrefs.GetInt("Bootzilla-lastLevelPassed");
		if(CLPage)
			CLPageComp = (ChooseLevelController)CLPage.GetComponent("ChooseLevelController");		
		if(HelpPage)
			HelpPageComp = (CL_Help)HelpPage.GetComponent("CL_Help");
		if(OptionsPage)
			OptionsPageComp = (CL_Options)OptionsPage.GetComponent("CL_Options");
		if(InfoPage)
			InfoPageComp = (CL_Info)InfoPage.GetComponent("CL_Info");
		// Both download windows must exist under these exact names, or GameObject.Find returns
		// null and Start throws.
		CL_NoDownloadPageComp = (CL_Download)GameObject.Find("W_DOWNLOAD_OFF").GetComponent(typeof(CL_Download));
		CL_DownloadPageComp = (CL_Download)GameObject.Find("W_DOWNLOAD_ON").GetComponent(typeof(CL_Download));
	}

	public void Awake()
	{
		if(gameObject.tag == "Button")
			ButtonLocalScale = gameObject.transform.localScale;
	}

	public void Update ()
	{
		if(Input.GetKeyUp(KeyCode.Escape))
			if(ChooseLevelController.iAmActive == false && CL_Help.iAmActive == false && CL_Options.iAmActive == false && CL_Info.iAmActive == false && CL_Download.iAmActive == false && CL_Download.iAmActive == false)
			{
				Debug.Log("Quit"+gameObject.name);
				Debug.Log(gameObject.name+" "+ChooseLevelController.iAmActive+" "+CL_Help.iAmActive+" "+CL_Options.iAmActive+" "+CL_Info.iAmActive+" "+CL_Download.iAmActive+" "+CL_Download.iAmActive);
				Application.Quit();
			
			}
			else
				Debug.Log(gameObject.name+" "+ChooseLevelController.iAmActive+" "+CL_Help.iAmActive+" "+CL_Options.iAmActive+" "+CL_Info.iAmActive+" "+CL_Download.iAmActive+" "+CL_Download.iAmActive);
	}

	public void OnMouseUp()
	{	
		Vector3 scu = new Vector3(ButtonLocalScale.x, ButtonLocalScale.y, ButtonLocalScale.z);
		HOTween.To(gameObject.transform, 0.1f, "localScale", scu, false);

		if(gameObject.name == "B_Start")
		{
			// The total covers levels up to maxPassedLevel as read once in Start, not any level
			// passed later while this scene runs.
			totalScore.GetComponent<TextMesh>().text = GetTotalScore(maxPassedLevel).ToString();
			HOTween.To(CLPage.transform, 0.5f, "position", new Vector3(CLPage.transform.position.x, 2.192736f, CLPage.transform.position.z), false);
			ChooseLevelController.iAmActive = true;
		}
		if(gameObject.name == "B_Help")
		{
			HOTween.To(HelpPage.transform, 0.5f, "position", new Vector3(HelpPage.transform.position.x, 0.9599994f, HelpPage.transform.position.z), false);
			CL_Help.iAmActive = true;
		}
		if(gameObject.name == "B_Options")
		{
			HOTween.To(OptionsPage.transform, 0.5f, "position", new Vector3(OptionsPage.transform.position.x, 0.9599994f, OptionsPage.transform.position.z), false);
			CL_Options.iAmActive = true;
		}
		if(gameObject.name == "B_Info")
		{
			HOTween.To(InfoPage.transform, 0.5f, "position", new Vector3(InfoPage.transform.position.x, 0.9599994f, InfoPage.transform.position.z), false);
			CL_Info.iAmActive = true;
		}
	}

	public IEnumerator OnMouseDown()
	{
		// Unlike the help and lose pages, this uses StartController.buttonPressScale directly,
		// with no fallback to MainController.
		Vector3 scd = new Vector3(gameObject.transform.localScale.x * StartController.buttonPressScale, gameObject.transform.localScale.y * StartController.buttonPressScale, gameObject.transform.localScale.z * StartController.buttonPressScale);
		HOTween.To(gameObject.transform, 0.1f, "localScale", scd, false);
		audio.Play();
		yield return new WaitForSeconds (audio.clip.length);
	}

	/// <summary>
	/// Sums the saved scores of levels 0 through maxLevel inclusive, skipping entries equal to
	/// 9999999 and counting unsaved levels as 0; for example, scores 120, 9999999 and 80 with
	/// maxLevel 2 give 200, and a negative maxLevel gives 0.
	/// </summary>
	public int GetTotalScore(int maxLevel)
	{
		int maxLevelScore = 0;
		for(int i=0; i<=maxLevel; i++)
			if(PlayerPrefs.GetInt("Bootzilla-Score-Level"+i) != 9999999)
			{
				Debug.Log(PlayerPrefs.GetInt("Bootzilla-Score-Level"+i));
				maxLevelScore += PlayerPrefs.GetInt("Bootzilla-Score-Level"+i);
			}
		
		Debug.Log("TOTAL SCORE: "+maxLevelScore);
		return maxLevelScore;
	}
}
