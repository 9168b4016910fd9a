/*
 * Holds per-level assets assigned in the inspector: the level data text, background and welcome
 * materials, audio clips, and a set of block materials; its Start and Update methods are empty, so
 * other code reads these fields.
 */
using UnityEngine;
using System;

[Serializable]
public class LevelDataController : MonoBehaviour
{

	public TextAsset levelData;
	public Material backgroundImage;
	public Material wellcomeBackground;
	public Material wellcomeButton;
	public Material wellcomeTitle;
	public AudioClip wellcomeSound;
	public AudioClip BGSound;
	public AudioClip VictoryAudio;
	
	public Material materialDJ;
	public Material materialBase;
	public Material materialNormal;
	public Material materialNormal2x;
	public Material materialNormal3x;
	/// <summary>
	/// The normal, fixed and eternal sets each have a plain material plus 2x to 6x variants.
	/// </summary>
	public Material materialNormal4x;
	public Material materialNormal5x;
	public Material materialNormal6x;
	public Material materialExplode;
	public Material materialFixed;
	public Material materialFixed2x;
	public Material materialFixed3x;
	public Material materialFixed4x;
	public Material materialFixed5x;
	public Material materialFixed6x;
	public Material materialEternal;
	public Material materialEternal2x;
	public Material materialEternal3x;
	public Material materialEternal4x;
	public Material materialEternal5x;
	public Material materialEternal6x;

	public virtual void Start ()
	{
		
	}

	public virtual void Update ()
	{
		
	}
}
