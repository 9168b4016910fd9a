/*
 * Controls the back button of a help or info page. Start parks the parent page at a fixed position
 * stored in the shared HelpPageInitPos, and Awake records the button's scale. Pressing the button
 * shrinks it and plays its sound. Releasing it, or pressing Escape while iAmActive is set, runs
 * CloseHelpWindow, which slides the page back and clears the active flags.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class GUI_HELPpage : MonoBehaviour
{	
	private CL_Help	HelpPageComp = null; 
	private CL_Info	InfoPageComp = null; 
	static public Vector3 HelpPageInitPos;
	private float buttonScale = 0f;

	private Vector3 ButtonLocalScale; 
	static public bool iAmActive = false;

	// Use this for initialization
	public void Start () 
	{
		HelpPageInitPos = new Vector3(0,11.50747f,-9f);
		gameObject.transform.parent.transform.position = HelpPageInitPos;
		// Prefers the start scene's press scale and falls back to the main scene's when it is 0,
		// the default for an unset static float.
		if(StartController.buttonPressScale != 0)
			buttonScale = StartController.buttonPressScale;
		else
		buttonScale = MainController.buttonPressScale;
		if(gameObject.transform.parent.gameObject.GetComponent("CL_Help"))
			HelpPageComp = (CL_Help)gameObject.transform.parent.gameObject.GetComponent("CL_Help");
		if(gameObject.transform.parent.gameObject.GetComponent("CL_Info"))
			InfoPageComp = (CL_Info)gameObject.transform.parent.gameObject.GetComponent("CL_Info");
	}

	public void Awake()
	{
		if(gameObject.tag == "Button")
			ButtonLocalScale = gameObject.transform.localScale;
	}
	// Update is called once per frame
	public void Update () 
	{
		if(Input.GetKeyUp(KeyCode.Escape) && iAmActive == true)
			CloseHelpWindow();
	}

	public void OnMouseUp()
	{	
		if(gameObject.name == "B_Back")
			CloseHelpWindow();
	}

	public IEnumerator OnMouseDown()
	{
		if(gameObject.name == "B_Back")
		{
			// Scales each axis by the same factor; for example, a scale of (1,1,1) with
			// buttonScale 0.9 tweens to (0.9,0.9,0.9) over 0.1 s.
			Vector3 scd = new Vector3(gameObject.transform.localScale.x * buttonScale, gameObject.transform.localScale.y * buttonScale, gameObject.transform.localScale.z * buttonScale);			
			HOTween.To(gameObject.transform, 0.1f, "localScale", scd, false);
			audio.Play();
			yield return new WaitForSeconds (audio.clip.length);
		}
	}

	public void CloseHelpWindow()
	{
		Vector3 scu = new Vector3(ButtonLocalScale.x, ButtonLocalScale.y, ButtonLocalScale.z);
		HOTween.To(gameObject.transform, 0.1f, "localScale", scu, false);

		HOTween.To(gameObject.transform.parent.transform, 0.5f, "position", HelpPageInitPos, false);
		// Only the flag of the page component found in Start is cleared, so the home screen's
		// Escape check stops treating that page as open.
		if(HelpPageComp)
			CL_Help.iAmActive = false;
		if(InfoPageComp)
			CL_Info.iAmActive = false;
		iAmActive = false;
	}
}
