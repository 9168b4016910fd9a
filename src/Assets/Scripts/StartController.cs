/*
 * Applies the saved sound options as the home scene starts. Bootzilla-music mutes or unmutes this
 * object's own source and picks the B_Mute_BG texture. Bootzilla-fx mutes or unmutes every other
 * AudioSource found at that moment and sets MainController.soundsFX. Then the music plays. Only
 * the exact string true counts as on, so a missing pref means muted.
 */
using UnityEngine;
using System.Collections;

public class StartController : MonoBehaviour
{
	public static float buttonPressScale = 0.95f;

	public void Start ()
	{
		GUI_OPTIONSpage OptionPageFx = (GUI_OPTIONSpage)GameObject.Find("B_Mute_FX").GetComponent("GUI_OPTIONSpage");
		GUI_OPTIONSpage OptionPageMusic = (GUI_OPTIONSpage)GameObject.Find("B_Mute_BG").GetComponent("GUI_OPTIONSpage");

		// Initialize Options Setting
		if(PlayerPrefs.GetString("Bootzilla-music") == "true"){
			audio.mute = false;
			OptionPageMusic.ChangeMusicTex(true);
		}else{
			audio.mute = true;
			OptionPageMusic.ChangeMusicTex(false);
		}

		if(PlayerPrefs.GetString("Bootzilla-fx") == "true"){
			StartMuteFXAudio(false);
			OptionPageFx.ChangeFxTex(true);
		}else{
			StartMuteFXAudio(true);
			OptionPageFx.ChangeFxTex(false);
		}

		audio.Play();
	}

	public void StartMuteFXAudio(bool m)
	{
		int index = 0;
		AudioSource[] audioSources = (AudioSource[]) FindObjectsOfType(typeof(AudioSource));
		while (index < audioSources.Length){
			if(audioSources[index] != audio) audioSources[index].mute = m;
			index++;
		}
		MainController.soundsFX = !m;
	}
}
