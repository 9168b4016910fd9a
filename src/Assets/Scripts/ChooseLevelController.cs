/*
 * Handles the level page. B_Back tweens its parent page back over half a second to where it stood
 * at Start. A level button, once open, stores the level in Bootzilla-currentLevel, saves the
 * prefs, shows Loader and asks for sceneName.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class ChooseLevelController : MonoBehaviour
{
	public int level = 0;
	public GameObject Loader;
	public string sceneName;
	static public Vector3 CLPageInitPos;
	static public bool iAmActive = false;

	public void Start ()
	{
		if(gameObject.name == "B_Back")
			CLPageInitPos = gameObject.transform.parent.transform.position;
	}

	public IEnumerator loaderAnimation ()
	{
		Loader.SetActive(true);
		AsyncOperation async = Application.LoadLevelAsync(sceneName);
		yield return async;
	}

	public void OnMouseUp ()
	{
		if(gameObject.name == "B_Back")
		{
			HOTween.To(gameObject.transform.parent.transform, 0.5f, "position", CLPageInitPos, false);
			iAmActive = false;
		}
		else if(level > 0 && level - 1 <= PlayerPrefs.GetInt("Bootzilla-lastLevelPassed"))
		{
			PlayerPrefs.SetInt("Bootzilla-currentLevel", level);
			PlayerPrefs.Save();
			iAmActive = false;
			StartCoroutine(loaderAnimation());
		}
	}
}
