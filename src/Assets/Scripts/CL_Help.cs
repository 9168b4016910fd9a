/*
 * A script with just one shared static flag, iAmActive, starting false.
 */
using UnityEngine;
using System.Collections;

public class CL_Help : MonoBehaviour
{
	static public bool iAmActive = false;
}
