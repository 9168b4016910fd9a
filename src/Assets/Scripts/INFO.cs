/*
 * Opens an external web page when the mouse is released over either of two named objects; Start
 * and Update do nothing.
 */
using UnityEngine;
using Holoville.HOTween;
using System;

[Serializable]
public class INFO : MonoBehaviour
{

	public virtual void Start ()
	{
		
	}

	public virtual void Update ()
	{
		
	}

	public virtual void OnMouseUp ()
	{
		
		if (gameObject.name == "Ellelio_Logo")
			Application.OpenURL ("http://www.studio.example/");
		if (gameObject.name == "djs_link")
			Application.OpenURL ("http://www.band.example/");
	}
}
